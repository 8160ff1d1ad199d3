/*
 * Names the six values a HubBeacon's Status property can hold.
 */
namespace WinDocker
{
    public enum HubBeaconStatus
    {
        StatusDisconnected,
        StatusConnecting,
        StatusMirror,
        StatusExtend,
        StatusDisconnecting,
        StatusNeedRestart
    }
}
