// Stand-in for Android's Java bridge (AndroidJavaClass, AndroidJavaObject), a device: each object
// records the calls made on it, and startActivity prints the intent it would start.
using System.Collections.Generic;
using UnityEngine;

public class AndroidJavaObject
{
	string name;
	public List<string> Calls = new List<string> ();

	public AndroidJavaObject (string className, params object[] args)
	{
		name = className;
		if (args.Length > 0) Calls.Add ("new(" + string.Join (", ", args) + ")");
	}

	/// <summary>
	/// Returns default(T), where Unity returns what the Java method returns.
	/// </summary>
	public T Call<T> (string method, params object[] args)
	{
		Calls.Add (method + "(" + string.Join (", ", args) + ")");
		return default (T);
	}

	public void Call (string method, params object[] args)
	{
		Call<object> (method, args);
		if (method == "startActivity")
		{
			Debug.Log ("android: startActivity " + args[0]);
		}
	}

	public T CallStatic<T> (string method, params object[] args)
	{
		AndroidJavaObject result = new AndroidJavaObject (name);
		result.Call<object> (method, args);
		return (T)(object)result;
	}

	public T GetStatic<T> (string field)
	{
		if (typeof (T) == typeof (int)) return default (T);
		return (T)(typeof (T) == typeof (string) ? name + "." + field : (object)new AndroidJavaObject (name + "." + field));
	}

	public override string ToString () { return name + " { " + string.Join ("; ", Calls) + " }"; }
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass (string className) : base (className) { }
}
