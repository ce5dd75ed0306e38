/*
 * Read-only view of the result block a web service call returns. Message and ServiceCode are
 * passed through, and the code is mapped to the public ReturnCode on each read. ServiceException
 * subtypes carry an IReturnInformation as ReturnInfo, and IEventInformation exposes one as Result.
 */
using System.Security.Principal;
using Calranex.GarvaZo.Identity.ConnectorService.Properties;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class ReturnInformation : IReturnInformation
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ReturnInformationType returnInformation;

        internal ReturnInformation(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ReturnInformationType returnInformation)
        {
            this.returnInformation = returnInformation;
        }

        public string Message
        {
            get { return returnInformation.message; }
        }

        public ReturnCode ReturnCode
        {
            get { return EnumConverter.ToApi(returnInformation.code); }
        }

        public string ServiceCode
        {
            get { return returnInformation.serviceCode; }
        }
    }
}
