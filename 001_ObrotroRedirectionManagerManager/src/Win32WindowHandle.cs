/*
 * Wraps a raw window handle so it can be passed wherever WinForms expects an IWin32Window, such as
 * an owner window.
 */
using System;
using System.Windows.Forms;

namespace Obrotro.RedirectionManager.Manager.Common
{
    public class Win32WindowHandle : IWin32Window
    {
        private IntPtr _hwnd;
        public Win32WindowHandle(IntPtr hwnd)
        {
            _hwnd = hwnd;
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        #endregion
    }
}
