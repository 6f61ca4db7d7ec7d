/*
 * Declares the shared vocabulary for keyboard communication: three callback delegate shapes,
 * several enums with explicit numeric values, and the IKeyboardComms contract. An implementation
 * of that contract starts, stops, pauses and resumes communications, sends display and camera
 * commands, and reports its Guid and active monitor. Defining CODE_ANALYSIS keeps the
 * SuppressMessage attributes on two CliEventType members in the compiled metadata.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace KeyboardManager {

public delegate void KeyboardEventHandler( Guid id, int eventId, int argument1, int argument2, string message );
public delegate void KeyboardCommsError(KeyboardCommunicationException exception);
/// <summary>
/// Passes the keyboard's Guid alongside the new status, letting a single handler tell keyboards
/// apart.
/// </summary>
public delegate void KeyboardStatusChangeEventHandler( Guid id, CliCommunicationStatus status );


/// <summary>
/// A field of this type with no initializer starts at 0, which is EatIt; the same default-to-zero
/// rule gives PreCommand, UnsupportedKeyboardEvent and Unknown for the other enums here.
/// </summary>
public enum CliResponseType
{
    EatIt = 0,
    Throwback =1
}

public enum CliArgumentType
{
    PreCommand = 0,
    OnOffCommand = 1,
    NoCommand = 2,
    StringCommand = 3
}

   // Possible device types
   public enum CliDeviceType
   {
      PelcoP = 0,
      PelcoD = 1,
      ADKeyboard = 2,
      DIKeyboard = 3,
      DIJoystick = 4
   }

/// <summary>
/// Every member carries an explicit number, so reordering lines keeps values stable. Numbers run
/// contiguously from 0 to 64, and NoNumberFound takes -1, below every event value.
/// </summary>
public enum CliEventType
{
   NoNumberFound = -1,
   UnsupportedKeyboardEvent = 0,
   MonitorKeyboardEvent = 1,
   CameraKeyboardEvent = 2,
   SiteKeyboardEvent = 3,
   EnterKeyboardEvent = 4,
   PanLeftKeyboardEvent = 5,
   PanRightKeyboardEvent = 6,
   /// <summary>
   /// Kept in metadata only because CODE_ANALYSIS is defined at the top of the file.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "UpRight")]
   DiagonalPanUpRightKeyboardEvent = 7,
   DiagonalPanUpLeftKeyboardEvent = 8,
   [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DownRight")]
   DiagonalPanDownRightKeyboardEvent = 9,
   DiagonalPanDownLeftKeyboardEvent = 10,
   TiltUpKeyboardEvent = 11,
   TiltDownKeyboardEvent = 12,
   ZoomInKeyboardEvent = 13,
   ZoomOutKeyboardEvent = 14,
   FocusNearKeyboardEvent = 15,
   FocusFarKeyboardEvent = 16,
   IrisOpenKeyboardEvent = 17,
   IrisCloseKeyboardEvent = 18,
   LockCameraKeyboardEvent = 19,
   UnlockCameraKeyboardEvent = 20,
   IrisAutoKeyboardEvent = 21,
   FlipKeyboardEvent = 22,
   LogOffKeyboardEvent = 23,
   RunPresetKeyboardEvent = 24,
   RunTourKeyboardEvent = 25,
   HoldTourKeyboardEvent = 26,
   RestartTourKeyboardEvent = 27,
   RunSalvoKeyboardEvent = 28,
   LastCameraKeyboardEvent = 29,
   NextCameraKeyboardEvent = 30,
   VcrPlayKeyboardEvent = 31,
   VcrStopKeyboardEvent = 32,
   VcrRewindKeyboardEvent = 33,
   VcrFastKeyboardEvent = 34,
   VcrRecordKeyboardEvent = 35,
   VcrPauseKeyboardEvent = 36,
   VcrSwitchKeyboardEvent = 37,
   VcrEjectKeyboardEvent = 38,
   VcrDateKeyboardEvent = 39,
   VcrTimeKeyboardEvent = 40,
   AuxOnKeyboardEvent = 41,
   AuxOffKeyboardEvent = 42,
   RunPatternOnceKeyboardEvent = 43,
   RunPatternRepeatKeyboardEvent = 44,
   DomeMenuKeyboardEvent = 45,
   DefinePresetKeyboardEvent = 46,
   DefinePatternStopKeyboardEvent = 47,
   DefinePatternKeyboardEvent = 48,
   ClearPatternKeyboardEvent = 49,
   ArmAlarmKeyboardEvent = 50,
   DisarmAlarmKeyboardEvent = 51,
   SystemMenuKeyboardEvent = 52,
   ExtendedCommandF1KeyboardEvent = 53,
   ExtendedCommandF2KeyboardEvent = 54,
   MenuDownKeyboardEvent = 55,
   MenuUpKeyboardEvent = 56,
   MenuLeftKeyboardEvent = 57,
   MenuRightKeyboardEvent = 58,
   MenuPageDownKeyboardEvent = 59,
   MenuPageUpKeyboardEvent = 60,
   MenuPageLeftKeyboardEvent = 61,
   MenuPageRightKeyboardEvent = 62,
   StopAllPTZKeyboardEvent = 63,
   QueryKeyboardEvent = 64
}

   public enum CliCommunicationStatus
   {
      Unknown = 0,
      Offline = 1,
      Online = 2
   }


   // CliKeyboardCommsInterface
   //    Exposes a managed Keyboard Comms Interface to .Net and Unmanaged C++ Callers.
public interface IKeyboardComms : IDisposable {      // pure interface class

   void StartCommunications();

   /// <summary>
   /// Each bool result in this contract is marshalled as one byte, so native callers see a
   /// single-byte value rather than a four-byte one.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   bool StopCommunications();

   [return: MarshalAs(UnmanagedType.U1)]
   bool CanPause();

   [return: MarshalAs(UnmanagedType.U1)]
   bool PauseCommunications();

   [return: MarshalAs(UnmanagedType.U1)]
   bool ResumeCommunications();

   [return: MarshalAs(UnmanagedType.U1)]
   bool CanSend();

   void Beep(int duration);

   void DisplayCamera(int number);

   void DisplaySite(int number);

   void PassCode([MarshalAs(UnmanagedType.U1)] bool enable);

   void EnterPlaybackMode();

   void DisplayString(int xCoordinate, int yCoordinate, String message);

   void ClearDisplay();

   /// <summary>
   /// Read-only, so a keyboard's Guid cannot be reassigned through this contract.
   /// </summary>
   Guid Id {
      get;
   }

      int ActiveMonitor {
         get;
         set;
      }
}
}
