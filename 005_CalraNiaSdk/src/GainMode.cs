/*
 * Gain levels valued 0 to 4, running from reduce through normal to three boost steps.
 */
using System;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [Guid("53D8CC1B-9D9E-4AFC-A52D-228E97DA2FB9")]
    public enum GainMode
    {
        GAINMODE_REDUCE,
        GAINMODE_NORMAL,
        GAINMODE_BOOST_LOW,
        GAINMODE_BOOST_MEDIUM,
        GAINMODE_BOOST_HIGH
    }
}
