/*
 * Describes an expression function reported by the web service: its name, description, sample
 * expressions and parameters. Samples and arguments are copied into lists at construction, and
 * each argument is wrapped in a FunctionParameter. Name and description are read through from the
 * service object.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
	internal class ExprFunctionInfo : IExprFunctionInfo
	{
		CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeFunc _webFunc;
		IList<string> _samples = new List<string>();
		IList<IFunctionParameter> _params = new List<IFunctionParameter>();
		
		
		
		public ExprFunctionInfo (CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeFunc webFunc)
		{
			_webFunc = webFunc;
			// A null samples or args array leaves the matching list empty instead of null.
			if(webFunc.samples != null){
			foreach(string m in webFunc.samples){
				_samples.Add(m);
			}
			}
			if(webFunc.args != null){
			foreach(CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeFuncArg m in webFunc.args){
				_params.Add(new FunctionParameter(m));
			}
			}
		}
		
		#region IExprFunctionInfo implementation

		public string Name {
			get {
				return _webFunc.name;
			}
		}
		public string Description {
			get {
				return _webFunc.desc;
			}
		}

		public IList<string> Samples {
			get {
				return _samples;
			}
		}

		public IList<IFunctionParameter> Parms {
			get {
				return _params;
			}
		}
		#endregion
	}
}
