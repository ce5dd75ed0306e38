/*
 * Wraps a sampling web-service result: IsValid and Result are read from the wrapped object on
 * every call, while the reasons are copied once into a local list.
 */
using System.Collections.Generic;

using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class AttrExprSampleResult : IAttrExprSampleResult
    {
       
        SamplingAttrExprResponseTypeResult webResult;


        public bool IsValid
        {
            get { return webResult.valid; }
        }

        public string Result
        {
            get { return webResult.evalValue; }
        }

        private IList<string> _reasons = new List<string>();
        public IList<string> Reasons
        {
            get { return _reasons; }
            set { _reasons = value; }
        }


        /// <summary>
        /// result must not be null, because its reasons are read here; a null reasons array just
        /// leaves Reasons empty.
        /// </summary>
        internal AttrExprSampleResult(SamplingAttrExprResponseTypeResult result)
        {

            webResult = result;

            if (result.reasons != null)
            {
                foreach (string str in result.reasons)
                {
                    Reasons.Add(str);
                }
            }

        }

    }
}
