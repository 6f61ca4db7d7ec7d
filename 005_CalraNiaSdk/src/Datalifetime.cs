/*
 * Values 0 to 2: disabled, enabled for all cameras, or enabled for selected cameras.
 */
using System;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [Guid("396AF0F9-3A8A-4BEB-ABEA-3F182B315CB1")]
    public enum Datalifetime
    {
        DATALIFETIME_DISABLED,
        DATALIFETIME_ENABLED_ALL_CAMERAS,
        DATALIFETIME_ENABLED_SELECTED_CAMERAS
    }
}
