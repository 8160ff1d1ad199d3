namespace Obrotro.RedirectionManager.COM
{
    /// <summary>
    /// The host callbacks that InteropCallback can hold, one code each.
    /// </summary>
    public enum InteropCallbackFunction
    {
        GetGlobalChannelNumber,
        CreateChannelComms,
        WaitForUIShowup,
        StartOrEndSeamlessModalMode,
        GetSessionMainWindow
    }
}
