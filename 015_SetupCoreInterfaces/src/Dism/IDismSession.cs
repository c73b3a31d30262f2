/*
 * A disposable DISM session that can be closed and exposes an IDismSessionNative.
 */
using System;

namespace SetupCore.Interfaces.Dism
{
    public interface IDismSession : IDisposable
    {
        IDismSessionNative GetNative();

        void Close();
    }
}
