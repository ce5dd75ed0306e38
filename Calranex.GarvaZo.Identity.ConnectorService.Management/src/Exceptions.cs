/*
 * Exceptions for management calls, all derived from ServiceException, which carries the message,
 * an optional inner exception and the optional IReturnInformation from the service. Every
 * constructor is internal, so code outside this assembly can catch these types but cannot create
 * them. The subclasses add no members of their own. A caller tells an error apart by type: denied
 * permission, an expired session, an unknown organization, domain, connector or cluster, an
 * unsupported version, or a plain failure.
 */
using System;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.Services.Protocols;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public class ServiceException : Exception
    {
        internal ServiceException(string message) : this(message, null, null) { }
        internal ServiceException(string message, Exception innerException) : this(message, innerException, null) { }
        internal ServiceException(string message, IReturnInformation returnInfo) : this(message, null, returnInfo) { }
        /// <summary>
        /// Every shorter constructor funnels into this one and passes null for what it omits, so
        /// ReturnInfo is null whenever no return information was given.
        /// </summary>
        internal ServiceException(string message, Exception innerException, IReturnInformation returnInfo)
            : base(message, innerException)
        {
            this.ReturnInfo = returnInfo;
        }

        /// <summary>
        /// The setter is internal, so code in this assembly can attach return information after the
        /// exception is built, while outside callers can only read it.
        /// </summary>
        public IReturnInformation ReturnInfo { get; internal set; }
    }

    public class ServiceFailureException : ServiceException
    {
        /// <summary>
        /// There is no overload with an inner exception, so InnerException is always null for this
        /// type.
        /// </summary>
        internal ServiceFailureException(string message, IReturnInformation returnInfo) : base(message, null, returnInfo) { }
    }

    public class PermissionDeniedException : ServiceException
    {
        internal PermissionDeniedException(string message, IReturnInformation returnInfo) : this(message, null, returnInfo) { }
        internal PermissionDeniedException(string message, Exception innerException, IReturnInformation returnInfo) : base(message, innerException, returnInfo) { }
    }

    public class SessionExpiredException : ServiceException
    {
        internal SessionExpiredException(string message, IReturnInformation returnInfo) : this(message, null, returnInfo) { }
        
        internal SessionExpiredException(string message, Exception innerException, IReturnInformation returnInfo) : base(message, innerException, returnInfo) { }
    }

    public class NoSuchOrganizationException : ServiceException
    {
        internal NoSuchOrganizationException(string message, IReturnInformation returnInfo) : this(message, null, returnInfo) { }

        internal NoSuchOrganizationException(string message, Exception innerException, IReturnInformation returnInfo) : base(message, innerException, returnInfo) { }
    }

    public class NoSuchDomainException : ServiceException
    {
        internal NoSuchDomainException(string message, Exception innerException, IReturnInformation returnInfo) : base(message, innerException, returnInfo) { }

        internal NoSuchDomainException(string message, IReturnInformation returnInfo) : this(message, null, returnInfo) { }
    }
    
    public class NoSuchConnectorException : ServiceException
    {
        internal NoSuchConnectorException(string message, Exception innerException, IReturnInformation returnInfo) : base(message, innerException, returnInfo) { }

        internal NoSuchConnectorException(string message, IReturnInformation returnInfo) : this(message, null, returnInfo) { }
    }

    /// <summary>
    /// Like ServiceFailureException, this type and the two cluster exceptions below take no inner
    /// exception, so InnerException is always null for them.
    /// </summary>
    public class UnsupportedVersionException : ServiceException
    {
        internal UnsupportedVersionException(string message, IReturnInformation returnInfo) : base(message, null, returnInfo) { }
    }

    public class NoSuchCIClusterExecption : ServiceException
    {
        internal NoSuchCIClusterExecption(string message, IReturnInformation returnInfo) : base(message, null, returnInfo) { }
    }

    public class CIClusterMismatchExecption : ServiceException
    {
        internal CIClusterMismatchExecption(string message, IReturnInformation returnInfo) : base(message, null, returnInfo) { }
    }
}
