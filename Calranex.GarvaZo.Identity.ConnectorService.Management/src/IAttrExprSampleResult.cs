/*
 * Outcome of IDirSyncContext.SamplingAttrExpr: whether the expression is valid, the produced
 * string, and the reasons.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IAttrExprSampleResult
    {
        bool IsValid { get; }
        string Result { get; }
        IList<string> Reasons { get; }
    }
}
