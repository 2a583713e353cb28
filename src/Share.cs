/*
 * Captures the finished screen frame, saves it as a PNG in the app's persistent data folder, and
 * on device builds hands it to Android's share chooser along with a message and a subject.
 * RunShare starts the ShareScreenshot coroutine only while isProcessing is false. The coroutine
 * sets the flag first and clears it once the chooser is launched, so taps that arrive during a
 * capture are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;

public class Share : MonoBehaviour
{
    private bool isProcessing = false;

    public void RunShare()
    {
        if (isProcessing == false)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // ReadPixels copies whatever is in the frame buffer, so waiting for the end of the frame
        // means the copy holds the fully rendered frame.
        yield return new WaitForEndOfFrame();

        // The texture matches the screen size so the read fills it from its origin, and RGB24 has
        // no alpha channel, so the PNG is opaque.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // Once the PNG bytes exist the texture is not needed, so it is freed at once.
        Destroy(screenTexture);

        // The timestamp only goes down to the second, so two shares in the same second get the
        // same name and the second write replaces the first file.
        string destination = Path.Combine(Application.persistentDataPath,
                                       System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        File.WriteAllBytes(destination, dataToSave);

        // In the editor the file is saved but nothing is shared, since the Android Java bridge
        // exists only on a device.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // Other apps can't read a file:// path in this app's storage, so the image goes out as a
            // content:// URI from the FileProvider that the Android build declares for
            // <package>.fileprovider, and the receiver is granted read access.
            AndroidJavaClass uriClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", new AndroidJavaObject("java.io.File", destination));
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            // The message includes the TopLevel count read from SecurePlayerPrefs at share time.
            intentObject.Call<AndroidJavaObject>("putExtra",
                                                    intentClass.GetStatic<string>("EXTRA_TEXT"), "Welcome friend, try Knock the Lock, its stupidly hardcore game!"
                                                    + System.Environment.NewLine + "I have unlocked " + SecPlayerPrefs.SecurePlayerPrefs.GetInt("TopLevel") + " locks, can you beat me?"
                                                    + System.Environment.NewLine + "Download from Google Play: http://knockthelock.example/");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Knock the Lock");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share screenshot!");
            currentActivity.Call("startActivity", jChooser);
        }

        // The flag is cleared right after the chooser opens, not when the user finishes sharing.
        isProcessing = false;
    }
}
