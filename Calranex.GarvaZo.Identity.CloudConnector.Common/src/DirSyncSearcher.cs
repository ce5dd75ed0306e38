using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// We need to overload the constructor to use a uniform user interface.
    ///
    /// We also want to be able to overload the constructor with
    /// instrumentation for logging
    /// </summary>
    public class DirSyncSearcher : DirectorySearcher
    {

	/// <summary>
	/// DirSyncSearcher constructor
	/// </summary>
	public DirSyncSearcher()
	{
            // http://bytes.com/topic/net/answers/570605-change-memory-usage-asp-net-dirsync-sync-object#post2237552
            CacheResults = false;           // Added to assist with memory leakage issue
            // One-hour client wait, while new TimeSpan(-1) leaves server-side limits unset so the
            // server's own limits apply.
            DerefAlias = DereferenceAlias.Never;   // Default
            ReferralChasing = ReferralChasingOption.None;   // Don't chase referrals
            ClientTimeout = TimeSpan.FromMinutes(60);  // 1 hour
            ServerPageTimeLimit = new TimeSpan(-1);    // no limit
            ServerTimeLimit = new TimeSpan(-1);    // no limit
	}

	/// <summary>
	/// Returns the first object representing an Active Directory object
	/// that matches the filter specified with the
	/// System.DirectoryServices.DirectorySearcher.Filter property.
	/// </summary>
	/// <exception cref="System.Runtime.InteropServices.COMException">
	/// A Microsoft Windows NT system function call failed - probably a server communication problem.
	/// COM HResult:  0x80005000 Bad DN.
	/// ErrorCode:  -2147463168</exception>
	/// <exception cref="System.DirectoryServices.DirectoryServicesCOMException">
	/// An Active Directory error occurred - this java LDAP error is often an indication the server's not listening.
	/// ExtendedError ( 0x2098) = LDAP_SIMPLE_BIND problem - invalid credentials.
	/// ExtendedError ( 0x208F) = LDAP_INVALID_NAME_SYNTAX.
	/// </exception>
	/// <returns>
	/// A System.DirectoryServices.SearchResult containing the first entry
	/// in the cached list that is returned as a result of the search.
	/// </returns>
	public SearchResult FindOne()
	{
	    // Pages through FindAll and keeps only the first hit; disposing the collection releases
	    // the unmanaged results.
	    SearchResult searchResult = null;
            try {
                using ( SearchResultCollection srCollection = FindAll() )
                {
		    foreach (SearchResult sr in srCollection)
                    {
			searchResult = sr;
			break;
                    }
                }
            }
            // sometimes a simple "bind" doesn't tell us we got to the server, but the search does
            catch (DirectoryServicesCOMException comEx) {

                // object not found ( 0x208D) or referral ( 0x202B): no result
                if (comEx.ExtendedError == 8333 || comEx.ExtendedError == 8235) return null;

                // everything else isn't handled here.
                throw;
            }
            catch(COMException comEx) {
                // 0x8007054B  "The specified domain either does not exist or could not be contacted." - no result
                if (comEx.ErrorCode != unchecked((int) 0x8007054B)) throw;
            }
	    // Null when nothing matches, when the object or referral errors (8333, 8235) occur, or
	    // when the domain cannot be contacted; every other error propagates.
	    return searchResult;
	}
    }
}
