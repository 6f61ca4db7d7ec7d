/*
 * Lists camera states as a COM-visible enum whose members take the implicit values 0 to 9 in
 * declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [Guid("6A4C19D9-3BDB-4DA9-8E2D-AD72E6329DE8")]
    public enum CameraStatus
    {
        CAMERASTATUS_ACTIVE,
        CAMERASTATUS_ALARM,
        CAMERASTATUS_DISABLED,
        CAMERASTATUS_SELARCHIVE,
        CAMERASTATUS_UNKNOWN,
        CAMERASTATUS_STOPPED,
        CAMERASTATUS_NORMAL,
        CAMERASTATUS_VIDEOLOSS,
        CAMERASTATUS_ADD,
        CAMERASTATUS_REMOVE
    }
}
