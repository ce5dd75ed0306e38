/*
 * Exception for dry-run failures; the message-only constructor chains to the two-argument one with
 * a null inner exception.
 */
using System;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun
{
    public class DryRunException : Exception
    {
        public DryRunException(String message)
            : this(message, null)
        {
        }

        public DryRunException(String message, Exception innerException)
            : base(message, innerException) 
        {
        }
    }
}
