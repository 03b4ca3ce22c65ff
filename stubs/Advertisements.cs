// Stand-in for the ads service, not the real one: it is always ready and reports every ad as
// watched to the end (Finished) at once.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId = null)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
