// Stand-in for the Facebook SDK (Facebook.Unity; no SDK or network here): Init initialises and calls back, log-in succeeds
// with the permissions asked, ShareLink records the link and answers a result describing it (an error when logged out).
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	class Result : ILoginResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static bool Activated { get; private set; }
		public static readonly List<string> Permissions = new List<string>();
		public static readonly List<Uri> SharedLinks = new List<Uri>();

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			// onHideUnity is never called here, while the SDK calls it as its dialogs hide and
			// show the game; onInitComplete runs before Init returns.
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			Activated = true;
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Permissions.AddRange(permissions);
			IsLoggedIn = true;
			callback(new Result { RawResult = "{\"granted_permissions\":\"" + string.Join(",", Permissions) + "\"}" });
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			Permissions.Clear();
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IResult> callback)
		{
			if (!IsLoggedIn)
			{
				callback(new Result { Error = "not logged in", RawResult = string.Empty });
				return;
			}
			SharedLinks.Add(contentURL);
			callback(new Result { RawResult = "{\"postId\":\"" + SharedLinks.Count + "\",\"link\":\"" + contentURL + "\",\"title\":\"" + contentTitle + "\"}" });
		}

		/// <summary>
		/// Reset has no counterpart in the SDK's FB class.
		/// </summary>
		public static void Reset()
		{
			IsInitialized = false;
			IsLoggedIn = false;
			Activated = false;
			Permissions.Clear();
			SharedLinks.Clear();
		}
	}
}
