/*
 * Exposes the native functions of CybeRix.dll to .NET as static methods on one class that cannot
 * be instantiated, together with the enums, result codes, fixed-size structs and StdCall callback
 * delegates those functions need. Most public methods first check the string lengths in a
 * VELNERIO_UNIT_INFO, and in any struct array about to be written. If a check fails they return
 * VELNERIO_ERROR_INVALID_REQUEST_DATA without reaching native code; otherwise they forward to the
 * matching private extern. SDKInitializeManager reference-counts SDK start-up and shutdown through
 * a shared counter and lock. Static fields keep the delegates given to the Register* and video
 * search methods reachable while native code may call them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace CybeRix.CSharpWrapper
{
    /// <summary>
    /// Sealed, with a private constructor and only static members, so it acts as a container for
    /// the API and is never instantiated by callers.
    /// </summary>
    public sealed class CybeRixCSharpWrapper
    {
        #region enum

        /// <summary>
        /// Recording resolutions keyed by the number exchanged with the native side, with width x
        /// height spelled in each name. The enum's underlying type is int, so struct fields typed
        /// with it (nRecordRes, usRecResolution) take four bytes in the marshaled layout whatever
        /// their name prefixes suggest.
        /// </summary>
        public enum eRecResolution
        {
            RES_640x480 = 0,
            RES_640x240 = 1,
            RES_320x240 = 2,
            RES_704x576 = 3,
            RES_704x288 = 4,
            RES_352x288 = 5,
            RES_704x480 = 6,
            RES_704x240 = 7,
            RES_352x240 = 8,
            RES_720x480 = 9,
            RES_720x240 = 10,
            RES_360x240 = 11,
            RES_720x576 = 12,
            RES_720x288 = 13,
            RES_360x288 = 14,
        }

        /// <summary>
        /// Numbered 0 to 9 in declaration order with an int underlying type, so a numeric status
        /// can be cast to it; the trailing comments group the values as they stand.
        /// </summary>
        public enum TimeSyncStatus
        {
            eTimeSyncStart = 0, // Direction*
            eTimeSyncEnd = 1, // Direction*
            eSyncSuccessful = 2, // Direction*
            eSyncConnectErr = 3, // Direction*
            eSyncTimeout = 4, // Direction*
            eSyncInProgress = 5, // Direction*
            eSyncClockSuspicious = 6, // Direction*
            eNoSyncClockSuspicious = 7, // Direction*
            eSyncNoPrivilege = 8,       // Intellex
            eSyncLocalTimeSet = 9		// Intellex
        }

        #endregion

        #region Const Variable

        /// <summary>
        /// Fixed-string sizes in characters. Each is used both as a ByValTStr SizeConst and as the
        /// exclusive bound in CheckLength, so the size includes the terminating null slot: a
        /// MAX_VERSION_SIZE (20) field carries at most 19 characters.
        /// </summary>
        public const int MAX_VERSION_SIZE = 20;
        /// <summary>
        /// Channel count per unit. It sizes every per-camera ByValArray in the structs and the
        /// per-camera array parameters, so those arrays carry 16 elements, one per camera.
        /// </summary>
        public const int MAX_CHANNEL = 16;
        public const int MIN_LEN = 33;
        /// <summary>
        /// A MID_LEN (65) buffer holds at most 64 characters plus its terminator; it bounds IP,
        /// user name, password, user ID and pass code strings.
        /// </summary>
        public const int MID_LEN = 65;
        /// <summary>
        /// Bounds domain, unit name, IP type and server type strings: at most 128 characters pass
        /// CheckLength.
        /// </summary>
        public const int MAX_LEN = 129;
        /// <summary>
        /// Largest fixed string, 257, used for program IDs, serial and comm ports and handler
        /// display names; CheckLength admits at most 256 characters, and
        /// GetCameraControlAvailablePorts expects a char buffer of this length.
        /// </summary>
        public const int STR_LEN = 257;
        public const int USER_PWD_LEN = 9;

        /// <summary>
        /// Element counts of the 2x2, 3x3 and 4x4 layout arrays in VELNERIO_DISPLAYINFO, one byte
        /// per tile: 4, 9 and 16.
        /// </summary>
        public const int VIEW2X2_NUM = 4;
        public const int VIEW3X3_NUM = 9;
        public const int VIEW4X4_NUM = 16;
        /// <summary>
        /// Camera names fit an 11-char buffer, so at most 10 visible characters; SetCamNames,
        /// SetAlarmSettings and SetCameraSettings reject longer names.
        /// </summary>
        public const int CAMERA_NAME_SIZE = 11;

        /// <summary>
        /// Three unit status values, 0 to 2, with 0 standing for an unknown state.
        /// </summary>
        public const int UNIT_STATUS_UNKNOW = 0;
        public const int UNIT_STATUS_ONLINE = 1;
        public const int UNIT_STATUS_OFFLINE = 2;

        public const int ONE_MINUTE = 60;

        /// <summary>
        /// Capacity of the segment array passed to GetScheduleList and SetScheduleList: 49
        /// VELNERIO_CUSTOM_SCHEDULELIST entries.
        /// </summary>
        public const int TIME_INTER_NUM = 49;

        /// <summary>
        /// Result codes shared by native calls and the wrapper's own checks: 1 is success, 0 a
        /// general failure, negatives name specific failures. Because 0 is itself an error, callers
        /// should compare against VELNERIO_SUCCESS_OPERATION instead of testing for zero or
        /// non-zero.
        /// </summary>
        public const int VELNERIO_SUCCESS_OPERATION = 1;
        public const int VELNERIO_ERROR_OPERATION = 0;
        public const int VELNERIO_ERROR_MEMORY_ALLOCATE = -1;  // The error of malloc memory
        public const int VELNERIO_ERROR_FORMAT_DATA = -2;      // The error of  Formating  data
        public const int VELNERIO_ERROR_TRANS_DATA = -3;       // The error of  trans data
        public const int VELNERIO_ERROR_NOT_NEED_RESPONSE = -5; // The request no need respose
        public const int VELNERIO_ERROR_TIME_OUT = -6;         // Time Out to Response
        public const int VELNERIO_ERROR_CONNECT_ERROR = -7;    //  Connect Error
        public const int VELNERIO_ERROR_OPERATION_USED = -8;  // Be used by other
        public const int VELNERIO_ERROR_SOCKET_INTERRUPT = -9; // Socket Interrupt
        public const int VELNERIO_ERROR_NO_PRIVILEGE = -10;    // No permission to request
        public const int VELNERIO_ERROR_SDK_INITIALIZATION = -11; // SDK without initializing
        public const int VELNERIO_ERROR_SDK_QUITED = -12;     // The SDK has quited
        public const int VELNERIO_ERROR_OPEN_FILE = -13;      // The error of opening file
        public const int VELNERIO_ERROR_NEED_INIT_SDK = -14;  // The SDK no initialize completely.
        public const int VELNERIO_ERROR_STRING_OVER_LENGTH = -15; // The length of the string more than the max length of the string
        public const int VELNERIO_ERROR_NEED_INIT_UNIT = -16;     // The unit no initialize successful,(Need call the VELNERIO_UnitInitilize first.)
        public const int VELNERIO_ERROR_NOT_SUPPORT = -100;    // The request can't be support by the remote unit.
        public const int VELNERIO_ERROR_IN_USE = -101;         // The unit used by other,(mainly using in Playback)
        public const int VELNERIO_ERROR_NO_CAMERA_AVAILABLE = -102; // No camera available
        /// <summary>
        /// The wrapper also returns this code on its own, without calling native code, whenever
        /// CheckUnitInfo or a CheckLength on a struct field fails.
        /// </summary>
        public const int VELNERIO_ERROR_INVALID_REQUEST_DATA = -200;		  // In the request the area of input parameter have a error.
        public const int VELNERIO_ERROR_NO_CONFIG_IP_SOURCE = -201;
        public const int VELNERIO_ERROR_PIN_EXIST = -202;                     // The pin number user input is exist (mainly for set access level)
        public const int VELNERIO_ERROR_USERNAME_EXIST = -203;                // the username user input is exist (mainly for set access level)
        public const int VELNERIO_ERROR_LOAD_SCHEDULE_DATA = -204;            // The error of loading schedule data
        public const int VELNERIO_ERROR_LOAD_HOLIDAY_DATA = -205;             // The error of loading holiday data
        public const int VELNERIO_ERROR_ALERT_LISTEN_RUNON = -206;            // The Alert Listener module is running 
        public const int VELNERIO_ERROR_ALERT_LISTEN_NOTEXIST = -207;         // The alert ip address user input is not exist in the alert list 
        public const int VELNERIO_ERROR_INVALID_AUTHENTICATION = -208;        // The user name and password for unit is not valid
        public const int VELNERIO_ERROR_IN_VIDEO_SEARCHING = -209;            // In video searching

        #endregion Const Variable

        #region events

        /// <summary>
        /// Callback shapes the native SDK invokes with the StdCall convention. Strings arrive
        /// alongside a separate int size, and each signature ends with cbpara, an IntPtr of the
        /// same type the registering methods accept. The int each delegate returns goes back to the
        /// native caller.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int OnConnectedCallback(string szIP, int nIPSize, IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int OnDisconnectedCallback(string szIP, int nIPSize, IntPtr cbpara);

        /// <summary>
        /// Adds an error text and its size to the unit address given to the connect and disconnect
        /// callbacks.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int OnConnectErrorCallback(string szIP, int nIPSize,
                                                    string szError, int nErrorSize,
                                                       IntPtr cbpara);

        /// <summary>
        /// Alarm begin and end share one shape: unit address, camera number as a short, a time
        /// string and an alarm type string, each string with its size.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int AlarmBeginCallback(string szIP, int nIPSize, short sCamera,
                                                string szTime, int nTimeSize,
                                                string szAlarmType, int nTypeSize,
                                                IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int AlarmEndCallback(string szIP, int nIPSize, short sCamera,
                                               string szTime, int nTimeSize,
                                               string szAlarmType, int nTypeSize,
                                               IntPtr cbpara);

        /// <summary>
        /// Carries three time strings (pre-alarm, start and end), each matched by an int position
        /// (lPreAlarmPos, lStartPos, lEndPos), followed by the alarm type.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int AlarmPosInfoCallback(string szIP, int nIPSize, short sCamera,
                                                     string szPreTime, int nPreTimeSize,
                                                     string szStartTime, int nStartTimeSize,
                                                     string szEndTime, int nEndTimeSize,
                                                     int lPreAlarmPos,
                                                     int lStartPos, int lEndPos,
                                                     string szAlarmType, int nTypeSize,
                                                     IntPtr cbpara);

        /// <summary>
        /// AlarmXML, UnexpectedXML and SystemXML have the same parameter list: unit address and an
        /// XML text, each with its size.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int AlarmXMLCallback(string szIP, int nIPSize,
                                               string szXML, int nXMLSize,
                                               IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int UnexpectedXMLCallback(string szIP, int nIPSize,
                                                     string szXML, int nXMLSize,
                                                     IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int SystemXMLCallback(string szIP, int nIPSize,
                                                string szXML, int nXMLSize,
                                                IntPtr cbpara);

        /// <summary>
        /// Adds a numeric event ID, a time string and a message to the unit address;
        /// RegisterUserPtrAll also accepts this type for per-unit registration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int SystemEventCallback(string szIP, int nIPSize,
                                                  uint ulEventID, string szTime,
                                                  int nTimeSize, string szMessage,
                                                  int nMessageSize, IntPtr cbpara);

        /// <summary>
        /// Invoked through GetAllUsersEntry; the entry arrives by reference, laid out as
        /// VELNERIO_USERENTRY.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int UserListCallback(ref VELNERIO_USERENTRY pUserEntry, IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int IPDeviceInfoCallback(string szInfo, int nSize, IntPtr cbpara);

        /// <summary>
        /// Invoked through GetHolidayList with a VELNERIO_HOLIDAYLSTDATE by reference and an int
        /// index.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int HolidayListCallback(ref VELNERIO_HOLIDAYLSTDATE pHolidayDate,
                                                    int nIndex, IntPtr cbpara);

        /// <summary>
        /// Invoked through GetCamRateInfo with a single float rate.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int PerCamValidRateCallback(float fRate, IntPtr cbpara);

        /// <summary>
        /// First of the video search callbacks; start and end times arrive as strings with sizes,
        /// plus an int camera ID.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int ClipFoundCallback(string szStartTime, int nStartTimeSize,
                                                string szEndTime, int nEndTimeSize,
                                                int nCamerID, IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int ErrorCallback(string szExceptionInfo,
                                            int nInfoSize,
                                            IntPtr cbpara);

        /// <summary>
        /// Signals search completion with only the caller's pointer; SearchProgressCallback below
        /// is passed only by StartVideoSearchingEx.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int SearchCompleteCallback(IntPtr cbpara);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int SearchProgressCallback(int nType, int nValue, IntPtr cbpara);

        #endregion events

        #region structs

        /// <summary>
        /// No StructLayout attribute, so the C# default applies: sequential layout with ANSI
        /// strings. Each ByValTStr field is an inline null-terminated buffer of SizeConst
        /// characters, so SetCamHandlerConfig and SetCamHandlers reject values that would not fit.
        /// Fields marked I1 are one-byte booleans, while bIsSecure is a two-byte short.
        /// </summary>
        public struct VELNERIO_CAMHANDLERCONF
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool bCamAssocFound;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = STR_LEN)]
            public string szProgramID;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = STR_LEN)]
            public string szSerialPort;

            public short sCameraAddress;

            public short sMonitorNum;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szUserID;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szPassCode;

            public short bIsSecure;

            [MarshalAs(UnmanagedType.I1)]
            public bool bIsAD168;
        }

        /// <summary>
        /// Seven 4-byte ints in declaration order, 28 bytes, passed by value to SyncTime.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_SYNCTIME
        {
            public int nYear;
            public int nMonth;
            public int nDay;
            public int nHour;
            public int nMinute;
            public int nSecond;
            public int nTm_isdst;
        }

        /// <summary>
        /// Inline 65-char ANSI user name, then an int PIN and a uint privilege value, the same type
        /// GetUserPrivilege returns.
        /// </summary>
        public struct VELNERIO_USERENTRY
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szUserName;
            public int lPin;
            public uint unPrivilege;
        }

        /// <summary>
        /// Identifies the target unit on every per-unit call. CheckUnitInfo requires szIP to hold 1
        /// to 64 characters and lets user name and password (up to 64) and domain (up to 128) be
        /// empty; it does not look at usPort. RegisterUserPtrAll joins szIP and usPort into its
        /// dictionary key.
        /// </summary>
        public struct VELNERIO_UNIT_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szIP;

            public ushort usPort;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szUserName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szPassword;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_LEN)]
            public string szDomain;
        }

        /// <summary>
        /// Filled through a ref argument by GetUnitCamStatus. The byte fields, one-byte bools and
        /// mixed int widths each keep their declared size in sequence, so the order and types here
        /// define the offsets the native side writes to.
        /// </summary>
        public struct VELNERIO_UNITSTATUS
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_LEN)]
            public string szName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_VERSION_SIZE)]
            public string szIntellexVersion;

            public int lTimeZoneDelta;

            public byte ucRecMode;

            public byte ucRecState;

            public ushort usRecRate;

            public uint unTimeSpan;

            public uint unTotalNumImages;

            public uint unEstRemNumImages;

            public byte ucNumCameras;

            [MarshalAs(UnmanagedType.I1)]
            public bool bNTSC;

            public byte ucScheduleMode;

            [MarshalAs(UnmanagedType.I1)]
            public bool bIsIPSource;

            public uint unMaxCameraNum;

            public uint unAggregateRate;

            public byte ucRateMode;

            public int lLicenseInfo;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_VERSION_SIZE)]
            public string szLicenseVersion;

            public int lMainPort;

            public int lLivePort;

            public int lEventPort;

            public short sNumAudio;

            public short sNumTextStreams;

            public short sSecurityMode;

            public uint unCamsTermination;

            public uint unCamControlFlag;

            public int lLiveVideoPermission;

            public int lMaxLiveClients;

            public uint unBaseImageSize;
        }

        /// <summary>
        /// One element of the per-camera array GetUnitCamStatus fills; the name buffer holds up to
        /// 10 characters.
        /// </summary>
        public struct VELNERIO_CAMSTATUS
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CAMERA_NAME_SIZE)]
            public string szCamName;

            [MarshalAs(UnmanagedType.I1)]
            public bool bConnected;

            [MarshalAs(UnmanagedType.I1)]
            public bool bRecordAlways;

            public uint unQuality;

            public uint eQuality;

            public uint unCustomQuality;

            public uint eCustomQuality;

            public uint unSensitivity;

            public uint unCustomSensitivity;

            public uint eState;

            public uint unPreAlarmTime;

            [MarshalAs(UnmanagedType.I1)]
            public bool bIsAlarmed;

            [MarshalAs(UnmanagedType.I1)]
            public bool bStopped;

            [MarshalAs(UnmanagedType.I1)]
            public bool bSequenced;

            public uint unLiveTool;

            public uint unFrameRate;
        }

        /// <summary>
        /// Per-camera settings read by GetCameraSettings and GetCameraSettingsBase and written by
        /// SetCameraSettings, which checks szCamName (under 11 characters) and szIPType (under 129)
        /// before sending.
        /// </summary>
        public struct VELNERIO_CAMERA_SET
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CAMERA_NAME_SIZE)]
            public string szCamName;

            public int nAssignment;

            public int nResolution;

            public int nQuality;

            public int nSensitivity;

            public int nMaxRate;

            [MarshalAs(UnmanagedType.I1)]
            public bool bEnableBandwidthLimit;

            public int nBandwidthLimit;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_LEN)]
            public string szIPType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_LEN)]
            public string szServerType;
        }

        /// <summary>
        /// Both arrays are inline ByValArray blocks of MAX_CHANNEL elements, so a caller building
        /// this struct allocates them with 16 entries each; ucCameraEnabled uses one byte per
        /// camera rather than a bool.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_DATALIFETIME
        {
            public byte ucDatalifetimeMode;

            // Interpretation depends on DataLifetimeMode
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public int[] nDatalifetimeDays;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public byte[] ucCameraEnabled;

            public int nAllCameraDataLife;

            public int nHour;

            public int nMinute;
        }

        /// <summary>
        /// The three layout arrays are inline blocks of 4, 9 and 16 bytes, one byte per tile; two
        /// of the four booleans come before the ushort fields and two after, each one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_DISPLAYINFO
        {
            public int nDwellTime;

            [MarshalAs(UnmanagedType.I1)]
            public bool bLockLivePlay;

            [MarshalAs(UnmanagedType.I1)]
            public bool bOverlay;

            public ushort usPlaybackCtrlMode;

            public ushort usOverlayPos;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VIEW2X2_NUM)]
            public byte[] View2X2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VIEW3X3_NUM)]
            public byte[] View3X3;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VIEW4X4_NUM)]
            public byte[] View4X4;

            [MarshalAs(UnmanagedType.I1)]
            public bool bPlayMonitor;

            public ushort usCallMonitorMode;

            public ushort usTouchTrackMode;

            [MarshalAs(UnmanagedType.I1)]
            public bool bCallMonitorPreset;

            public short sCallCameraID;

            public uint unVACD3OutputMode;
        }

        /// <summary>
        /// A calendar date as three ints; AddHolidayDateTime sends one and GetHolidayList delivers
        /// them through its callback.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_HOLIDAYLSTDATE
        {
            public int nYear;
            public int nMonth;
            public int nDay;
        }

        /// <summary>
        /// Day and night start times as separate hour and minute ints; nRecordRes travels as a
        /// four-byte enum and usQuality as a two-byte ushort.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_REGULAR_SCHEDULEINFO
        {
            public int nDayStartHour;
            public int nDayStartMin;
            public int nNightStartHour;
            public int nNightStartMin;
            public eRecResolution nRecordRes;
            public ushort usQuality;
            public int nSensitivity;
        }

        /// <summary>
        /// Weekend and holiday windows each carry a start and end flag and hour/minute pairs; the
        /// flags are one-byte booleans interleaved with the ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_CUSTOM_SCHEDULEINFO
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool bIncludeWeekend;

            [MarshalAs(UnmanagedType.I1)]
            public bool bIncludeHoliday;

            public int nFirstDay;

            public int nLastDay;

            [MarshalAs(UnmanagedType.I1)]
            public bool bWeekendStart;

            [MarshalAs(UnmanagedType.I1)]
            public bool bWeekendEnd;

            public int nWeekendStartHour;

            public int nWeekendStartMin;

            public int nWeekendEndHour;

            public int nWeekendEndMin;

            [MarshalAs(UnmanagedType.I1)]
            public bool bHolidayStart;

            [MarshalAs(UnmanagedType.I1)]
            public bool bHolidayEnd;

            public int nHolidayStartHour;

            public int nHolidayStartMin;

            public int nHolidayEndHour;

            public int nHolidayEndMin;
        }

        /// <summary>
        /// One schedule segment; GetScheduleList and SetScheduleList exchange arrays of
        /// TIME_INTER_NUM (49) of these. Start and end positions are floats, nRecordRes is a
        /// four-byte enum and bRecord320x240 a single byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_CUSTOM_SCHEDULELIST
        {
            public ushort usType;

            public float fStartPos;

            public float fEndPos;

            public ushort usQuality;

            public int nSensitivity;

            [MarshalAs(UnmanagedType.I1)]
            public bool bRecord320x240;

            public eRecResolution nRecordRes;

            public int nPreAlarmTime;
        }

        /// <summary>
        /// Four inline arrays of MAX_CHANNEL entries (three float, one byte) followed by lCamIndex;
        /// callers allocate all four with 16 elements before marshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_RATE_INFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public float[] MinRate;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public float[] NormalRate;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public float[] AlarmRate;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public byte[] bPinned;

            public int lCamIndex;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_AUTORATE_INFO
        {
            public int nNormalRate;

            public int nAlarmRate;

            public int nSingleCamRate;
        }

        /// <summary>
        /// AlarmInName embeds 16 VELNERIO_CAMNAME structs inline, each an 11-char ANSI buffer.
        /// SetAlarmSettings iterates AlarmInName before anything else, so it has to be allocated
        /// before that call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct VELNERIO_ALARM_SET
        {
            public int nRecDuration;

            public int nRecSensitivity;

            public eRecResolution usRecResolution;

            public ushort usRecQuality;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public VELNERIO_CAMNAME[] AlarmInName;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public ushort[] usAlarmInPolarity;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNEL)]
            public uint[] unAlarmInRecDuration;

            [MarshalAs(UnmanagedType.I1)]
            public bool bLatchMessage;

            [MarshalAs(UnmanagedType.I1)]
            public bool bUnitAlarmOut;

            [MarshalAs(UnmanagedType.I1)]
            public bool bDisplayMessage;

            [MarshalAs(UnmanagedType.I1)]
            public bool bVideoLoss;

            [MarshalAs(UnmanagedType.I1)]
            public bool bMessageAlarm;
        }

        /// <summary>
        /// Wraps one 11-char name buffer so names can be marshaled as arrays of fixed-size
        /// elements; used by GetCamNames, SetCamNames and VELNERIO_ALARM_SET.
        /// </summary>
        public struct VELNERIO_CAMNAME
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CAMERA_NAME_SIZE)]
            public string szChar;
        }

        /// <summary>
        /// Two 257-char ANSI buffers returned by GetCameraControlHandlerInfo.
        /// </summary>
        public struct VELNERIO_HANDLERINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = STR_LEN)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = STR_LEN)]
            public string szProgramID;
        }

        /// <summary>
        /// Short camera address, 257-char port buffer and short monitor number;
        /// SetCameraControlStandardConfigurationInfo accepts szCommPort of up to 256 characters,
        /// empty included.
        /// </summary>
        public struct VELNERIO_STANDARDCONFINFO
        {
            public short sCameraAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = STR_LEN)]
            public string szCommPort;
            public short sMonitorNum;
        }

        /// <summary>
        /// Shares many field names with VELNERIO_UNITSTATUS but not its layout: here the camera
        /// maximum is a byte and the aggregate rate and rate mode fields are absent, so the two
        /// structs cannot be used in place of each other.
        /// </summary>
        public struct VELNERIO_REMOTEUNIT_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_LEN)]
            public string szName;

            [MarshalAs(UnmanagedType.I1)]
            public bool bIsIPSource;

            public byte ucMaxCameraNum;

            public int lLicenseInfo;		// License Status

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_VERSION_SIZE)]
            public string szLicenseVersion;	// Software Version

            public int lMainPort;

            public int lLivePort;

            public int lEventPort;

            public short sNumAudio;			// Number of audio channels

            public short sNumTextStreams;	// Number of Extra Data By Channel

            public short sSecurityMode;

            public uint unCamsTermination;	// Cameras terminations (E.g. 0, 75 ohm)

            public uint unCamControlFlag;	// Camera Control Configuration validated

            public int lLiveVideoPermission;  //Live Video permission

            public int lMaxLiveClients;		//max live clients

            public uint unBaseImageSize;		// Base image size for the 1X1 frame type
        }

        /// <summary>
        /// Same field sequence as VELNERIO_CAMSTATUS minus the leading camera name, so its offsets
        /// differ from that struct throughout.
        /// </summary>
        public struct VELNERIO_REMOTECAM_STATUS
        {
            [MarshalAs(UnmanagedType.I1)]
            public bool bConnected;

            [MarshalAs(UnmanagedType.I1)]
            public bool bRecordAlways;

            public uint unQuality;

            public uint eQuality;

            public uint unCustomQuality;

            public uint eCustomQuality;

            public uint unSensitivity;

            public uint unCustomSensitivity;

            public uint eState;

            public uint unPreAlarmTime;

            [MarshalAs(UnmanagedType.I1)]
            public bool bIsAlarmed;

            [MarshalAs(UnmanagedType.I1)]
            public bool bStopped;

            [MarshalAs(UnmanagedType.I1)]
            public bool bSequenced;

            public uint unLiveTool;		// Used Live tool, Used in the new SDK

            public uint unFrameRate;	// FrameRate
        }

        /// <summary>
        /// A single 65-char ANSI buffer, holding up to 64 characters.
        /// </summary>
        public struct VELNERIO_STRING
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MID_LEN)]
            public string szChar;
        }

        #endregion

        #region static field

        /// <summary>
        /// Each Register* method stores its delegate here before passing it to native code. Native
        /// code keeps only a function pointer, so without a managed reference the delegate could be
        /// garbage collected and a later callback would run through a released thunk. A new
        /// registration replaces the stored delegate, so this class keeps only the latest one per
        /// event alive.
        /// </summary>
        private static OnConnectedCallback UserConnected;
        private static OnDisconnectedCallback UserDisconnected;
        private static OnConnectErrorCallback UserConnectError;
        private static AlarmBeginCallback UserAlarmBegin;
        private static AlarmEndCallback UserAlarmEnd;
        private static AlarmPosInfoCallback UserAlarmPosInfo;
        private static AlarmXMLCallback UserAlarmXML;
        private static UnexpectedXMLCallback UserUnexpectedXML;
        private static SystemXMLCallback UserSystemXML;
        private static SystemEventCallback UserSystemEvent;
        /// <summary>
        /// Keyed by szIP + ":" + usPort, so unit "camhost" on port 80 yields "camhost:80"; each
        /// value holds the six delegates given to RegisterUserPtrAll for that unit. Registering the
        /// same address and port again overwrites the entry. Dictionary is not thread-safe, so
        /// concurrent registrations need outside locking.
        /// </summary>
        private static readonly Dictionary<string, Delegate[]> UserPtrAllCallbacks = new Dictionary<string, Delegate[]>();
        /// <summary>
        /// Delegates from the most recent StartVideoSearching call; the next call replaces the
        /// array.
        /// </summary>
        private static Delegate[] UserSearchCallbacks;
        /// <summary>
        /// Same role for StartVideoSearchingEx, with the progress delegate as a fourth element.
        /// </summary>
        private static Delegate[] UserSearchExCallbacks;

        /// <summary>
        /// Number of live SDKInitializeManager instances, changed only while holding
        /// _callsToSdkInitLock; reaching 1 triggers native initialization and returning to 0
        /// triggers uninitialization.
        /// </summary>
        internal static int _callsToSdkInit = 0;
        /// <summary>
        /// Milliseconds. The first default-constructed manager may replace it with the registry
        /// value, and the new value persists for later managers in the process.
        /// </summary>
        private static int _defaultTimeout = 1000;

        /// <summary>
        /// Serializes the counter changes with the native initialize and uninitialize calls, so two
        /// threads cannot both see a count of 1 and initialize twice.
        /// </summary>
        internal static object _callsToSdkInitLock = new object();

        #endregion static field

        /// <summary>
        /// Private so the class cannot be instantiated; every API member is static.
        /// </summary>
        private CybeRixCSharpWrapper()
        {
        }

        #region SDKInitializeManager

        /// <summary>
        /// Each instance adds one to the shared count when constructed and removes one when
        /// disposed. The first instance among those alive initializes the SDK, and disposing the
        /// last uninitializes it. A manager created after the count has dropped back to zero
        /// initializes again, so holding one for the application's lifetime avoids repeated
        /// start-up and shutdown.
        /// </summary>
        public class SDKInitializeManager : IDisposable
        {
            /// <summary>
            /// Makes repeat Dispose calls no-ops, so one instance cannot decrement the shared count
            /// twice.
            /// </summary>
            private bool disposed;

            /// <summary>
            /// For the first instance it reads the timeout from the registry and initializes the
            /// SDK with a log file next to the executable. Later instances only increment the count
            /// and leave timeout and trace settings as they are.
            /// </summary>
            public SDKInitializeManager()
            {
                lock (CybeRixCSharpWrapper._callsToSdkInitLock)
                {
                    CybeRixCSharpWrapper._callsToSdkInit++;
                    if (1 == CybeRixCSharpWrapper._callsToSdkInit)
                    {
                        try
                        {
                            // The registry value is in seconds, with _defaultTimeout / 1000 (1) as
                            // the fallback when the value is absent. A positive value replaces the
                            // default: 5 gives 5000 ms, while zero or negative keeps 1000. A
                            // missing key leaves key null and the dereference throws, as does a
                            // value that is not an int; the empty catch swallows both, so
                            // initialization goes ahead with the current timeout.
                            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\\\CalraNia\\\\DorraRa", false))
                            {
                                int timeout = (int)key.GetValue("ADSDKTimeout", CybeRixCSharpWrapper._defaultTimeout / 1000);
                                CybeRixCSharpWrapper._defaultTimeout = timeout > 0 ? timeout * 1000 : CybeRixCSharpWrapper._defaultTimeout;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // The trace file path is the entry assembly's location plus
                        // ".CybeRix.log", e.g. app.exe becomes app.exe.CybeRix.log, and the trace
                        // level is 0.
                        CybeRixCSharpWrapper.SDKInitialize(CybeRixCSharpWrapper._defaultTimeout,
                                                            Assembly.GetEntryAssembly().Location + ".CybeRix.log", 0);
                    }
                }
            }

            /// <summary>
            /// Lets the caller choose timeout, trace file and level. The first instance passes all
            /// three to SDKInitialize; once the SDK is running, the trace arguments are ignored and
            /// only the timeout is applied.
            /// </summary>
            public SDKInitializeManager(int nTimeOut, string szTraceFileName, int nTraceLevel)
            {
                lock (CybeRixCSharpWrapper._callsToSdkInitLock)
                {
                    CybeRixCSharpWrapper._callsToSdkInit++;
                    if (1 == CybeRixCSharpWrapper._callsToSdkInit)
                    {
                        CybeRixCSharpWrapper.SDKInitialize(nTimeOut, szTraceFileName, nTraceLevel);
                    }
                    else
                    {
                        // Both timeout types, 0 and 1, get the same value, so a later manager
                        // changes the timeout set by the first one for every user of the SDK in
                        // the process.
                        CybeRixCSharpWrapper.SetTimeout(nTimeOut, 0);
                        CybeRixCSharpWrapper.SetTimeout(nTimeOut, 1);
                    }
                }
            }

            /// <summary>
            /// Runs the disposing path once, then SuppressFinalize, following the standard dispose
            /// pattern.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only the disposing path does work: a call with false changes nothing, and the
            /// disposed flag stops a second decrement for this instance.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing && !this.disposed)
                {
                    lock (CybeRixCSharpWrapper._callsToSdkInitLock)
                    {
                        this.disposed = true;
                        CybeRixCSharpWrapper._callsToSdkInit--;
                        // At zero the SDK is shut down; a negative count throws
                        // InvalidOperationException whose message carries the count, e.g.
                        // "instance count == -1".
                        if (CybeRixCSharpWrapper._callsToSdkInit == 0)
                        {
                            CybeRixCSharpWrapper.SDKUnInitialize();
                        }
                        else if (0 > CybeRixCSharpWrapper._callsToSdkInit)
                        {
                            throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture,
                                "SDKInitializeManager.Dispose() called making instance count == {0}",
                                CybeRixCSharpWrapper._callsToSdkInit));
                        }
                    }
                }
            }
        }

        #endregion SDKInitializeManager

        #region private function

        /// <summary>
        /// Checks only string lengths, not content or reachability: szIP must hold 1 to 64
        /// characters, szPassword and szUserName 0 to 64, szDomain 0 to 128. The struct is taken by
        /// value, so the check works on a copy. The &amp;&amp; chain stops at the first failing
        /// field.
        /// </summary>
        private static bool CheckUnitInfo(VELNERIO_UNIT_INFO pUnitInfo)
        {
            return CheckLength(pUnitInfo.szIP, CybeRixCSharpWrapper.MID_LEN, false) &&
                        CheckLength(pUnitInfo.szPassword, CybeRixCSharpWrapper.MID_LEN, true) &&
                        CheckLength(pUnitInfo.szDomain, CybeRixCSharpWrapper.MAX_LEN, true) &&
                        CheckLength(pUnitInfo.szUserName, CybeRixCSharpWrapper.MID_LEN, true);
        }

        /// <summary>
        /// Returns isOptional for null or empty text, so an empty required field fails and an empty
        /// optional one passes. Otherwise the text must be strictly shorter than length, leaving
        /// the last slot of a ByValTStr buffer for the terminator: with length 11 a 10-char name
        /// passes and an 11-char one fails. Length counts UTF-16 chars, not bytes after ANSI
        /// conversion.
        /// </summary>
        private static bool CheckLength(string info, int length, bool isOptional)
        {
            if (String.IsNullOrEmpty(info))
                return isOptional;
            if (info.Length < length)
                return true;

            return false;
        }

        #endregion private function

        #region public function

        /// <summary>
        /// On a failed check psStatus is set to -1, since an out parameter must be assigned before
        /// returning; otherwise both the return code and psStatus come from the native call.
        /// </summary>
        public static int SyncTime(ref VELNERIO_UNIT_INFO pUnitInfo, VELNERIO_SYNCTIME stDateTime, out short psStatus)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                psStatus = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SyncTime(ref pUnitInfo, stDateTime, out psStatus);
        }

        /// <summary>
        /// The pattern most methods below follow: CheckUnitInfo rejects bad strings with
        /// VELNERIO_ERROR_INVALID_REQUEST_DATA (-200) and no native call; otherwise the native
        /// result, 1 on success, is returned unchanged.
        /// </summary>
        public static int BeginRecording(ref VELNERIO_UNIT_INFO pUnitInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_BeginRecording(ref pUnitInfo);
        }

        /// <summary>
        /// Calls native initialization directly without touching _callsToSdkInit;
        /// SDKInitializeManager is the path that keeps the shared count consistent with start-up
        /// and shutdown.
        /// </summary>
        public static int SDKInitialize(int nTimeOut, string szTraceFileName, int nTraceLevel)
        {
            return VELNERIO_SDKInitialize(nTimeOut, szTraceFileName, nTraceLevel);
        }

        /// <summary>
        /// Likewise calls native shutdown directly, outside the manager's count.
        /// </summary>
        public static int SDKUnInitialize()
        {
            return VELNERIO_SDKUnInitialize();
        }

        /// <summary>
        /// Prepares the unit described by pUnitInfo; UnitUnInitialize below takes the same struct
        /// and runs the same check.
        /// </summary>
        public static int UnitInitialize(ref VELNERIO_UNIT_INFO pUnitInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_UnitInitialize(ref pUnitInfo);
        }

        public static int UnitUnInitialize(ref VELNERIO_UNIT_INFO pUnitInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_UnitUnInitialize(ref pUnitInfo);
        }

        /// <summary>
        /// On a failed check pStatus is -1; after a native call it holds whatever the SDK wrote, so
        /// the return code rather than pStatus tells the two cases apart.
        /// </summary>
        public static int GetCommunicationStatus(ref VELNERIO_UNIT_INFO pUnitInfo, out int pStatus)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pStatus = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCommunicationStatus(ref pUnitInfo, out pStatus);
        }

        /// <summary>
        /// stCamstatus is allocated by the caller and passed through the extern's [In, Out]
        /// LPArray, so values the native call writes are copied back into its elements. pUnitStatus
        /// is filled through ref.
        /// </summary>
        public static int GetUnitCamStatus(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_UNITSTATUS pUnitStatus,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMSTATUS[] stCamstatus)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetUnitCamStatus(ref pUnitInfo, ref pUnitStatus, stCamstatus);
        }

        /// <summary>
        /// On a failed check both outputs are -1.
        /// </summary>
        public static int GetRecordMode(ref VELNERIO_UNIT_INFO pUnitInfo, out int pRecMode, out int pLimit)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pRecMode = -1;
                pLimit = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetRecordMode(ref pUnitInfo, out pRecMode, out pLimit);
        }

        public static int SetRecordMode(ref VELNERIO_UNIT_INFO pUnitInfo, int nRecMode, int nLimit)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetRecordMode(ref pUnitInfo, nRecMode, nLimit);
        }

        /// <summary>
        /// userProc goes straight to native code and is not stored in a static field; the marshaler
        /// keeps it alive only for the duration of this call.
        /// </summary>
        public static int GetCameraSettings(ref VELNERIO_UNIT_INFO pUnitInfo,
                                             [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMERA_SET[] stCamSetting,
                                                IPDeviceInfoCallback userProc, IntPtr cbpara)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCameraSettings(ref pUnitInfo, stCamSetting, userProc, cbpara);
        }

        /// <summary>
        /// Same as GetCameraSettings without the device info callback.
        /// </summary>
        public static int GetCameraSettingsBase(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                    [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMERA_SET[] stCamSetting)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCameraSettingsBase(ref pUnitInfo, stCamSetting);
        }

        /// <summary>
        /// Checks every element's szCamName (under 11) and szIPType (under 129) before the unit
        /// info, so one bad element rejects the whole write. foreach needs a non-null stCamSetting.
        /// The extern marks the array [In], so nothing is copied back.
        /// </summary>
        public static int SetCameraSettings(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMERA_SET[] stCamSetting)
        {
            foreach (CybeRixCSharpWrapper.VELNERIO_CAMERA_SET atom in stCamSetting)
            {
                if (
                    (false == CheckLength(atom.szCamName, CybeRixCSharpWrapper.CAMERA_NAME_SIZE, true)) ||
                    (false == CheckLength(atom.szIPType, MAX_LEN, true))
                    )
                    return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCameraSettings(ref pUnitInfo, stCamSetting);
        }

        /// <summary>
        /// On a failed check pAlarmSettings is a default struct whose arrays are null, since an out
        /// argument must be assigned.
        /// </summary>
        public static int GetAlarmSettings(ref VELNERIO_UNIT_INFO pUnitInfo, out VELNERIO_ALARM_SET pAlarmSettings)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pAlarmSettings = new VELNERIO_ALARM_SET();
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetAlarmSettings(ref pUnitInfo, out pAlarmSettings);
        }

        /// <summary>
        /// Each of the 16 alarm input names must be empty or under 11 characters; name checks run
        /// before CheckUnitInfo.
        /// </summary>
        public static int SetAlarmSettings(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_ALARM_SET pAlarmSettings)
        {
            foreach (CybeRixCSharpWrapper.VELNERIO_CAMNAME atom in pAlarmSettings.AlarmInName)
            {
                if (false == CheckLength(atom.szChar, CybeRixCSharpWrapper.CAMERA_NAME_SIZE, true))
                    return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetAlarmSettings(ref pUnitInfo, ref pAlarmSettings);
        }

        /// <summary>
        /// On a failed check pRateMode is -1.
        /// </summary>
        public static int GetRateMode(ref VELNERIO_UNIT_INFO pUnitInfo, out int pRateMode)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pRateMode = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetRateMode(ref pUnitInfo, out pRateMode);
        }

        /// <summary>
        /// fRateCaps is caller-allocated and filled through [In, Out]; pRateInfo is read and
        /// written through ref. userProc is kept alive by the marshaler only during the call.
        /// </summary>
        public static int GetCamRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_RATE_INFO pRateInfo, [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] float[] fRateCaps, PerCamValidRateCallback userProc, IntPtr cbPara)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamRateInfo(ref pUnitInfo, ref pRateInfo, fRateCaps, userProc, cbPara);
        }

        /// <summary>
        /// Same as GetCamRateInfo without the per-camera callback.
        /// </summary>
        public static int GetCamRateInfoBase(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_RATE_INFO pRateInfo, [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] float[] fRateCaps)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamRateInfoBase(ref pUnitInfo, ref pRateInfo, fRateCaps);
        }

        /// <summary>
        /// pRateInfo is marshaled in, including its four 16-element arrays, and, being ref, copied
        /// back after the call.
        /// </summary>
        public static int SetCamRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_RATE_INFO pRateInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamRateInfo(ref pUnitInfo, ref pRateInfo);
        }

        /// <summary>
        /// Three ints carried both ways through ref.
        /// </summary>
        public static int GetAutoRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_AUTORATE_INFO pAutoRateInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetAutoRateInfo(ref pUnitInfo, ref pAutoRateInfo);
        }

        public static int SetAutoRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_AUTORATE_INFO pAutoRateInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetAutoRateInfo(ref pUnitInfo, ref pAutoRateInfo);
        }

        /// <summary>
        /// The extern declares the struct [In, Out] by ref, so the current values go to native code
        /// and the filled values come back into the caller's struct.
        /// </summary>
        public static int GetDataLifetime(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_DATALIFETIME pDatalifetime)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetDataLifetime(ref pUnitInfo, ref pDatalifetime);
        }

        public static int SetDataLifetime(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_DATALIFETIME pDatalifetime)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetDataLifetime(ref pUnitInfo, ref pDatalifetime);
        }

        /// <summary>
        /// Same [In, Out] ref handling as GetDataLifetime, including the three tile arrays.
        /// </summary>
        public static int GetDisplayInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_DISPLAYINFO pDisplayInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetDisplayInfo(ref pUnitInfo, ref pDisplayInfo);
        }

        public static int SetDisplayInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_DISPLAYINFO pDisplayInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetDisplayInfo(ref pUnitInfo, ref pDisplayInfo);
        }

        /// <summary>
        /// On a failed check pFlag is -1; otherwise it holds the native int flag value.
        /// </summary>
        public static int GetCamCovertFlags(ref VELNERIO_UNIT_INFO pUnitInfo, out int pFlag)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pFlag = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamCovertFlags(ref pUnitInfo, out pFlag);
        }

        public static int SetCamCovertFlags(ref VELNERIO_UNIT_INFO pUnitInfo, int nFlag)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamCovertFlags(ref pUnitInfo, nFlag);
        }

        /// <summary>
        /// nMode is caller-allocated, one int per camera, and filled through the extern's [In, Out]
        /// LPArray.
        /// </summary>
        public static int GetCamGainModes(ref VELNERIO_UNIT_INFO pUnitInfo, [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] int[] nMode)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamGainModes(ref pUnitInfo, nMode);
        }

        /// <summary>
        /// The extern marks nMode [In], so values are only sent.
        /// </summary>
        public static int SetCamGainModes(ref VELNERIO_UNIT_INFO pUnitInfo, [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] int[] nMode)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamGainModes(ref pUnitInfo, nMode);
        }

        /// <summary>
        /// On a failed check pTermination is -1.
        /// </summary>
        public static int GetCamTermination(ref VELNERIO_UNIT_INFO pUnitInfo, out int pTermination)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pTermination = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamTermination(ref pUnitInfo, out pTermination);
        }

        public static int SetCamTermination(ref VELNERIO_UNIT_INFO pUnitInfo, int nTermination)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamTermination(ref pUnitInfo, nTermination);
        }

        /// <summary>
        /// stCamNames is caller-allocated, one VELNERIO_CAMNAME per camera, and filled through [In,
        /// Out].
        /// </summary>
        public static int GetCamNames(ref VELNERIO_UNIT_INFO pUnitInfo, [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMNAME[] stCamNames)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamNames(ref pUnitInfo, stCamNames);
        }

        /// <summary>
        /// Each name must be empty or under 11 characters, checked before the unit info; stCamNames
        /// must be non-null for the foreach.
        /// </summary>
        public static int SetCamNames(ref VELNERIO_UNIT_INFO pUnitInfo, [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMNAME[] stCamNames)
        {
            foreach (CybeRixCSharpWrapper.VELNERIO_CAMNAME atom in stCamNames)
            {
                if (false == CheckLength(atom.szChar, CybeRixCSharpWrapper.CAMERA_NAME_SIZE, true))
                    return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamNames(ref pUnitInfo, stCamNames);
        }

        /// <summary>
        /// On a failed check plNumHandlers is -1.
        /// </summary>
        public static int GetNumCameraControlHandlers(ref VELNERIO_UNIT_INFO pUnitInfo, out int plNumHandlers)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                plNumHandlers = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetNumCameraControlHandlers(ref pUnitInfo, out plNumHandlers);
        }

        /// <summary>
        /// pHandlerInfo is filled through ref with two 257-char strings.
        /// </summary>
        public static int GetCameraControlHandlerInfo(ref VELNERIO_UNIT_INFO pUnitInfo, int lHandlerID, ref VELNERIO_HANDLERINFO pHandlerInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCameraControlHandlerInfo(ref pUnitInfo, lHandlerID, ref pHandlerInfo);
        }

        /// <summary>
        /// Camera number travels as a short and handler ID as an int, matching the native
        /// parameters.
        /// </summary>
        public static int AssociateCameraControlHandler(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber, int lHandlerID)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_AssociateCameraControlHandler(ref pUnitInfo, iCameraNumber, lHandlerID);
        }

        public static int DisassociateCameraControlHandler(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_DisassociateCameraControlHandler(ref pUnitInfo, iCameraNumber);
        }

        /// <summary>
        /// On a failed check plHandlerID is -1.
        /// </summary>
        public static int GetCameraControlAssociation(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber, out int plHandlerID)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                plHandlerID = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCameraControlAssociation(ref pUnitInfo, iCameraNumber, out plHandlerID);
        }

        /// <summary>
        /// szPorts is a caller-allocated char buffer of STR_LEN; the extern uses CharSet.Ansi, so
        /// each char crosses as one byte and the native text is widened back into the array.
        /// </summary>
        public static int GetCameraControlAvailablePorts(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                             [MarshalAs(UnmanagedType.LPArray, SizeConst = STR_LEN)] char[] szPorts)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCameraControlAvailablePorts(ref pUnitInfo, szPorts);
        }

        /// <summary>
        /// On a failed check pInfo is a default struct with null szCommPort.
        /// </summary>
        public static int GetCameraControlStandardConfigurationInfo(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber,
                                                                        out VELNERIO_STANDARDCONFINFO pInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pInfo = new VELNERIO_STANDARDCONFINFO();
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCameraControlStandardConfigurationInfo(ref pUnitInfo, iCameraNumber, out pInfo);
        }

        /// <summary>
        /// Checks the unit info and szCommPort (empty or under 257) in one condition; either
        /// failure returns the same code.
        /// </summary>
        public static int SetCameraControlStandardConfigurationInfo(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber,
                                                                        ref VELNERIO_STANDARDCONFINFO pInfo)
        {
            if (
                (false == CheckUnitInfo(pUnitInfo)) ||
                (false == CheckLength(pInfo.szCommPort, STR_LEN, true))
                )
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCameraControlStandardConfigurationInfo(ref pUnitInfo, iCameraNumber, ref pInfo);
        }

        /// <summary>
        /// Takes only the unit info; whatever it saves on the unit is whatever the earlier camera
        /// control calls set there.
        /// </summary>
        public static int SaveCameraControlConfiguration(ref VELNERIO_UNIT_INFO pUnitInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SaveCameraControlConfiguration(ref pUnitInfo);
        }

        /// <summary>
        /// stCamHandler is caller-allocated, one element per camera, and filled through [In, Out].
        /// </summary>
        public static int GetCamHandlerConfig(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                    [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMHANDLERCONF[] stCamHandler)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamHandlerConfig(ref pUnitInfo, stCamHandler);
        }

        /// <summary>
        /// Each element's program ID and serial port must be under 257 characters and user ID and
        /// pass code under 65, empty allowed; one bad element rejects the whole write before the
        /// unit info is checked.
        /// </summary>
        public static int SetCamHandlerConfig(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMHANDLERCONF[] stCamHandler)
        {
            foreach (CybeRixCSharpWrapper.VELNERIO_CAMHANDLERCONF atom in stCamHandler)
            {
                if (
                    (false == CheckLength(atom.szProgramID, CybeRixCSharpWrapper.STR_LEN, true)) ||
                    (false == CheckLength(atom.szSerialPort, CybeRixCSharpWrapper.STR_LEN, true)) ||
                    (false == CheckLength(atom.szUserID, CybeRixCSharpWrapper.MID_LEN, true)) ||
                    (false == CheckLength(atom.szPassCode, CybeRixCSharpWrapper.MID_LEN, true))
                    )
                    return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamHandlerConfig(ref pUnitInfo, stCamHandler);
        }

        /// <summary>
        /// Reads into the same element type as GetCamHandlerConfig, through a separate native entry
        /// point.
        /// </summary>
        public static int GetCamHandlers(ref VELNERIO_UNIT_INFO pUnitInfo,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMHANDLERCONF[] stCamHandler)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCamHandlers(ref pUnitInfo, stCamHandler);
        }

        /// <summary>
        /// Applies the same four length checks as SetCamHandlerConfig, then calls a separate native
        /// entry point.
        /// </summary>
        public static int SetCamHandlers(ref VELNERIO_UNIT_INFO pUnitInfo,
                                        [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMHANDLERCONF[] stCamHandler)
        {
            foreach (CybeRixCSharpWrapper.VELNERIO_CAMHANDLERCONF atom in stCamHandler)
            {
                if (
                    (false == CheckLength(atom.szProgramID, CybeRixCSharpWrapper.STR_LEN, true)) ||
                    (false == CheckLength(atom.szSerialPort, CybeRixCSharpWrapper.STR_LEN, true)) ||
                    (false == CheckLength(atom.szUserID, CybeRixCSharpWrapper.MID_LEN, true)) ||
                    (false == CheckLength(atom.szPassCode, CybeRixCSharpWrapper.MID_LEN, true))
                    )
                    return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCamHandlers(ref pUnitInfo, stCamHandler);
        }

        /// <summary>
        /// bEnableSecurity is an int, not a bool, so callers pass a number.
        /// </summary>
        public static int EnableSecurity(ref VELNERIO_UNIT_INFO pUnitInfo, int bEnableSecurity, int lAdminPin)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_EnableSecurity(ref pUnitInfo, bEnableSecurity, lAdminPin);
        }

        public static int GetSecurityMode(ref VELNERIO_UNIT_INFO pUnitInfo, out int pSecMode)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pSecMode = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetSecurityMode(ref pUnitInfo, out pSecMode);
        }

        /// <summary>
        /// On a failed check pPrivilege is 0, since a uint cannot hold -1.
        /// </summary>
        public static int GetUserPrivilege(ref VELNERIO_UNIT_INFO pUnitInfo, int lPin, out uint pPrivilege)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pPrivilege = 0;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetUserPrivilege(ref pUnitInfo, lPin, out pPrivilege);
        }

        /// <summary>
        /// userProc is kept alive by the marshaler only during this call.
        /// </summary>
        public static int GetAllUsersEntry(ref VELNERIO_UNIT_INFO pUnitInfo, UserListCallback userProc, IntPtr cbPara)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetAllUsersEntry(ref pUnitInfo, userProc, cbPara);
        }

        /// <summary>
        /// The unit info and the entry's szUserName (empty or under 65) are checked in one
        /// condition.
        /// </summary>
        public static int AddUser(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_USERENTRY pUserEntry)
        {
            if ((false == CheckUnitInfo(pUnitInfo)) ||
                (false == CheckLength(pUserEntry.szUserName, MID_LEN, true))
                )
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_AddUser(ref pUnitInfo, ref pUserEntry);
        }

        /// <summary>
        /// Only the entry's szUserName is length-checked; the szUserName parameter goes to the
        /// extern as an ANSI string.
        /// </summary>
        public static int EditUser(ref VELNERIO_UNIT_INFO pUnitInfo, string szUserName, ref VELNERIO_USERENTRY pUserEntry)
        {
            if ((false == CheckUnitInfo(pUnitInfo)) ||
                (false == CheckLength(pUserEntry.szUserName, MID_LEN, true))
                )
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_EditUser(ref pUnitInfo, szUserName, ref pUserEntry);
        }

        /// <summary>
        /// szUserName is sent as an ANSI string; only the unit info is checked.
        /// </summary>
        public static int DeleteUser(ref VELNERIO_UNIT_INFO pUnitInfo, string szUserName)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_DeleteUser(ref pUnitInfo, szUserName);
        }

        /// <summary>
        /// On a failed check pRegScheInfo is a default struct with all fields zero.
        /// </summary>
        public static int GetRegularScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, out VELNERIO_REGULAR_SCHEDULEINFO pRegScheInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pRegScheInfo = new VELNERIO_REGULAR_SCHEDULEINFO();
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetRegularScheduleInfo(ref pUnitInfo, out pRegScheInfo);
        }

        public static int SetRegularScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_REGULAR_SCHEDULEINFO pRegScheInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetRegularScheduleInfo(ref pUnitInfo, ref pRegScheInfo);
        }

        /// <summary>
        /// On a failed check pCustomScheInfo is a default struct.
        /// </summary>
        public static int GetCustomScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, out VELNERIO_CUSTOM_SCHEDULEINFO pCustomScheInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pCustomScheInfo = new VELNERIO_CUSTOM_SCHEDULEINFO();
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetCustomScheduleInfo(ref pUnitInfo, out pCustomScheInfo);
        }

        public static int SetCustomScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_CUSTOM_SCHEDULEINFO pCustomScheInfo)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetCustomScheduleInfo(ref pUnitInfo, ref pCustomScheInfo);
        }

        /// <summary>
        /// userProc receives each holiday date with an index and is kept alive by the marshaler
        /// only during the call.
        /// </summary>
        public static int GetHolidayList(ref VELNERIO_UNIT_INFO pUnitInfo, HolidayListCallback userProc, IntPtr cbPara)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetHolidayList(ref pUnitInfo, userProc, cbPara);
        }

        /// <summary>
        /// On a failed check pIndex is -1; pHolidayDate goes by ref.
        /// </summary>
        public static int AddHolidayDateTime(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_HOLIDAYLSTDATE pHolidayDate, out int pIndex)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pIndex = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_AddHolidayDateTime(ref pUnitInfo, ref pHolidayDate, out pIndex);
        }

        /// <summary>
        /// Takes an int index naming which holiday to remove.
        /// </summary>
        public static int RemoveHolidayDateTime(ref VELNERIO_UNIT_INFO pUnitInfo, int nIndex)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_RemoveHolidayDateTime(ref pUnitInfo, nIndex);
        }

        /// <summary>
        /// ScheLstInfo is caller-allocated with TIME_INTER_NUM (49) entries and filled through [In,
        /// Out]; pSegments reports a count and is -1 on a failed check.
        /// </summary>
        public static int GetScheduleList(ref VELNERIO_UNIT_INFO pUnitInfo, int nCam,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = TIME_INTER_NUM)] VELNERIO_CUSTOM_SCHEDULELIST[] ScheLstInfo,
                                            int nDateType, out int pSegments)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                pSegments = -1;
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetScheduleList(ref pUnitInfo, nCam, ScheLstInfo, nDateType, out pSegments);
        }

        /// <summary>
        /// pSegments is an input here despite the out-style name; the array goes [In] only.
        /// </summary>
        public static int SetScheduleList(ref VELNERIO_UNIT_INFO pUnitInfo, int nCam,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = TIME_INTER_NUM)] VELNERIO_CUSTOM_SCHEDULELIST[] ScheLstInfo,
                                            int nDateType, int pSegments)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_SetScheduleList(ref pUnitInfo, nCam, ScheLstInfo, nDateType, pSegments);
        }

        /// <summary>
        /// No validation; used by SDKInitializeManager with types 0 and 1 and the same millisecond
        /// value.
        /// </summary>
        public static int SetTimeout(int nMilliSecond, int nType)
        {
            return VELNERIO_SetTimeout(nMilliSecond, nType);
        }

        /// <summary>
        /// pRemoteUnit is filled through ref using VELNERIO_REMOTEUNIT_INFO's own layout.
        /// </summary>
        public static int GetRemoteUnitInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_REMOTEUNIT_INFO pRemoteUnit)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetRemoteUnitInfo(ref pUnitInfo, ref pRemoteUnit);
        }

        /// <summary>
        /// pCamStatus is caller-allocated and filled through [In, Out].
        /// </summary>
        public static int GetRemoteCamStatus(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_REMOTECAM_STATUS[] pCamStatus)
        {
            if (false == CheckUnitInfo(pUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetRemoteCamStatus(ref pUnitInfo, pCamStatus);
        }

        /// <summary>
        /// Each Register* method stores the delegate in its static field first, then passes it to
        /// native code, so the stored reference keeps the function pointer valid after this call
        /// returns. Passing null stores null and forwards null.
        /// </summary>
        public static int RegisterOnConnectedCallback(OnConnectedCallback userConnected)
        {
            UserConnected = userConnected;
            return VELNERIO_RegisterOnConnectedCallback(UserConnected);
        }

        public static int RegisterOnDisconnectedCallback(OnDisconnectedCallback userDisconnected)
        {
            UserDisconnected = userDisconnected;
            return VELNERIO_RegisterOnDisconnectedCallback(UserDisconnected);
        }

        public static int RegisterOnConnectErrorCallback(OnConnectErrorCallback userConnectError)
        {
            UserConnectError = userConnectError;
            return VELNERIO_RegisterOnConnectErrorCallback(UserConnectError);
        }

        public static int RegisterAlarmBeginCallback(AlarmBeginCallback userAlarmBegin)
        {
            UserAlarmBegin = userAlarmBegin;
            return VELNERIO_RegisterAlarmBeginCallback(UserAlarmBegin);
        }

        public static int RegisterAlarmEndCallback(AlarmEndCallback userAlarmEnd)
        {
            UserAlarmEnd = userAlarmEnd;
            return VELNERIO_RegisterAlarmEndCallback(UserAlarmEnd);
        }

        public static int RegisterAlarmPosInfoCallback(AlarmPosInfoCallback userAlarmPosInfo)
        {
            UserAlarmPosInfo = userAlarmPosInfo;
            return VELNERIO_RegisterAlarmPosInfoCallback(UserAlarmPosInfo);
        }

        public static int RegisterAlarmXMLCallback(AlarmXMLCallback userAlarmXML)
        {
            UserAlarmXML = userAlarmXML;
            return VELNERIO_RegisterAlarmXMLCallback(UserAlarmXML);
        }

        public static int RegisterUnexpectedXMLCallback(UnexpectedXMLCallback userUnexpectedXML)
        {
            UserUnexpectedXML = userUnexpectedXML;
            return VELNERIO_RegisterUnexpectedXMLCallback(UserUnexpectedXML);
        }

        public static int RegisterSystemXMLCallback(SystemXMLCallback userSystemXML)
        {
            UserSystemXML = userSystemXML;
            return VELNERIO_RegisterSystemXMLCallback(UserSystemXML);
        }

        public static int RegisterSystemEventCallback(SystemEventCallback userSystemEvent)
        {
            UserSystemEvent = userSystemEvent;
            return VELNERIO_RegisterSystemEventCallback(UserSystemEvent);
        }

        /// <summary>
        /// No validation of pUnitInfo; cbpara is forwarded as a raw pointer.
        /// </summary>
        public static int RegisterUserPtr(ref VELNERIO_UNIT_INFO pUnitInfo, IntPtr cbpara)
        {
            return VELNERIO_RegisterUserPtr(ref pUnitInfo, cbpara);
        }

        /// <summary>
        /// Does not run CheckUnitInfo. The six delegates are stored before the native call, so they
        /// stay referenced even if registration fails.
        /// </summary>
        public static int RegisterUserPtrAll(ref VELNERIO_UNIT_INFO pUnitInfo,
                                              OnConnectedCallback userConnected,
                                            OnDisconnectedCallback userDisconnected,
                                            OnConnectErrorCallback userConnectError,
                                               SystemEventCallback userSystemEvent,
                                                AlarmBeginCallback userAlarmBegin,
                                                  AlarmEndCallback userAlarmEnd,
                                                  IntPtr cbpara)
        {
            // The key pairs address and port, so the same address on two ports keeps two separate
            // entries; a repeat registration for one pair drops the old delegates.
            UserPtrAllCallbacks[pUnitInfo.szIP + ":" + pUnitInfo.usPort] = new Delegate[] { userConnected, userDisconnected, userConnectError, userSystemEvent, userAlarmBegin, userAlarmEnd };
            return VELNERIO_RegisterUserPtrAll(ref pUnitInfo, userConnected, userDisconnected,
                                           userConnectError, userSystemEvent, userAlarmBegin,
                                           userAlarmEnd, cbpara);
        }

        /// <summary>
        /// A null szIP returns 0 (VELNERIO_ERROR_OPERATION) without a native call; an empty string
        /// is forwarded. The port is a short, so ports above 32767 go in as their wrapped value:
        /// 40000 is passed as (short)40000 = -25536.
        /// </summary>
        public static int StartAlarmNotification(string szIP, short sPort)
        {
            if (null == szIP)
                return 0;
            return VELNERIO_StartAlarmNotification(szIP, sPort);
        }

        /// <summary>
        /// Same null handling as StartAlarmNotification; takes no port.
        /// </summary>
        public static int EndAlarmNotification(string szIP)
        {
            if (null == szIP)
                return 0;
            return VELNERIO_EndAlarmNotification(szIP);
        }

        /// <summary>
        /// Same null handling, with the port passed as a short.
        /// </summary>
        public static int EndAlarmNotificationWithPort(string szIP, short sPort)
        {
            if (null == szIP)
                return 0;
            return VELNERIO_EndAlarmNotificationEx(szIP, sPort);
        }

        /// <summary>
        /// A null szIP returns 0 and leaves pStatus unchanged; otherwise the native call reads and
        /// writes pStatus.
        /// </summary>
        public static int GetAlarmNotifyStatus(string szIP, [In, Out] ref int pStatus)
        {
            if (null != szIP)
                return VELNERIO_GetAlarmNotifyStatus(szIP, ref pStatus);
            return 0;
        }

        /// <summary>
        /// Same null handling as GetAlarmNotifyStatus, with a short port.
        /// </summary>
        public static int GetAlarmNotifyStatusWithPort(string szIP, short sPort, [In, Out] ref int pStatus)
        {
            if (null != szIP)
                return VELNERIO_GetAlarmNotifyStatusEx(szIP, sPort, ref pStatus);
            return 0;
        }

        /// <summary>
        /// Forwards dwMaxAgeSeconds, in seconds, without validation.
        /// </summary>
        public static int SetRefreshUnitInterval(uint dwMaxAgeSeconds)
        {
            return VELNERIO_SetRefreshUnitInterval(dwMaxAgeSeconds);
        }

        /// <summary>
        /// After the unit check the three callbacks are stored in UserSearchCallbacks, replacing
        /// those of any earlier search, and start and end times go to native code as ANSI strings.
        /// gridRegion goes as a pointer to its first byte with no separate length.
        /// </summary>
        public static int StartVideoSearching(ref VELNERIO_UNIT_INFO pBaseUnitInfo, string szStartTime,
                                                string szEndTime, short sDurationTime, int lCameraId,
                                                short sGridWidth, short sGridHeight, byte[] gridRegion,
                                                short sMotionSensitivity, ClipFoundCallback userClipFound,
                                                ErrorCallback userError, SearchCompleteCallback userSearchComplete,
                                                IntPtr cbpara)
        {
            if (false == CheckUnitInfo(pBaseUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            // Stored before the native call so the delegates outlive it and stay reachable for
            // later callbacks.
            UserSearchCallbacks = new Delegate[] { userClipFound, userError, userSearchComplete };
            return VELNERIO_StartVideoSearching(ref pBaseUnitInfo, szStartTime, szEndTime, sDurationTime, lCameraId, sGridWidth, sGridHeight,
                                                gridRegion, sMotionSensitivity, userClipFound, userError, userSearchComplete, cbpara);
        }

        /// <summary>
        /// Adds userSearchProgress and stores all four delegates in UserSearchExCallbacks,
        /// independent of UserSearchCallbacks.
        /// </summary>
        public static int StartVideoSearchingEx(ref VELNERIO_UNIT_INFO pBaseUnitInfo, string szStartTime,
                                                string szEndTime, short sDurationTime, int lCameraId,
                                                short sGridWidth, short sGridHeight, byte[] gridRegion,
                                                short sMotionSensitivity, ClipFoundCallback userClipFound,
                                                ErrorCallback userError, SearchCompleteCallback userSearchComplete,
                                                SearchProgressCallback userSearchProgress,
                                                IntPtr cbpara)
        {
            if (false == CheckUnitInfo(pBaseUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            UserSearchExCallbacks = new Delegate[] { userClipFound, userError, userSearchComplete, userSearchProgress };
            return VELNERIO_StartVideoSearchingEx(ref pBaseUnitInfo, szStartTime, szEndTime, sDurationTime, lCameraId, sGridWidth, sGridHeight,
                                              gridRegion, sMotionSensitivity, userClipFound,
                                              userError, userSearchComplete, userSearchProgress, cbpara);
        }

        /// <summary>
        /// searchID is forwarded as the native lSessionID.
        /// </summary>
        public static int CancelSearch(int searchID)
        {
            return VELNERIO_CancelVideoSearching(searchID);
        }

        /// <summary>
        /// Cancels all searches, not only those started through this class's latest call.
        /// </summary>
        public static int CancelAllSearch()
        {
            return VELNERIO_CancelAllVideoSearching();
        }

        /// <summary>
        /// Camera number and duration both travel as shorts.
        /// </summary>
        public static int GenerateAlarm(ref VELNERIO_UNIT_INFO pBaseUnitInfo, short sCameraNum, short sDuration)
        {
            if (false == CheckUnitInfo(pBaseUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GenerateAlarm(ref pBaseUnitInfo, sCameraNum, sDuration);
        }

        /// <summary>
        /// sAudioAssociations is caller-allocated, one short per camera, and filled through [In,
        /// Out].
        /// </summary>
        public static int GetAudioAssociations(ref VELNERIO_UNIT_INFO pBaseUnitInfo,
                                               [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] short[] sAudioAssociations)
        {
            if (false == CheckUnitInfo(pBaseUnitInfo))
            {
                return CybeRixCSharpWrapper.VELNERIO_ERROR_INVALID_REQUEST_DATA;
            }
            return VELNERIO_GetAudioAssociations(ref pBaseUnitInfo, sAudioAssociations);
        }

        /// <summary>
        /// No validation; szIP goes as an ANSI string and the port as an int, unlike the short
        /// ports of the alarm notification calls. The seven out values are all written by the
        /// native call.
        /// </summary>
        public static int GetIntellexCurrentTime(string szIP, out int nTimeZoneIndex, out int nYear, out int nMonth, out int nDay,
                                                 out int nHour, out int nMinute, out int nSecond, int nPort)
        {
            return VELNERIO_GetIntellexCurrentTime(szIP, out nTimeZoneIndex, out nYear, out nMonth, out nDay, out nHour, out nMinute, out nSecond, nPort);
        }
        #endregion public function

        #region SDK API

        /// <summary>
        /// Each extern is bound to CybeRix.dll on its first call, not at class load, so a missing
        /// DLL surfaces as DllNotFoundException and a missing export as EntryPointNotFoundException
        /// on first use. CharSet.Auto selects Unicode on Windows for strings passed directly;
        /// strings inside structs follow each struct's own character set.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SyncTime(ref VELNERIO_UNIT_INFO pUnitInfo, VELNERIO_SYNCTIME stDateTime, out short psStatus);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_BeginRecording(ref VELNERIO_UNIT_INFO pUnitInfo);

        /// <summary>
        /// Ansi so the trace file name is converted to the system code page before native code
        /// opens it.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_SDKInitialize(int nTimeOut, string szTraceFileName, int nTraceLevel);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SDKUnInitialize();

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_UnitInitialize(ref VELNERIO_UNIT_INFO pUnitInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_UnitUnInitialize(ref VELNERIO_UNIT_INFO pUnitInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCommunicationStatus(ref VELNERIO_UNIT_INFO pUnitInfo, out int pStatus);

        /// <summary>
        /// [In, Out] on the array makes the marshaler copy the native writes back into the caller's
        /// elements; the ref struct is copied both ways as well.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetUnitCamStatus(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_UNITSTATUS pUnitStatus,
                                                            [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CAMSTATUS[] stCamstatus);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetRecordMode(ref VELNERIO_UNIT_INFO pUnitInfo, out int pRecMode, out int pLimit);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetRecordMode(ref VELNERIO_UNIT_INFO pUnitInfo, int nRecMode, int nLimit);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCameraSettings(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                            [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CAMERA_SET[] stCamSetting,
                                                            IPDeviceInfoCallback userProc, IntPtr cbpara);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCameraSettingsBase(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                                [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CAMERA_SET[] stCamSetting);

        /// <summary>
        /// [In] only: elements go to native code and nothing is copied back.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCameraSettings(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                            [In] [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMERA_SET[] stCamSetting);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetAlarmSettings(ref VELNERIO_UNIT_INFO pUnitInfo, out VELNERIO_ALARM_SET pAlarmSettings);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetAlarmSettings(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_ALARM_SET pAlarmSettings);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetRateMode(ref VELNERIO_UNIT_INFO pUnitInfo, out int pRateMode);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_RATE_INFO pRateInfo,
                                                        [In, Out] [MarshalAs(UnmanagedType.LPArray)] float[] fRateCaps,
                                                            PerCamValidRateCallback userProc, IntPtr cbPara);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamRateInfoBase(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_RATE_INFO pRateInfo,
                                                        [In, Out] [MarshalAs(UnmanagedType.LPArray)] float[] fRateCaps);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_RATE_INFO pRateInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetAutoRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_AUTORATE_INFO pAutoRateInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetAutoRateInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_AUTORATE_INFO pAutoRateInfo);

        /// <summary>
        /// Explicit [In, Out] on the ref struct, so current values travel in and filled values come
        /// back.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetDataLifetime(ref VELNERIO_UNIT_INFO pUnitInfo, [In, Out]ref VELNERIO_DATALIFETIME pDatalifetime);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetDataLifetime(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_DATALIFETIME pDatalifetime);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetDisplayInfo(ref VELNERIO_UNIT_INFO pUnitInfo, [In, Out]ref VELNERIO_DISPLAYINFO pDisplayInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetDisplayInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_DISPLAYINFO pDisplayInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamCovertFlags(ref VELNERIO_UNIT_INFO pUnitInfo, out int pFlag);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamCovertFlags(ref VELNERIO_UNIT_INFO pUnitInfo, int nFlag);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamGainModes(ref VELNERIO_UNIT_INFO pUnitInfo, [In, Out] [MarshalAs(UnmanagedType.LPArray)] int[] nMode);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamGainModes(ref VELNERIO_UNIT_INFO pUnitInfo, [In] [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] int[] nMode);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamTermination(ref VELNERIO_UNIT_INFO pUnitInfo, out int pTermination);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamTermination(ref VELNERIO_UNIT_INFO pUnitInfo, int nTermination);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamNames(ref VELNERIO_UNIT_INFO pUnitInfo, [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CAMNAME[] stCamNames);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamNames(ref VELNERIO_UNIT_INFO pUnitInfo, [In] [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMNAME[] stCamNames);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetNumCameraControlHandlers(ref VELNERIO_UNIT_INFO pUnitInfo, out int plNumHandlers);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCameraControlHandlerInfo(ref VELNERIO_UNIT_INFO pUnitInfo, int lHandlerID, ref VELNERIO_HANDLERINFO pHandlerInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_AssociateCameraControlHandler(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber, int lHandlerID);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_DisassociateCameraControlHandler(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCameraControlAssociation(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber, out int plHandlerID);

        /// <summary>
        /// Ansi makes the char[] cross as one byte per character; Unicode would double the buffer's
        /// byte width.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_GetCameraControlAvailablePorts(ref VELNERIO_UNIT_INFO pUnitInfo, [In, Out] [MarshalAs(UnmanagedType.LPArray)] char[] szPorts);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCameraControlStandardConfigurationInfo(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber, out VELNERIO_STANDARDCONFINFO pInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCameraControlStandardConfigurationInfo(ref VELNERIO_UNIT_INFO pUnitInfo, short iCameraNumber, ref VELNERIO_STANDARDCONFINFO pInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SaveCameraControlConfiguration(ref VELNERIO_UNIT_INFO pUnitInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamHandlerConfig(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                            [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CAMHANDLERCONF[] stCamHandler);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamHandlerConfig(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                            [In] [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMHANDLERCONF[] stCamHandler);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCamHandlers(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                        [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CAMHANDLERCONF[] stCamHandler);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCamHandlers(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                        [In] [MarshalAs(UnmanagedType.LPArray, SizeConst = MAX_CHANNEL)] VELNERIO_CAMHANDLERCONF[] stCamHandler);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_EnableSecurity(ref VELNERIO_UNIT_INFO pUnitInfo, int bEnableSecurity, int lAdminPin);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetSecurityMode(ref VELNERIO_UNIT_INFO pUnitInfo, out int pSecMode);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetUserPrivilege(ref VELNERIO_UNIT_INFO pUnitInfo, int lPin, out uint pPrivilege);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetAllUsersEntry(ref VELNERIO_UNIT_INFO pUnitInfo, UserListCallback userProc, IntPtr cbPara);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_AddUser(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_USERENTRY pUserEntry);

        /// <summary>
        /// Ansi applies to szUserName; the ref struct keeps its own ANSI layout.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_EditUser(ref VELNERIO_UNIT_INFO pUnitInfo, string szUserName, ref VELNERIO_USERENTRY pUserEntry);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_DeleteUser(ref VELNERIO_UNIT_INFO pUnitInfo, string szUserName);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetRegularScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, out VELNERIO_REGULAR_SCHEDULEINFO pRegScheInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetRegularScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_REGULAR_SCHEDULEINFO pRegScheInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetCustomScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, out VELNERIO_CUSTOM_SCHEDULEINFO pCustomScheInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetCustomScheduleInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_CUSTOM_SCHEDULEINFO pCustomScheInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetHolidayList(ref VELNERIO_UNIT_INFO pUnitInfo, HolidayListCallback userProc, IntPtr cbPara);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_AddHolidayDateTime(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_HOLIDAYLSTDATE pHolidayDate, out int pIndex);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RemoveHolidayDateTime(ref VELNERIO_UNIT_INFO pUnitInfo, int nIndex);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetScheduleList(ref VELNERIO_UNIT_INFO pUnitInfo, int nCam, [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_CUSTOM_SCHEDULELIST[] ScheLstInfo, int nDateType, out int pSegments);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetScheduleList(ref VELNERIO_UNIT_INFO pUnitInfo, int nCam, [In] [MarshalAs(UnmanagedType.LPArray, SizeConst = TIME_INTER_NUM)] VELNERIO_CUSTOM_SCHEDULELIST[] ScheLstInfo, int nDateType, int pSegments);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_SetTimeout(int nMilliSecond, int nType);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetRemoteUnitInfo(ref VELNERIO_UNIT_INFO pUnitInfo, ref VELNERIO_REMOTEUNIT_INFO pRemoteUnit);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_GetRemoteCamStatus(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                            [In, Out] [MarshalAs(UnmanagedType.LPArray)] VELNERIO_REMOTECAM_STATUS[] CamStatus);

        /// <summary>
        /// The delegate becomes a function pointer that is valid only while the delegate is alive,
        /// which the public wrappers ensure through static fields.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterOnConnectedCallback(OnConnectedCallback userConnected);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterOnDisconnectedCallback(OnDisconnectedCallback userDisconnected);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterOnConnectErrorCallback(OnConnectErrorCallback userConnectError);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterAlarmBeginCallback(AlarmBeginCallback userAlarmBegin);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterAlarmEndCallback(AlarmEndCallback userAlarmEnd);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterAlarmPosInfoCallback(AlarmPosInfoCallback userAlarmPosInfo);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterAlarmXMLCallback(AlarmXMLCallback userAlarmXML);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterUnexpectedXMLCallback(UnexpectedXMLCallback userUnexpectedXML);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterSystemXMLCallback(SystemXMLCallback userSystemXML);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterSystemEventCallback(SystemEventCallback userSystemEvent);

        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterUserPtr(ref VELNERIO_UNIT_INFO pUnitInfo, IntPtr cbpara);

        /// <summary>
        /// Registers six callbacks and the user pointer for one unit in a single call.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Auto)]
        private static extern int VELNERIO_RegisterUserPtrAll(ref VELNERIO_UNIT_INFO pUnitInfo,
                                                          OnConnectedCallback userConnected,
                                                          OnDisconnectedCallback userDisconnected,
                                                          OnConnectErrorCallback userConnectError,
                                                          SystemEventCallback userSystemEvent,
                                                          AlarmBeginCallback userAlarmBegin,
                                                          AlarmEndCallback userAlarmEnd,
                                                          IntPtr cbpara);

        /// <summary>
        /// Alarm notification calls take the unit address as an ANSI string, with a short port
        /// where present.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_StartAlarmNotification(string szIP, short sPort);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_EndAlarmNotification(string szIP);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_EndAlarmNotificationEx(string szIP, short sPort);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_GetAlarmNotifyStatus(string szIP, [In, Out] ref int pStatus);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_GetAlarmNotifyStatusEx(string szIP, short sPort, [In, Out] ref int pStatus);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_SetRefreshUnitInterval(uint dwMaxAgeSeconds);

        /// <summary>
        /// Time strings are explicitly LPStr, single-byte and null-terminated; the three delegates
        /// become function pointers whose lifetime the public wrapper extends through
        /// UserSearchCallbacks.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_StartVideoSearching(
            ref VELNERIO_UNIT_INFO pBaseUnitInfo,
            [MarshalAs(UnmanagedType.LPStr)] string szStartTime,
            [MarshalAs(UnmanagedType.LPStr)] string szEndTime,
            short sDurationTime,
            int lCameraId,
            short sGridWidth,
            short sGridHeight,
            [MarshalAs(UnmanagedType.LPArray)]byte[] gridRegion,
            short sMotionSensitivity,
            ClipFoundCallback userClipFound,
            ErrorCallback userError,
            SearchCompleteCallback userSearchComplete,
            IntPtr cbpara);

        /// <summary>
        /// Same parameters as VELNERIO_StartVideoSearching plus the progress callback before
        /// cbpara.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_StartVideoSearchingEx(
            ref VELNERIO_UNIT_INFO pBaseUnitInfo,
            [MarshalAs(UnmanagedType.LPStr)] string szStartTime,
            [MarshalAs(UnmanagedType.LPStr)] string szEndTime,
            short sDurationTime,
            int lCameraId,
            short sGridWidth,
            short sGridHeight,
            [MarshalAs(UnmanagedType.LPArray)]byte[] gridRegion,
            short sMotionSensitivity,
            ClipFoundCallback userClipFound,
            ErrorCallback userError,
            SearchCompleteCallback userSearchComplete,
            SearchProgressCallback userSearchProgress,
            IntPtr cbpara);

        /// <summary>
        /// Takes the session ID as an int.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_CancelVideoSearching(int lSessionID);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_CancelAllVideoSearching();

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_GenerateAlarm(ref VELNERIO_UNIT_INFO pBaseUnitInfo, short sCameraNum, short sDuration);

        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_GetAudioAssociations(ref VELNERIO_UNIT_INFO pBaseUnitInfo,
                                                        [In, Out] [MarshalAs(UnmanagedType.LPArray)] short[] sAudioAssociations);

        /// <summary>
        /// All seven results come back through out ints; szIp goes as ANSI.
        /// </summary>
        [DllImport("CybeRix.dll", CharSet = CharSet.Ansi)]
        private static extern int VELNERIO_GetIntellexCurrentTime(string szIp, out int nTimeZoneIndex, out int nYear, out int nMonth, out int nDay,
                                                        out int nHour, out int nMinute, out int nSecond, int nPort);


        #endregion API
    }
}
