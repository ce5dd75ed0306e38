using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// What the background logon worker hands back to the logon dialogs.
    /// </summary>
    internal class LoginResult
    {
        public string Msg { get; set; }

        public bool Ok { get; set; }

        public bool Exit { get; set; }

        public bool Unauthorized { get; set; }

        public IOrganization[] Organizations { get; set; }
    }
}
