using System.DirectoryServices;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// We need to overload the constructor to use a uniform user interface.
    ///
    /// We also want to be able to overload the constructor with
    /// instrumentation for logging
    /// </summary>
    public class DirSyncEntry : DirectoryEntry
    {

	public DirSyncEntry(string path)
	{
	    // Path is set before the authentication type, so the entry is fully configured before
	    // first use.
	    Path = path;
	    SetAuthLevel();

	    // Added to assist with memory leakage issue.
	    // We do not attempt to cache as a method of optimization.
	    UsePropertyCache = false;
	}

	/// <summary>
	/// Set the authentication level from the configuration variable
	/// </summary>
	private void SetAuthLevel()
	{
	    // Authentication type comes from configuration only when LDAPS is off or not set; with
	    // LDAPS on, the default authentication type is kept.
	    if ( !Config.EnableLDAPS.GetValueOrDefault( false ) ||
		 ( Config.EnableLDAPS == null ) ) {
		AuthenticationType =
		    (AuthenticationTypes) Config.ADAuthLevel;
	    }
	}
    }
}
