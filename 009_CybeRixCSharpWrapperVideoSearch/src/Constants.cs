using CybeRix.CSharpWrapper.VideoSearch;

namespace CybeRix.CSharpWrapper.VideoSearch
{
	internal delegate void GenerateSampleData(VideoSearch.Arguments.MotionDetectionSearchArgs args);

	namespace Arguments
	{
		public delegate void ProgressEventHandler(object o, ProgressEventArgs progressEventArgs);

		public delegate void ClipFoundEventHandler(object o, ClipFoundEventArgs clipFoundEventArgs);

		public delegate void ErrorEventHandler(object o, ErrorEventArgs eventArgs);

		public delegate void SearchCompleteEventHandler(object o, SearchCompleteEventArgs eventArgs);
	}

	public interface IVideoRecorderManager
	{
		int ExecuteMotionDetectionSearch(Arguments.MotionDetectionSearchArgs args);

		int CancelSearch(int searchID);
	}
}
