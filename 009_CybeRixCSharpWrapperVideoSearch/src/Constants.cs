/*
 * Declares callback delegates for search progress, found clips, errors and completion, plus an
 * interface that starts a motion-detection search and cancels one by integer ID.
 */
using CybeRix.CSharpWrapper.VideoSearch;

namespace CybeRix.CSharpWrapper.VideoSearch
{
	/// <summary>
	/// Internal to this assembly; it returns void, so a handler can only act through the args
	/// object passed in or through side effects.
	/// </summary>
	internal delegate void GenerateSampleData(VideoSearch.Arguments.MotionDetectionSearchArgs args);

	namespace Arguments
	{
		public delegate void ProgressEventHandler(object sender, ProgressEventArgs progressEventArgs);

		public delegate void ClipFoundEventHandler(object sender, ClipFoundEventArgs clipFoundEventArgs);

		public delegate void ErrorEventHandler(object sender, ErrorEventArgs eventArgs);

		public delegate void SearchCompleteEventHandler(object sender, SearchCompleteEventArgs eventArgs);
	}

	public interface IVideoRecorderManager
	{
		int ExecuteMotionDetectionSearch(Arguments.MotionDetectionSearchArgs args);

		int CancelSearch(int searchID);
	}
}
