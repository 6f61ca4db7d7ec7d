/*
 * Bundles what one motion-detection search needs: the unit, time window, cameras, grid and
 * sensitivity. It also holds the handlers the manager calls as clips, progress, errors and
 * completion arrive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CybeRix.CSharpWrapper.VideoSearch.Arguments;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments 
{
    public class MotionDetectionSearchArgs
    {
        public string                   UserId { get; set; }
        
        /// <summary>
        /// A field rather than a property, which lets the manager pass it by ref to the native
        /// start call.
        /// </summary>
        public CybeRixCSharpWrapper.VELNERIO_UNIT_INFO UnitInfo;
        public ClipFoundEventHandler    ClipFound;
        public SearchCompleteEventHandler CompleteCallback;
        public ErrorEventHandler        ErrorCallback;
        public ProgressEventHandler     ProgressCallback;

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public IList<int>   CameraIndexList { get; set; }

        public String StartTime     { get; set; }
        public String EndTime       { get; set; }
        /// <summary>
        /// The manager reads .Value on this and on MotionSensitivity, so both must be set. Each is
        /// cast to short, so a duration of 90.7 becomes 90.
        /// </summary>
        public double? DurationTime { get; set; }

        public GridRegionCollection<bool>   GridRegion          { get; set; }
        public int?                         MotionSensitivity   { get; set; }

        public int SearchId { get; set; }
    }
}
