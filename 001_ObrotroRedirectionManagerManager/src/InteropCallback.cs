/*
 * Lets native code hand function pointers to managed code, which turns each pointer into a typed
 * delegate and stores it in a public field for the host to call later. A native caller passes an
 * enum code and a raw pointer. The pointer overload picks the delegate type that matches the code,
 * wraps the pointer, and then calls the Delegate overload, which casts and stores it. Each field
 * stays null until its code has been registered, and a later registration for the same code
 * replaces the earlier one.
 */
using System;
using System.Runtime.InteropServices;
using Obrotro.RedirectionManager;
using Obrotro.RedirectionManager.COM;

namespace Obrotro.RedirectionManager.Manager.Common
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through IInteropCallback.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("e5a04dab-5d65-448f-b919-79f108f05182")]
    public class InteropCallback : IInteropCallback
    {
        #region Delegate declare
        /// <summary>
        /// The signatures of these delegates set how arguments are marshalled when a wrapped native
        /// pointer is invoked.
        /// </summary>
        public delegate int  Delegate_for_GetGlobalChannelNumber(
            Int32 sessionUniqueId, string channelName);
        public delegate bool Delegate_for_CreateChannelComms(
            Int32 sessionUniqueId, string channelName, string pipeName);
        public delegate bool Delegate_for_WaitForUIShowup(
            Int32 sessionUniqueId);
        public delegate bool Delegate_for_StartOrEndSeamlessModalMode(
            Int32 sessionUniqueId, bool start);
        public delegate Int64 Delegate_for_GetSessionMainWindow(
            Int32 sessionUniqueId);
        #endregion

        #region host Callback
        /// <summary>
        /// Calling any of these fields before its code is registered throws NullReferenceException.
        /// </summary>
        public  Delegate_for_GetGlobalChannelNumber    GetGlobalChannelNumber;
        public  Delegate_for_CreateChannelComms        CreateChannelComms;
        public  Delegate_for_WaitForUIShowup           WaitForUIShowup;
        public  Delegate_for_StartOrEndSeamlessModalMode  StartOrEndSeamlessModalMode;
        public  Delegate_for_GetSessionMainWindow      GetSessionMainWindow;
        #endregion

        #region COM call for interop
        /// <summary>
        /// The code chooses the delegate type, so a pointer registered under the wrong code is
        /// invoked with the wrong signature.
        /// </summary>
        public void RegisterCallback(InteropCallbackFunction code, IntPtr ptrNativeFunction)
        {
            // For a code outside the cases, type stays null and GetDelegateForFunctionPointer
            // throws ArgumentNullException.
            Type type = null;
            switch(code)
            {
            
                case InteropCallbackFunction.GetGlobalChannelNumber:
                    type = typeof(Delegate_for_GetGlobalChannelNumber);
                    break;
                case InteropCallbackFunction.CreateChannelComms:
                    type = typeof(Delegate_for_CreateChannelComms);
                    break;
                case InteropCallbackFunction.WaitForUIShowup:
                    type = typeof(Delegate_for_WaitForUIShowup);
                    break;
                case InteropCallbackFunction.StartOrEndSeamlessModalMode:
                    type = typeof(Delegate_for_StartOrEndSeamlessModalMode);
                    break;
                case InteropCallbackFunction.GetSessionMainWindow:
                    type = typeof(Delegate_for_GetSessionMainWindow);
                    break;
            };
            RegisterCallback(code,Marshal.GetDelegateForFunctionPointer(ptrNativeFunction,type));
        }

        /// <summary>
        /// A method whose type does not match the code throws InvalidCastException, and a code
        /// outside the cases is ignored without storing anything.
        /// </summary>
        public void RegisterCallback(InteropCallbackFunction code, System.Delegate method)
        {
            switch(code)
            {
                case InteropCallbackFunction.GetGlobalChannelNumber:
                    GetGlobalChannelNumber = (Delegate_for_GetGlobalChannelNumber)method;
                    break;
                case InteropCallbackFunction.CreateChannelComms:
                    CreateChannelComms = (Delegate_for_CreateChannelComms)method;
                    break;
                case InteropCallbackFunction.WaitForUIShowup:
                    WaitForUIShowup = (Delegate_for_WaitForUIShowup)method;
                    break;
                case InteropCallbackFunction.StartOrEndSeamlessModalMode:
                    StartOrEndSeamlessModalMode = (Delegate_for_StartOrEndSeamlessModalMode)method;
                    break;
                case InteropCallbackFunction.GetSessionMainWindow:
                    GetSessionMainWindow = (Delegate_for_GetSessionMainWindow)method;
                    break;
            };
        }
        #endregion
    }
}
