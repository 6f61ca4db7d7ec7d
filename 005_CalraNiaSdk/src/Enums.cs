// Enums of the recorder SDK that the interop names but its files did not declare. Only the members the
// code uses are known (RecorderState is RecorderStatus: one enum for GetRecorderStatus and the
// notification, as with the protection and storage status); the others are placeholders.
namespace CalraNia.Sdk
{
    public enum ResultCode
    {
        NoError,
        Failure,
        InvalidParameter,
        ConnectionFailed,
        AuthenticationFailed,
        InvalidCamera,
        NoSession
    }

    public enum RecorderType { RECORDERTYPE_UNKNOWN, RECORDERTYPE_NVR }

    public enum RecorderStatus { RC_STATUS_OFFLINE, RC_STATUS_ONLINE }

    public enum RecorderProtectionStatus { NVR_SERVER_NOT_PROTECTED, NVR_SERVER_PROTECTED_PEER }

    public enum RecorderSecurityStatus { RC_SECURITY_OFF, RC_SECURITY_ON }

    public enum RecorderConnectionStatus { Disconnected, Connecting, Connected }

    public enum RecorderStorageStatus
    {
        RC_STORAGE_AMPLE,
        RC_STORAGE_INSUFFICIENT,
        RC_STORAGE_FULL,
        RC_STORAGE_ERROR,
        RC_STORAGE_BROKEN,
        RC_STORAGE_CREATING,
        RC_STORAGE_RECOVERING,
        RC_STORAGE_SUSPENDED
    }

    public enum VideoStandard { VIDEOSTANDARD_NTSC, VIDEOSTANDARD_PAL }

    public enum RecordMode { RECORDMODE_CONTINUOUS, RECORDMODE_ALARM }

    public enum RecordState { RECORDSTATE_STOPPED, RECORDSTATE_RECORDING }

    public enum StorageStatus { STORAGESTATUS_OK, STORAGESTATUS_ERROR }

    public enum ScheduleMode { SCHEDULEMODE_OFF, SCHEDULEMODE_ON }

    public enum RecordSensitivity { RECORDSENSITIVITY_LOW, RECORDSENSITIVITY_MEDIUM, RECORDSENSITIVITY_HIGH }

    public enum RecordResolution { RECORDRESOLUTION_LOW, RECORDRESOLUTION_MEDIUM, RECORDRESOLUTION_HIGH }

    public enum RecordQuality { RECORDQUALITY_LOW, RECORDQUALITY_MEDIUM, RECORDQUALITY_HIGH }
}
