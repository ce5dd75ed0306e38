/*
 * Turns the operator and function arrays from the expression metadata response into info objects.
 * Operators are sorted by Level, highest first, while functions keep the order of the response.
 */
using System;
using System.Collections.Generic;

using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class AttributeMetaData : IAttributeExprMetaData
    {

        GetAttrExprMetaResponseTypeOP webOpeartors;
        GetAttrExprMetaResponseTypeFunc webFuncs;

        List<IExprOpeartorInfo> _opeartors = new List<IExprOpeartorInfo>();
        public List<IExprOpeartorInfo> Opeartors
        {
            get { return _opeartors; }
        }

        IList<IExprFunctionInfo> _functions = new List<IExprFunctionInfo>();
        public IList<IExprFunctionInfo> Functions
        {
            get { return _functions; }
        }


        public AttributeMetaData(GetAttrExprMetaResponseTypeOP[] webOpeartors, GetAttrExprMetaResponseTypeFunc[] webFuncs) 
        {
            
            // Either array may be null, which just leaves the matching list empty.
            if (webOpeartors != null)
            {
                foreach (GetAttrExprMetaResponseTypeOP webOpeartor in webOpeartors)
                {

                    _opeartors.Add(new ExprOpeartorInfo(webOpeartor));
                }
            }

            // List.Sort is not stable, so operators with equal Level can end up in any order.
            _opeartors.Sort(CompareOpeartorLevel);


            if (webFuncs != null)
            {
                foreach (GetAttrExprMetaResponseTypeFunc webFunc in webFuncs)
                {

                    _functions.Add(new ExprFunctionInfo(webFunc));
                }
            }



            
        }

        /// <summary>
        /// Swaps the arguments to sort in descending order: levels 1, 3, 2 end up as 3, 2, 1.
        /// </summary>
        private static int CompareOpeartorLevel(IExprOpeartorInfo e1, IExprOpeartorInfo e2)
        {
            return e2.Level.CompareTo(e1.Level);
        }




    }
}
