/*
 * Runs one motion-detection search at a time through the native video-search library and relays
 * its callbacks to the handlers stored in MotionDetectionSearchArgs. A positive start code
 * increments the searching counter. The native error and complete callbacks decrement it, and the
 * cancel methods set it to zero. While the counter is above zero, new searches are refused. Every
 * callback reads the single stored searchArgs for its handlers and its search id.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using CybeRix.CSharpWrapper.VideoSearch.Arguments;

namespace CybeRix.CSharpWrapper.VideoSearch {
    public class IntellexVideoRecorderManager : IVideoRecorderManager
    {
        private const int                           GENERATE_SAMPLE_RESULTS_COUNT = 5;

        /// <summary>
        /// Set by both cancel methods and checked by the sample-data loop to stop early.
        /// </summary>
        private bool                                cancelClicked;
        private int                                 searching;

        private MotionDetectionSearchArgs           searchArgs;
        /// <summary>
        /// The delegates are held in fields so they stay reachable while native code may still call
        /// them.
        /// </summary>
        private CybeRixCSharpWrapper.ClipFoundCallback     userClipFound;
        private CybeRixCSharpWrapper.ErrorCallback         userError;
        private CybeRixCSharpWrapper.SearchCompleteCallback userSearchComplete;
        private CybeRixCSharpWrapper.SearchProgressCallback userSearchProgress;

        public int ExecuteMotionDetectionSearch(MotionDetectionSearchArgs args) {
            // While a search is running, this returns the library's busy code and leaves the
            // stored arguments untouched.
            if (this.searching > 0)
                return CybeRixCSharpWrapper.VELNERIO_ERROR_IN_VIDEO_SEARCHING;
            // Stored before the native start because every callback reads its handlers and search
            // id from this field.
            this.searchArgs = args;

            this.userClipFound    = new CybeRixCSharpWrapper.ClipFoundCallback  (this.ClipFound);
            this.userError        = new CybeRixCSharpWrapper.ErrorCallback      (this.Error);
            this.userSearchComplete = new CybeRixCSharpWrapper.SearchCompleteCallback(this.SearchComplete);
            this.userSearchProgress = new CybeRixCSharpWrapper.SearchProgressCallback(this.SearchProgress);

            var width   = (short) this.searchArgs.GridRegion.GridRegionWidth;
            var height  = (short) this.searchArgs.GridRegion.GridRegionHeight;
            
            // The grid is flattened row by row, one byte per cell. For example, a 3x2 grid gives 6
            // bytes, and gridRegion[2, 1] goes to index 3*1+2 = 5.
            var arrayData   = new byte[width * height];

            for(var r = 0; r < height; r++) {
                for(var c = 0; c < width; c++) {
                    arrayData[width * r + c] = (this.searchArgs.GridRegion.gridRegion[c, r] == true) ? (byte) 1 : (byte) 0;
                }
            }

            var returnCode = CybeRixCSharpWrapper.StartVideoSearchingEx(
                ref args.UnitInfo,
                /* StartTime = */                     this.searchArgs.StartTime,
                /* EndTime   = */                     this.searchArgs.EndTime,
                /* DurationTime = */                  (short) (this.searchArgs.DurationTime.Value),
                /* CameraIndex  = */                  this.searchArgs.CameraIndexList[0],
                /* GridRegionWidth = */               (short) this.searchArgs.GridRegion.GridRegionWidth,
                /* GridRegionHeight = */              (short) this.searchArgs.GridRegion.GridRegionHeight,
                /* GridRegion = */                    arrayData,
                /* MotionSensitivity = */             (short) this.searchArgs.MotionSensitivity.Value,
                userClipFound,
                userError,
                userSearchComplete,
                userSearchProgress,
                IntPtr.Zero
            );

            // Only a positive code counts as a started search. Zero or negative codes leave the
            // counter unchanged and are returned as they are.
            if (returnCode > 0)
                Interlocked.Increment(ref this.searching);
            return returnCode;
        }

        public int CancelSearch(int searchID) {
            // The counter is reset at once instead of waiting for a native callback, so a new
            // search can start straight away.
            this.cancelClicked = true;
            this.searching = 0;
            return CybeRixCSharpWrapper.CancelSearch(searchID);
        }
        
        public int CancelAllSearch() {
            this.cancelClicked = true;
            this.searching = 0;
            return CybeRixCSharpWrapper.CancelAllSearch();
        }

        #region Sample data methods
        /// <summary>
        /// Emits up to five fake clips, each two minutes long and starting an hour ago in UTC, with
        /// a 2.5 s pause after each. It then reports completion unless cancelled. With no clip
        /// handler set, only completion fires.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.DateTime.ToString(System.String)")]
        private void GenerateSampleDataResults(MotionDetectionSearchArgs args)
        {
            // Process video search
            for (int i = 0; i < GENERATE_SAMPLE_RESULTS_COUNT; i++)
            {
                if ( cancelClicked )
                    break;

                if (args.ClipFound != null)
                {
                    String utcStartDateTime     = DateTime.UtcNow.AddHours(-1).ToString("o");
                    String utcEndDateTime       = DateTime.UtcNow.AddMinutes(-58).ToString("o");
                    
                    ClipFoundEventArgs clipFoundArgs = new ClipFoundEventArgs(args.SearchId, utcStartDateTime, utcEndDateTime, args.CameraIndexList[0]);

                    args.ClipFound(this, clipFoundArgs);
                    Thread.Sleep(2500);
                }

            }

            if ( cancelClicked )
                return;

            args.CompleteCallback(this, new SearchCompleteEventArgs(args.SearchId));
        }
        
        #endregion // #region Sample data methods

        #region Unmanaged Callbacks
        private void EndInvoke(IAsyncResult ar) {

        }

        /// <summary>
        /// The size arguments and cbpara are ignored, the time strings pass through as received,
        /// and 0 goes back to the library.
        /// </summary>
        private int ClipFound(string szStartTime, int nStartTimeSize, string szEndTime, int nEndTimeSize, int nCameraID, IntPtr cbpara)
        {
            var searchArguments = searchArgs;

            if (searchArgs.ClipFound != null)
            {
                var clipFoundArguments = new ClipFoundEventArgs(searchArguments.SearchId, szStartTime, szEndTime, nCameraID);
                searchArguments.ClipFound(this, clipFoundArguments);
            }

            return 0;
        }

        /// <summary>
        /// Counts the search as ended and wraps the message in a plain Exception for the handler.
        /// </summary>
        private int Error(string szExceptionInfo, int nInfoSize, IntPtr cbpara)
        {
            var searchArguments = this.searchArgs;
            Interlocked.Decrement(ref this.searching);

            var exception   = new Exception(szExceptionInfo);
            var errorArgs   = new ErrorEventArgs(searchArguments.SearchId, exception);

            if (searchArgs.ErrorCallback != null)
                searchArgs.ErrorCallback(this, errorArgs);
            
            return 0;
        }

        private int SearchComplete(IntPtr cbpara)
        {
            var searchArguments = this.searchArgs;
            // The counter is decremented before the handler runs, so the handler can start the
            // next search.
            Interlocked.Decrement(ref this.searching);

            if (searchArgs.CompleteCallback != null)
                searchArgs.CompleteCallback(this, new SearchCompleteEventArgs(searchArguments.SearchId));
            return 0;
        }

        /// <summary>
        /// Forwards type and value unchanged and leaves the counter alone.
        /// </summary>
        private int SearchProgress(int type, int value, IntPtr cbpara)
        {
            var searchArguments = this.searchArgs;

            if (searchArgs.ProgressCallback != null)
                searchArgs.ProgressCallback(this, new ProgressEventArgs(searchArguments.SearchId, type, value));
            return 0;
        }
        #endregion // #region Unmanaged Callbacks
    }
}
