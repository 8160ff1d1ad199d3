namespace WinDocker
{
    /// <summary>
    /// One hub in the beacon list.
    /// </summary>
    public class HubBeacon
    {
        public HubBeaconStatus Status { get; set; }
    }
}
