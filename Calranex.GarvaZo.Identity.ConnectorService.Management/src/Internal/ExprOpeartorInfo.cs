/*
 * Describes an expression operator reported by the web service. Its samples are copied into a list
 * at construction, and a null array gives an empty list. Name, description and level are read from
 * the service object on each access.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
	internal class ExprOpeartorInfo : IExprOpeartorInfo
	{
		CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeOP _webOpeartor;
		IList<string> _samples = new List<string>();
	
		public ExprOpeartorInfo (CloudConnector.Common.ConnectorWebServiceV1.GetAttrExprMetaResponseTypeOP webOpeartor)
		{
			_webOpeartor = webOpeartor;
			if(webOpeartor.samples != null){
			 foreach(string m in webOpeartor.samples){
			 	_samples.Add(m);
			 }
			}
		}
		#region IExprOpeartorInfo implementation
		public string Name {
			get {
				return _webOpeartor.name;
			}
		}

		public string Description {
			get {
				return _webOpeartor.desc;
			}
		}

		public IList<string> Samples {
			get {
				return _samples;
			}
		}

		public int Level {
			get {
				return _webOpeartor.level;
			}
		}
		#endregion
	}
}
