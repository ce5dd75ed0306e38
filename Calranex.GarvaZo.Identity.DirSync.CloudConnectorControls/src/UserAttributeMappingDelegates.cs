/*
 * Declares the two callbacks used to check an attribute expression string and to sample it against
 * a dictionary of properties.
 */
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using System.Collections.Generic;
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls
{
    public delegate IAttrExprVerificationResult VerifyAttrExpr(string expr);
    public delegate IAttrExprSampleResult SamplingAttrExpr(string expr, IDictionary<string, string> props);
}
