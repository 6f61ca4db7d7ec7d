/*
 * Disk state as a COM enum: 0 is normal, 1 is unavailable.
 */
using System;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [Guid("AA385958-8F8B-4727-9928-E1F20355817D")]
    public enum DiskStatus
    {
        DISKSTATUS_NORMAL,
        DISKSTATUS_UNAVAILABLE
    }
}
