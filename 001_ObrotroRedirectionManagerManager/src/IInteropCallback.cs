using System;
using System.Runtime.InteropServices;

namespace Obrotro.RedirectionManager.COM
{
    /// <summary>
    /// The COM interface through which the native host hands in its callbacks.
    /// </summary>
    [ComVisible(true)]
    [Guid("0d1c6f3e-8a47-4b52-9e31-5f2a7c9b8d64")]
    public interface IInteropCallback
    {
        void RegisterCallback(InteropCallbackFunction code, IntPtr ptrNativeFunction);
    }
}
