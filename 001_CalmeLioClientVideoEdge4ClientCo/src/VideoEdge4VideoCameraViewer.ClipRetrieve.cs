/*
 * The rest of the partial camera viewer: attaches the three clip-retrieval handlers to the recorder before a
 * retrieval or export starts, and detaches them when it completes or is cancelled.
 */
namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    public partial class VideoEdge4VideoCameraViewer
    {
        void HookClipRetrieveEventHandlers()
        {
            _recorder.ClipRetrieveCompleteEvent += HandleClipRetrieveCompleteEvent;
            _recorder.ClipRetrieveProgressEvent += HandleClipRetrieveProgressEvent;
            _recorder.ClipRetrieveErrorEvent += HandleClipRetrieveErrorEvent;
        }

        void UnhookClipRetrieveEventHandlers()
        {
            if (_recorder == null)
            {
                return;
            }
            _recorder.ClipRetrieveCompleteEvent -= HandleClipRetrieveCompleteEvent;
            _recorder.ClipRetrieveProgressEvent -= HandleClipRetrieveProgressEvent;
            _recorder.ClipRetrieveErrorEvent -= HandleClipRetrieveErrorEvent;
        }
    }
}
