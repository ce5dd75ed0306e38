/*
 * Exposes an expression function argument from the web service through IFunctionParameter. Name
 * and description are read directly from the wrapped argument.
 */
namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
	internal class FunctionParameter : IFunctionParameter
	{
		CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeFuncArg _webParam;
		
		
		public FunctionParameter (CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeFuncArg webParam)
		{
			_webParam = webParam;
		}
		#region IFunctionParameter implementation
		public string Name {
			get {
				return _webParam.name;
			}
		}

		public string Description {
			get {
				return _webParam.desc;
			}
		}

		public bool Optional {
			get {
				return true;
			}
		}
		#endregion
	}
}
