// Stands in for the native host that loads InteropCallback through COM: it opens the session's
// main window, hands in its callbacks as function pointers, then calls them as the manager does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Manager.Common;
using static Obrotro.RedirectionManager.Manager.Common.InteropCallback;

static class Program
{
    const int session = 1;
    /// <summary>
    /// Maps channel names to numbers handed out in first-seen order, starting at 1; the
    /// CreateChannelComms lambda also reads it.
    /// </summary>
    static readonly Dictionary<string, int> channelNumbers = new Dictionary<string, int>();
    static Form sessionWindow;
    static bool seamlessModal;

    static int GetGlobalChannelNumber(int sessionUniqueId, string channelName)
    {
        // A new name gets Count + 1, so for "cliprdr rdpdr" cliprdr gets 1 and rdpdr 2, and a
        // repeated name keeps its number.
        if (!channelNumbers.ContainsKey(channelName))
            channelNumbers[channelName] = channelNumbers.Count + 1;
        return channelNumbers[channelName];
    }

    static bool StartOrEndSeamlessModalMode(int sessionUniqueId, bool start)
    {
        // True only when the mode actually flips; starting from false, the calls in Main print
        // True, False, True.
        bool changed = seamlessModal != start;
        seamlessModal = start;
        return changed;
    }

    /// <summary>
    /// Windows Forms windows and message boxes expect a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("Usage: Example.exe CHANNEL [CHANNEL...]   (for example: Example.exe cliprdr rdpdr)");
            return;
        }
        // Shown before any callback runs, so WaitForUIShowup reports true and Handle refers to a
        // created window.
        sessionWindow = new Form { Text = "Session " + session };
        sessionWindow.Show();

        // Kept alive here for as long as the callback may call them.
        var functions = new Delegate[]
        {
            new Delegate_for_GetGlobalChannelNumber(GetGlobalChannelNumber),
            new Delegate_for_CreateChannelComms((id, channelName, pipeName) => channelNumbers.ContainsKey(channelName)),
            new Delegate_for_WaitForUIShowup(id => sessionWindow.Visible),
            new Delegate_for_StartOrEndSeamlessModalMode(StartOrEndSeamlessModalMode),
            new Delegate_for_GetSessionMainWindow(id => sessionWindow.Handle.ToInt64()),
        };
        var callback = new InteropCallback();
        IInteropCallback host = callback;
        // The array index is cast to the code, so the delegates must stay in the enum's order,
        // from GetGlobalChannelNumber at 0 to GetSessionMainWindow at 4.
        for (int code = 0; code < functions.Length; code++)
            host.RegisterCallback((InteropCallbackFunction)code, Marshal.GetFunctionPointerForDelegate(functions[code]));

        foreach (string channelName in args)
        {
            // The number is assigned here before CreateChannelComms looks the name up, so every
            // channel given on the command line reports comms created.
            int number = callback.GetGlobalChannelNumber(session, channelName);
            bool created = callback.CreateChannelComms(session, channelName, channelName + "_pipe");
            Console.WriteLine($"{channelName}: channel number {number}, comms created {created}");
        }
        Console.WriteLine($"UI shown: {callback.WaitForUIShowup(session)}");
        Console.WriteLine($"seamless modal mode started: {callback.StartOrEndSeamlessModalMode(session, true)}");
        Console.WriteLine($"seamless modal mode started again: {callback.StartOrEndSeamlessModalMode(session, true)}");
        Console.WriteLine($"seamless modal mode ended: {callback.StartOrEndSeamlessModalMode(session, false)}");
        // The handle comes back as a long; it is turned back into an IntPtr and wrapped in
        // Win32WindowHandle so the message box is owned by the session window.
        long window = callback.GetSessionMainWindow(session);
        Console.WriteLine($"session main window: 0x{window:x}");
        MessageBox.Show(new Win32WindowHandle(new IntPtr(window)), string.Join(", ", args) + " redirected", sessionWindow.Text);
        // A pointer from GetFunctionPointerForDelegate does not keep its delegate reachable, so
        // the array is held until the last call through the pointers.
        GC.KeepAlive(functions);
    }
}
