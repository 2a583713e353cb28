// Stand-in for the Facebook sign-in service (Facebook.Unity): not logged in unless a test's own
// call logs it in; a Graph API request is printed, not sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST, DELETE }

	public static class FB
	{
		public static bool IsLoggedIn;

		public static void API (string query, HttpMethod method, Dictionary<string, string> formData = null)
		{
			Debug.Log ("facebook: " + method + " " + query + (formData == null ? "" : " " + string.Join (" ", formData.Select (f => f.Key + "=" + f.Value))));
		}
	}
}
