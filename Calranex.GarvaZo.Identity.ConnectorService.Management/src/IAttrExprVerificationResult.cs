/*
 * Outcome of IDirSyncContext.VerifyAttrExpr: whether the expression is valid, the reasons, and the
 * attribute names in Attrs.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IAttrExprVerificationResult
    {
        bool IsValid { get; }
        IList<string> Reasons { get; }
        IList<string> Attrs { get; }
    }
}
