/*
 * Read-only adapter over the web service issuer record. IssuerId is passed through, and IssuerType
 * is translated by EnumConverter on each read. NextSchedule wraps its schedule's issuer in one of
 * these.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class Issuer : IIssuer
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Issuer issuer;

        internal Issuer(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Issuer issuer)
        {
            this.issuer = issuer;
        }

        public string IssuerId
        {
            get { return issuer.issuerId; }
        }

        public IssuerType IssuerType
        {
            get { return EnumConverter.ToApi(issuer.issuerType); }
        }
    }
}
