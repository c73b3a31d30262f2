/*
 * Bit flags, each a distinct power of two, so restart options combine with bitwise OR; NONE is
 * zero and selects none of them.
 */
using System;

namespace Domain.Interfaces
{
    [Flags]
    public enum AppRestartFlags
    {
        NONE = 0,
        RestartNoCrash = 1,
        RestartNoHang = 2,
        RestartNoPatch = 4,
        RestartNoReboot = 8
    }
}
