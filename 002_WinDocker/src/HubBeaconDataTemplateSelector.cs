/*
 * Chooses which data template displays a hub beacon, based only on the beacon's status. Extend,
 * mirror and need-restart statuses all share the active template. Disconnected uses the inactive
 * template, and connecting uses its own template. Any other status, such as disconnecting, falls
 * through to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinDocker
{
    public class HubBeaconDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ActiveBeaconTemplate { get; set; }
        public DataTemplate InactiveBeaconTemplate { get; set; }
        public DataTemplate HubBeaconSelectedTemplate { get; set; }
        public DataTemplate ConnectingHubBeaconTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var hubBeacon = item as HubBeacon;
            if (hubBeacon.Status == HubBeaconStatus.StatusExtend || hubBeacon.Status == HubBeaconStatus.StatusMirror || hubBeacon.Status == HubBeaconStatus.StatusNeedRestart)
            {
                return this.ActiveBeaconTemplate;
            }
            else if (hubBeacon.Status == HubBeaconStatus.StatusDisconnected)
            {
                return this.InactiveBeaconTemplate;
            }
            else if (hubBeacon.Status == HubBeaconStatus.StatusConnecting)
            {
                return this.ConnectingHubBeaconTemplate;
            }
            // WPF's base selector returns null here, so statuses not listed above get no template
            // from this selector.
            return base.SelectTemplate(item, container);
        }
    }
}
