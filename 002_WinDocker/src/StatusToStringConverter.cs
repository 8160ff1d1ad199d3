/*
 * Converts a hub beacon status into the localized text shown in bindings, reading each label from
 * the project's resources; the conversion is one-way and writing text back is rejected.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace WinDocker
{
    public class StatusToStringConverter: IValueConverter
    {
        object IValueConverter.Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires value to be a boxed HubBeaconStatus; any other type, or null,
            // throws here instead of reaching a label.
            HubBeaconStatus status = (HubBeaconStatus)value;
            string status_str = Properties.Resources.Disconnected;
            switch (status)
            {
                case HubBeaconStatus.StatusMirror:
                    status_str = Properties.Resources.Mirror;
                    break;
                case HubBeaconStatus.StatusExtend:
                    status_str = Properties.Resources.Extend;
                    break;
                case HubBeaconStatus.StatusConnecting:
                    status_str = Properties.Resources.Connecting;
                    break;
                case HubBeaconStatus.StatusDisconnecting:
                    status_str = Properties.Resources.Disconnecting;
                    break;
                // A status that needs a restart is shown to the user as restarting.
                case HubBeaconStatus.StatusNeedRestart:
                    status_str = Properties.Resources.Restarting;
                    break;
                // Disconnected and any status without its own case, including undefined numeric
                // values, all display this label.
                default:
                    status_str = Properties.Resources.Disconnected;
                    break;
            }
            return status_str;
        }

        object IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
