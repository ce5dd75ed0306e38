/*
 * Declares two callback signatures for the update library. One reports that an operation finished,
 * with a success flag and a message. The other reports progress as a total and a received count.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using static Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.InstallRequirementType;
using Ionic.Zip;
using Microsoft.Win32;
using log4net;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    public delegate void OperationDoneHandler(bool success, string message);
    public delegate void ProgressUpdateHandler(int total, int received);
}
