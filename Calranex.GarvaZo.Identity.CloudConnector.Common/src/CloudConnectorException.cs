using System;
using System.Security.Permissions;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Exception class that can relay a returnInformationType value
    /// </summary>
    [Serializable]
    public class CloudConnectorException : Exception
    {
        private ReturnInformationType retInfo;

        /// <summary>
        /// Create not-very-useful normal exception.
        /// </summary>
        public CloudConnectorException() { }

        /// <summary>
        /// Create exception with message.
        /// </summary>
	/// <param name="message">the exception message</param>
	public CloudConnectorException( string message ) : base( message ) { }

        /// <summary>
        /// Create a new CloudConnectorException encoding the returnInformation.
        /// </summary>
        /// <param name="retInfo">the to-be-attached returnInformationType object</param>
        public CloudConnectorException(ReturnInformationType retInfo) :
            base(retInfo.message) { this.retInfo = retInfo; }

        /// <summary>
        /// Create a new CloudConnectorException from another exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public CloudConnectorException( string message, Exception innerException ) :
	    base( message, innerException ) { }

        /// <summary>
        /// Return the returnInformationType object
        /// </summary>
        public ReturnInformationType ReturnInformation { get { return retInfo; } }

	/// <summary>
	/// Override GetObjectData to demand the serialization formatter permission
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(
	    System.Runtime.Serialization.SerializationInfo info,
	    System.Runtime.Serialization.StreamingContext context)
	{
	    // Adds nothing beyond the base data; the demand attribute restricts callers to those
	    // holding the serialization formatter permission.
	    base.GetObjectData(info, context);
	}

        /// <summary>
        /// Needed for deserialization of a serializable exception; retInfo stays null here.
        /// </summary>
        protected CloudConnectorException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
