/*
 * Fades the background camera colour and two images from one colour to another over
 * TransitionLenght seconds. Colors picks the target colour from the stored current level and
 * restarts the fade. Update then advances the fade each frame through RunLerp until the timer runs
 * out.
 */
using UnityEngine;
using SecPlayerPrefs;
using UnityEngine.UI;

public class LockDesign : MonoBehaviour 
{
	public Image IntroBack;
	public SpriteRenderer Inside, Circle, Hanger;
	public Camera BackGroundCam;

	public float TransitionLenght = 1f;

	void Awake()
	{
		Colors ();
	}

	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (IsRunning) 
		{
			RunLerp ();
		}
	}

	private void RunLerp()
	{
		TransitionTime -= Time.deltaTime;

		if (TransitionTime < 0) 
		{
			// On finish the timer is reset and FromColor is made equal to ToColor, so the Lerp
			// below still yields exactly ToColor.
			IsRunning = false;
			TransitionTime = TransitionLenght;
			FromColor = ToColor;
		}

		// The timer counts down, so the weight moves from FromColor toward ToColor, and Color.Lerp
		// clamps it to 0–1. With length 1, the weight is 0.75 after 0.25 s, a three-to-one mix of
		// FromColor and ToColor.
		Color TransitionColor = Color.Lerp(ToColor, FromColor, TransitionTime);
		BackGroundCam.backgroundColor = TransitionColor;
		Inside.color = TransitionColor;
		IntroBack.color = TransitionColor;
	}

	private int CurrentLevel;

	public Color FromColor;
	public Color ToColor;
	public bool IsRunning;

	private float TransitionTime;
	private int RandomNumber;

	public Color Green, Blue, Violet, Yellow, Brown, Orange, GreenFresh, Sahara, Pink, Red, Shadow;

	public void Colors() 
	{
		CurrentLevel = SecurePlayerPrefs.GetInt ("CurrentLevel");

		// Each band of ten levels gets one colour: 1–9 Green, 10–19 Blue, up to 90–99 Red.
		// RandomNumber is zero except during the nested call below.
		if (CurrentLevel > 0 && CurrentLevel < 10 || RandomNumber == 1) 
		{
			FromColor = ToColor;
			ToColor = Green; 
		}
		else if (CurrentLevel >= 10 && CurrentLevel < 20 || RandomNumber == 2)
		{
			FromColor = ToColor;
			ToColor = Blue;
		}
		else if (CurrentLevel >= 20 && CurrentLevel < 30 || RandomNumber == 3)
		{
			FromColor = ToColor;
			ToColor = Violet;
		}
		else if (CurrentLevel >= 30 && CurrentLevel < 40 || RandomNumber == 4)
		{
			FromColor = ToColor;
			ToColor = Yellow;
		}
		else if (CurrentLevel >= 40 && CurrentLevel < 50 || RandomNumber == 5)
		{
			FromColor = ToColor;
			ToColor = Brown;
		}
		else if (CurrentLevel >= 50 && CurrentLevel < 60 || RandomNumber == 6)
		{
			FromColor = ToColor;
			ToColor = Orange;
		}
		else if (CurrentLevel >= 60 && CurrentLevel < 70 || RandomNumber == 7)
		{
			FromColor = ToColor;
			ToColor = GreenFresh;
		}
		else if (CurrentLevel >= 70 && CurrentLevel < 80 || RandomNumber == 8)
		{
			FromColor = ToColor;
			ToColor = Sahara;
		}
		else if (CurrentLevel >= 80 && CurrentLevel < 90 || RandomNumber == 9)
		{
			FromColor = ToColor;
			ToColor = Pink;
		}
		else if (CurrentLevel >= 90 && CurrentLevel < 100 || RandomNumber == 10)
		{
			FromColor = ToColor;
			ToColor = Red;
		}
		else if (CurrentLevel >= 100) 
		{
			// From level 100 the level test fails in every band, so the random 1–10 alone picks
			// the band in the nested call. It is cleared afterward so later calls go by level
			// again.
			RandomNumber = UnityEngine.Random.Range (1, 11);
			Colors ();
			RandomNumber = 0;
		}
		// Level 0 or below matches no branch, yet the fade still restarts with the current
		// colours. A fade cut short starts the next one from the colour shown now, for its full
		// length.
		if (IsRunning)
		{
			FromColor = BackGroundCam.backgroundColor;
		}
		TransitionTime = TransitionLenght;
		IsRunning = true;
	} 
}
