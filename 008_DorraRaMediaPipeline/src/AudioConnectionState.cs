/*
 * Holds an audio capture device's connection flag and whether the system has acted on it. Both
 * values are fixed by the constructor, and the private setters stop outside code from changing
 * them.
 */
namespace DorraRa.MediaPipeline
{
    /// <summary>
    /// This class stores the state of an audio capture device
    /// </summary>
	public class AudioConnectionState
    {
        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="isConnected">true if the device is connected, false otherwise</param>
        /// <param name="handled">true if the system has taken action on this state, false otherwise</param>
        public AudioConnectionState(bool isConnected, bool handled)
        {
            // No other code assigns these, so reporting a changed state takes a new instance.
            this.IsConnected = isConnected;
            this.Handled = handled;
        }

        /// <summary>
        /// Get a value indicating if the device is connected
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Get a value indicating if the system has taken action on this state
        /// </summary>
        public bool Handled { get; private set; }
    }
}
