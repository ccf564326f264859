// Stand-in for Unity Ads (UnityEngine.Advertisements): only the members the game's scripts use.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	/// <summary>
	/// Plain ads: supported, ready once initialised, and Show reports nextResult (Finished unless a
	/// test sets it) at once.
	/// </summary>
	public static class Advertisement
	{
		public static ShowResult nextResult = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool testMode { get; private set; }

		public static void Initialize(string gameId)
		{
			Initialize(gameId, false);
		}

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Advertisement.testMode = testMode;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static bool IsReady(string zoneId)
		{
			return isInitialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Unity Ads: ad shown" + (zoneId == null ? "" : " in " + zoneId) + ": " + nextResult);
			if(options != null && options.resultCallback != null)
				options.resultCallback(nextResult);
		}
	}
}
