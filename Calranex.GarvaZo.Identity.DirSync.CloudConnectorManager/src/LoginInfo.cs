using System;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// What the logon dialogs hand to their background logon worker.
    /// </summary>
    internal class LoginInfo
    {
        public Uri Url { get; set; }

        public string User { get; set; }

        public string Pwd { get; set; }
    }
}
