// Stand-in for the Unity Ads package (UnityEngine.Advertisements); written from its callers. No ad is ready
// and Show does nothing, unless a test's own call made one ready and said how it ends:
// Advertisement.SetReadyForTest(true, ShowResult.Finished); then Show calls resultCallback with that result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool ready;
		static ShowResult result;

		public static bool isSupported { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }
		public static void Initialize(string gameId, bool testMode) { }
		public static bool IsReady(string placementId) { return ready; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (!ready) return;
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
		}

		public static void SetReadyForTest(bool isReady, ShowResult showResult) { ready = isReady; result = showResult; }
	}
}
