/*
 * Exposes pan-tilt-zoom camera control as a dual COM interface. Every method takes a camera index
 * and returns a ResultCode value. Presets, patterns and sequences are each addressed by integer
 * indexes, and their list methods hand back SAFEARRAYs of 32-bit integers through out parameters.
 * The interface is not marked PreserveSig, so a failing HRESULT from the COM object surfaces as an
 * exception, while the ResultCode is the value the object returns on success.
 */
namespace CalraNia.Sdk
{
  using System.Runtime.InteropServices;

  [ComImport, Guid("224EAB65-BEB7-4759-A8A6-BFAEE043C971"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IPtz
  {
    /// <summary>
    /// Members are declared in DispId order, which also fixes the vtable slots used by early-bound
    /// calls. New members belong after DispId 41 so the existing slots do not move.
    /// </summary>
    [DispId(1)]
    ResultCode StartSession(int cameraIndex);

    [DispId(2)]
    ResultCode StopSession(int cameraIndex);

    [DispId(3)]
    ResultCode Flip(int cameraIndex);

    [DispId(4)]
    ResultCode RunPreset(int cameraIndex, int presetIndex);

    [DispId(5)]
    ResultCode FocusFar(int cameraIndex);

    [DispId(6)]
    ResultCode FocusNear(int cameraIndex);

    [DispId(7)]
    ResultCode FocusStop(int cameraIndex);

    [DispId(8)]
    ResultCode IrisAuto(int cameraIndex);

    [DispId(9)]
    ResultCode IrisClose(int cameraIndex);

    [DispId(10)]
    ResultCode IrisOpen(int cameraIndex);

    [DispId(11)]
    ResultCode IrisStop(int cameraIndex);

    [DispId(12)]
    ResultCode Nudge(int cameraIndex, Direction Direction);

    [DispId(13)]
    ResultCode TrackLeft(int cameraIndex, int speed);

    [DispId(14)]
    ResultCode TrackRight(int cameraIndex, int speed);

    [DispId(15)]
    ResultCode TrackStop(int cameraIndex);

    [DispId(16)]
    ResultCode ZoomIn(int cameraIndex);

    [DispId(17)]
    ResultCode ZoomOut(int cameraIndex);

    [DispId(18)]
    ResultCode ZoomStop(int cameraIndex);

    [DispId(19)]
    ResultCode Move(int cameraIndex, int pan, int tilt, int zoom);

    [DispId(20)]
    ResultCode MoveStop(int cameraIndex);

    [DispId(21)]
    ResultCode AddPreset(int cameraIndex);

    [DispId(22)]
    ResultCode ClearPreset(int cameraIndex, int presetIndex);

    /// <summary>
    /// The out array is created by the COM object and holds VT_I4 elements. Read it through
    /// System.Array members such as GetValue, because a SAFEARRAY may carry a non-zero lower bound.
    /// </summary>
    [DispId(23)]
    ResultCode GetPresetList(int cameraIndex, 
                             [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)]
                             out System.Array presetIndexList);

    [DispId(24)]
    ResultCode SetPreset(int cameraIndex, int presetIndex);

    [DispId(25)]
    ResultCode CancelDefinePattern(int cameraIndex, int patternIndex);

    [DispId(26)]
    ResultCode BeginDefinePattern(int cameraIndex, int patternIndex);

    [DispId(27)]
    ResultCode EndDefinePattern(int cameraIndex, int patternIndex);

    [DispId(28)]
    ResultCode GetPatternList(int cameraIndex, 
                              [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)]
                              out System.Array patternIndexList);

    /// <summary>
    /// Here repeat comes before patternIndex, unlike the other pattern methods, so positional
    /// callers must keep that order.
    /// </summary>
    [DispId(29)]
    ResultCode RunPattern(int cameraIndex, bool repeat, int patternIndex);

    /// <summary>
    /// AddToSequence and UpdateSequence take the same five values: the sequence index, the position
    /// index within it, a preset index and a dwell.
    /// </summary>
    [DispId(30)]
    ResultCode AddToSequence(int cameraIndex, int sequenceIndex, int positionIndex, int presetIndex, int dwell);

    [DispId(31)]
    ResultCode ClearSequence(int cameraIndex, int sequenceIndex);

    [DispId(32)]
    ResultCode GetSequenceList(int cameraIndex, 
                               [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)]
                               out System.Array sequenceIndexList);

    /// <summary>
    /// Each element is a dispatch object of type IntKeyValuePair. SetSequenceDetails takes an array
    /// of the same shape.
    /// </summary>
    [DispId(33)]
    ResultCode GetSequenceDetails(int cameraIndex, 
                                  int sequenceIndex, 
                                  [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(IntKeyValuePair))]
                                  out System.Array sequenceDetails);

    [DispId(34)]
    ResultCode RemoveFromSequence(int cameraIndex, int sequenceIndex, int positionIndex);

    [DispId(35)]
    ResultCode RunSequence(int cameraIndex, int sequenceIndex);

    [DispId(36)]
    ResultCode SetSequenceDetails(int cameraIndex, 
                                  int sequenceIndex, 
                                  [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(IntKeyValuePair))]
                                  System.Array sequenceDetails);

    /// <summary>
    /// Hands back the camera's features as an ICameraFeatureList interface pointer. The [In] on the
    /// int adds nothing, since value parameters are already passed in.
    /// </summary>
    [DispId(37)]
    ResultCode GetFeatureList([In] int cameraIndex, [MarshalAs(UnmanagedType.Interface)] out ICameraFeatureList info);

    [DispId(38)]
    ResultCode ConfigurationMenu(int cameraIndex);

    [DispId(39)]
    ResultCode AddPattern(int cameraIndex, int patternIndex);

    [DispId(40)]
    ResultCode ClearPattern(int cameraIndex, int patternIndex);

    [DispId(41)]
    ResultCode UpdateSequence(int cameraIndex, int sequenceIndex, int positionIndex, int presetIndex, int dwell);
  }
}
