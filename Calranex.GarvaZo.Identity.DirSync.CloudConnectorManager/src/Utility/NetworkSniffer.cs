/*
 * Turns network capture on and off. Each call first brings the saved troubleshooting setting into
 * line, then switches the capture and this instance's sniffer command in the same order.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Utility
{
    internal class NetworkSniffer
    {
        private DirSyncWindowsServiceCommand _sc = new DirSyncWindowsServiceCommand();

        public void Start()
        {
            // Writes the config only when the flag changes, so repeated calls skip saving.
            if (!Config.EnableTroubleShooting)
            {
                Config.EnableTroubleShooting = true;
                Config.Save();
            }

            TroubleShootingSwitch.StartCapture();

            _sc.StartNetworksniffer();
        }

        public void Stop()
        {
            // Clears and saves the flag before capture stops.
            if (Config.EnableTroubleShooting)
            {
                Config.EnableTroubleShooting = false;
                Config.Save();
            }

            TroubleShootingSwitch.StopCapture();

            _sc.StopNetworksniffer();
        }
    }
}
