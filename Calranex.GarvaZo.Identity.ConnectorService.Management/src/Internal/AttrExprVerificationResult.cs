/*
 * Wraps a verification web-service result. IsValid reads the wrapped object on every call. The
 * reason and attribute arrays are copied once into lists that have only getters but can still be
 * changed.
 */
using System.Collections.Generic;

using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class AttrExprVerificationResult : IAttrExprVerificationResult
    {

        VerifyAttrExprResponseTypeResult webResult;


        public bool IsValid
        {
            get { return webResult.valid; }
        }

        private IList<string> _reasons = new List<string>();
        public IList<string> Reasons
        {
            get { return _reasons; }
        }

        private IList<string> _attrs = new List<string>();
        public IList<string> Attrs 
        { 
            get { return _attrs; }
        
        }

        /// <summary>
        /// result must not be null; a null reasons or attr array leaves the matching list empty
        /// rather than null.
        /// </summary>
        internal AttrExprVerificationResult(VerifyAttrExprResponseTypeResult result)
        {

            webResult = result;

            if (result.reasons != null)
            {
                foreach (string str in result.reasons)
                {
                    Reasons.Add(str);
                }
            }

            if (result.attr != null)
            {
                foreach (string str in result.attr)
                {
                    Attrs.Add(str);
                }
            }

        }

    }
}
