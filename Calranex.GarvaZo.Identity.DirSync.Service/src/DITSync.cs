/*
 * Runs a background loop that uploads the directory's container tree to a cloud connector service
 * as LDIF. HandleSync repeats until the service stops: it waits for a cloud session, refreshes the
 * DIT settings through InitDitSyncConfiguration (the domain and replica are fixed on the first
 * call), runs Sync when the interval is positive, and then sleeps. Sync searches the replica with
 * the directory synchronization control. The search is full, from an empty cookie, on the first
 * completed pass or when the cloud forces it, and incremental from the cloud's cookie otherwise.
 * HandleSearchResult turns the results into add, modify and delete entries, using the guids table
 * of known container GUIDs that persists across passes. The LDIF is optionally gzipped and
 * MD5-digested, then sent with the new cookie; ClearState resets the per-pass fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
   // Use LDAP mode of the DirSyncService to pull the DIT tree structure and embedded objects (user/group, nested group)
   // HandleSync is the major handler for the full sync/incremental sync
   internal class DITSync
   {
     /// <summary>
     /// Taken from the single sync domain in the first configuration read and passed to every
     /// GetDITConfiguration and UpdateDit call afterwards.
     /// </summary>
     private string _domain=string.Empty;
     /// <summary>
     /// Seconds. Also used as the sleep length when the cloud reports an interval of 0, so a
     /// disabled worker still wakes every 60 seconds to re-read its configuration.
     /// </summary>
     private const int DefaultDitSyncInterval = 60;

     /// <summary>
     /// Seconds between passes as sent by the cloud; a value above zero is what enables Sync.
     /// </summary>
     private int _ditSyncInterval = DefaultDitSyncInterval;

     private ConfigurationType _configuration;
      private DITConfigType _ditConfigType;
      /// <summary>
      /// Only the exact value "gzip" causes compression; any other value sends the LDIF bytes
      /// unchanged.
      /// </summary>
      private string _ditCompressionType;
      /// <summary>
      /// Only the exact value "md5" produces a digest; any other value sends a null digest.
      /// </summary>
      private string _ditCheckSumType;
      // The following is for get/set DIt meta data
      // Don't change this value make sure it's matching with the portal
      //change for integration with non CScope entities, have to remain as CSCOPE_PERSISTENT to ensure backward compatibility until we move to DIT2
      private const string COOKIE_ID = "CSCOPE_PERSISTENT";

      // These are useful for diagnostic purposes, don't need to localize.
      private MessageId thisMsgId;
      /// <summary>
      /// Directory synchronization cookie. It is overwritten from the cloud's ditStartCookie on
      /// every configuration read, so the copy the cloud stored decides where an incremental pass
      /// starts, not the one kept in memory.
      /// </summary>
      private byte[] storedCookies =null;

      private LdifWriter ldifWriter;

      /// <summary>
      /// 1 means the cloud asked for a full sync; reloaded from configuration each pass and zeroed
      /// by ClearState.
      /// </summary>
      private int _forceDitFullSync = 0;

      /// <summary>
      /// New value for each pass, used in log lines and sent with UpdateDit; Guid.Empty between
      /// passes.
      /// </summary>
      private Guid _syncId = Guid.Empty;

      /// <summary>
      /// Count of add, modify and delete entries emitted during the current pass.
      /// </summary>
      private int _SyncNum = 0;

      // Wait time between each sync loop.
      private int _sleepTime = DefaultDitSyncInterval*1000;

      /// <summary>
      /// Length in bytes of the payload after compression, kept only for the completion log line.
      /// </summary>
      private int _PackageSize = 0;

      // Held here for access to the collections
      private readonly DITLdifHandler _ldifHandler = new DITLdifHandler();                       

      /// <summary>
      /// Makes the session wait warning appear once for the lifetime of the singleton, not once per
      /// wait.
      /// </summary>
      private bool _sessionWaitLogged = false;

      /// <summary>
      /// Stays true until a pass completes, so a first pass that fails is retried as a full sync.
      /// </summary>
      private bool _isFirstRun = true;

      /// <summary>
      /// Cleared only after a replica has been selected, so a failure before that point repeats the
      /// whole first-time setup on the next pass.
      /// </summary>
      private bool _isFirstGetConfig = true;

      /// <summary>
      /// Read from the replica at the start of each Sync and spliced into the USN filter that
      /// HandleSearchResult uses to detect deletions.
      /// </summary>
      private string highestCommittedUSN;

      /// <summary>
      /// Chosen once, preferring the host the cloud last saw; every later search and GUID lookup
      /// goes to this replica.
      /// </summary>
      private AdReplica _selectedReplica;

      /// <summary>
      /// Tick count as a string. The start log line parses it with Convert.ToInt64, so it must hold
      /// digits or be null when Sync begins.
      /// </summary>
      private string _lastDitSyncTime = string.Empty;

      private string _lastDitHost = string.Empty;

      /// <summary>
      /// Eagerly created single instance; all state lives in its fields and is used only from the
      /// thread running HandleSync.
      /// </summary>
      private static readonly DITSync DitSync = new DITSync();
      public static DITSync Instance
      {
         get
         {
            return DitSync;
         }
      }

      internal void DitSyncWorker()
      {
         // Blocks in HandleSync until the service stops, so the caller must run this on its own
         // thread.
         Logger.Instance.Info(MessageId.DirSyncDitSync, "DITSyncWorker inited");
         HandleSync();   
      }
      
      // Read configuration from cloud
      // Also return the replica and sleep time
      private void InitDitSyncConfiguration()
      {
         // The first call fetches the general configuration, requires exactly one sync domain,
         // fetches the DIT settings and picks the replica. Later calls fetch only the DIT settings
         // for the stored domain. Every call then copies interval, compression, checksum, cookie,
         // force flag, last time and host into fields, so cloud values replace local ones before
         // each pass.
         DITConfigResponseType dITConfigResponseType = null;
         if ( IsFirstTimeGetConfig())
         {
             ConfigurationResponseType configResponse = ConnectorWS.Instance.GetConfiguration(ServiceType.dirSync);
             _configuration = configResponse.configuration;
             DirSyncConfiguration config = (DirSyncConfiguration) _configuration.Item; 

             List<SyncDomain> syncDomains =new List<SyncDomain>();
             if (config.domain != null) {
                 foreach (SyncDomain d in config.domain)
                 {
                     syncDomains.Add(d);
                 }
             }
             // Zero or several domains throw CloudConnectorException; HandleSync logs it, sleeps
             // and tries the whole first-time path again.
             if (syncDomains.Count != 1)
             {
                 throw new CloudConnectorException(string.Format("The domain has not been set correctly {0}", syncDomains));
             }
             SyncDomain sd = syncDomains[0];        

             _domain = sd.domainName;

             dITConfigResponseType = ConnectorWS.Instance.GetDITConfiguration(Config.OrganizationIdentifier, ServiceType.dirSync, _domain);
             _selectedReplica = ADUtil.GetPreferredReplica(config.domain[0], dITConfigResponseType.ditConfig.ditLastHost, null);
             Logger.Instance.Info(MessageId.DirSyncDitSync, "First run selected replica: {0}, domain {1}", _selectedReplica, _domain);
             _isFirstGetConfig = false;
         }

         // On the first call the DIT settings were already fetched above, so this avoids a second
         // request.
         if (dITConfigResponseType == null)
         {
             dITConfigResponseType = ConnectorWS.Instance.GetDITConfiguration(Config.OrganizationIdentifier, ServiceType.dirSync, _domain);
         }

         if (dITConfigResponseType == null || dITConfigResponseType.ditConfig == null)
         {
             throw new Exception("Connector Service did not have the DIT related feature deployed."); 
         }

         _ditConfigType = dITConfigResponseType.ditConfig;
         _ditSyncInterval = _ditConfigType.ditSyncInterval;

         _ditCompressionType = _ditConfigType.ditCompressionType;
         _ditCheckSumType = _ditConfigType.ditCheckSumType;
         storedCookies = _ditConfigType.ditStartCookie;

         _forceDitFullSync = _ditConfigType.forceDitFullSync;
         _lastDitSyncTime = _ditConfigType.ditLastSyncTime;
         // When the cloud has no last host, the replica chosen on the first call is reported
         // instead.
         _lastDitHost = _ditConfigType.ditLastHost != null ? _ditConfigType.ditLastHost : _selectedReplica.Hostname;

         // Example: interval 300 gives 300000 ms and interval 0 gives 60000 ms. This also replaces
         // any 10 second or 10 minute back-off set by HandleSync's catch blocks once a
         // configuration read succeeds.
         _sleepTime = (_ditSyncInterval == 0 ? DefaultDitSyncInterval : _ditSyncInterval) * 1000;
      }

      internal void HandleSync()
      {
        bool serviceStopped = Service.IsServiceStopped;

        // Each iteration runs at most one pass. The finally block sleeps on every path, and every
        // exception is caught and logged, so a failing pass never ends the worker thread.
        while (!Service.IsServiceStopped)
        {
          try
          {
          if (Service.Initialized)
          {
            // Blocks until the session exists; it returns false only when the service stops during
            // the wait.
            if (HasSessionInited())
            {
              InitDitSyncConfiguration();

              if (CheckSyncEnable())
              {
                Sync();
              }
              else
              {
                Logger.Instance.Debug(MessageId.DirSyncDitSync + "DIT Sync is NOT enabled, " + 
                  "please check ditSyncInterval");
              }
            }
            else
            {
                Logger.Instance.Warn(MessageId.DirSyncDitSync, "DIT wait for DirSync to Authenticate to Cloud");
            }
          }
          else
          {
              Logger.Instance.Debug("DIT wait for CloudConnectorManager to init the cred related configuraiton");
          }
          }
          catch (System.Net.WebException e)
          {
            if(e.InnerException != null && e.InnerException is System.Net.Sockets.SocketException)
            {
              Logger.Instance.Error(MessageId.DirSyncNoNetworkConnection, 
                "Cannot connect to the cloud: {0}",ExceptionToString(e.InnerException));
            }
            else
            {
              Logger.Instance.Error(MessageId.DirSyncDitSyncCloudServiceError, 
               "{0}",ExceptionToString(e));
            }
          }
          catch (DirSyncException e)
          {
              Logger.Instance.Error(MessageId.DirSyncDitServerError, "{0}", ExceptionToString(e));
          }
          catch (CloudConnectorException e)
          {
              Logger.Instance.Error(MessageId.DirSyncDitCloudConnectorException,"{0}",ExceptionToString(e));
          }
          catch (ConfigurationErrorsException e)
          {
              Logger.Instance.Error(MessageId.DirSyncDitConfigurationErrorsException, "Configuration error: {0}", ExceptionToString(e));
          }
          catch (InvalidOperationException e)
          {
              Logger.Instance.Error(MessageId.DirSyncDitInvalidOperationException, "Invalid Operation error: {0}", ExceptionToString(e));
          }
          catch (Exception e)
          {
            // Matched on message text. An expired session retries after 10 seconds, and a server
            // without the DIT methods retries after 10 minutes, until a later configuration read
            // resets the sleep time.
            if (e.Message.Equals("Session Expired"))
            {
               Logger.Instance.Warn(MessageId.DirSyncDitSync, "Session Expired, try to sleep 10 sec to try if the session is refreshed");
                _sleepTime = 10 * 1000;
            }
            else if (e.Message.IndexOf("DITConfigRequest")>=0 && e.Message.IndexOf("Cannot find dispatch method") >=0 )
            {
                Logger.Instance.Warn(MessageId.DirSyncDitSync, "The server has not been refreshed with DIT related features, wait 10 min");
                _sleepTime = 600*1000;
            }
            else
            {
                Logger.Instance.Error(MessageId.DirSyncDitUnExpectedException, "Unexpected exception: {0}", ExceptionToString(e));
            }
          }
          finally
          {
              Logger.Instance.Debug("Sleep time {0}", _sleepTime);
              // A stop request is noticed only after this sleep ends and the loop condition is
              // checked again.
              Thread.Sleep(_sleepTime);
          }
        }
      }

      private bool HasSessionInited()
      {
         // Polls once a second until the connector has a session id, or until the service stops,
         // in which case it returns false.
         bool hasSessionInited = false;
         bool serviceStopped = Service.IsServiceStopped;

          while (!Service.IsServiceStopped)
          {
             hasSessionInited = (ConnectorWS.Instance.SessionId != null);
             if (hasSessionInited)
             {
                break;
             }
             if (!_sessionWaitLogged)
             {
                 Logger.Instance.Warn(MessageId.DirSyncDitSync, "Wait for init the session");
                 _sessionWaitLogged = true;
             }
             Thread.Sleep(1000);
          }
          Logger.Instance.Info(MessageId.DirSyncDitSync, "Session Inited");
          return hasSessionInited;
      }

      private bool CheckSyncEnable()
      {
         // Zero or a negative interval disables uploads, while the loop keeps refreshing the
         // configuration.
         return _ditSyncInterval > 0;
      }

      private bool CheckForceDitSync()
      {
         //unsynchronized change between if and read/update;
         return _forceDitFullSync == 1;
      }

      // Get the DC from domain
      string GetDC(string domain)
      {
        string dc = null;
        using (DirectoryEntry deDirEntry
          = new DirSyncEntry(ConnectorUtil.Dn2Path(domain)))
        {
          dc = deDirEntry.Options.GetCurrentServerName();
        }

        return dc;
      }

      public static string Domain2DN(string domain)
      {
        if (domain == null) return null;
        // Example: "sales.corp" becomes "DC=sales,DC=corp".
        return "DC=" + domain.Replace(".", ",DC=");
      }

      private void Sync()
      {
        // Set only when the upload succeeds or there is nothing to send; the finally block uses it
        // to decide whether the next pass must still be a full sync.
        bool passCompleted = false;
        try
        {
          // DateTime ticks divided by 10000 give milliseconds, used only for the cost log lines.
          long scanStart = DateTime.Now.Ticks / 10000;

          _syncId = Guid.NewGuid();
          Logger.Instance.Info(MessageId.DirSyncDitStart, "Start DITSync SyncId  {0} _ditCompressionType {1} _ditCheckSumType {2} _forceDitFullSync {3} _ditSyncInterval {4} ditLastSyncTime {5} ditLastHost {6}",
              _syncId,_ditCompressionType,_ditCheckSumType,_forceDitFullSync,_ditSyncInterval, new DateTime(Convert.ToInt64(_lastDitSyncTime)).ToLocalTime(), _lastDitHost);

          string rootPath = _selectedReplica.LdapRootPath;


          Logger.Instance.Info(MessageId.DirSyncDitSync, "root path: {0}", rootPath);

          // Reset the ldif writer for setting up empty state information
          _ldifHandler.Reset();

          //get highestCommittedUSN of replica which selected and each change (delete or add) will check container match with this USN, if matched
          //container will ignore. this will avoid if a CONTAINER's Delete not replicated but its children changes are done on new host
          //And when CONTAINER's delete replicated will delete its children objected moved to new host.
          using (DirectorySearcher ds = new DirectorySearcher())
          {
            highestCommittedUSN = ADUtil.GetHighestCommittedUSN(_selectedReplica);

            ds.DirectorySynchronization = new DirectorySynchronization(DirectorySynchronizationOptions.None);

            //get owner and dacl so can sync them so its work like container move needs owner and dacl for new domain

            ds.DirectorySynchronization.Option |= DirectorySynchronizationOptions.ObjectSecurity;

            // reset the cookies to ignore the stored cookie for perform the full Sync
            if (NeedFullSync())
            {
              // A full pass starts from an empty cookie and empties the guids cache, so every
              // container found is treated as an add. NeedFullSync is evaluated again below and in
              // HandleSearchResult, so the force flag must not change within the pass.
              ds.DirectorySynchronization.ResetDirectorySynchronizationCookie();
              guids.Clear();
              Logger.Instance.Debug(MessageId.DirSyncDitSync + " Force Full Sync, cleanup cache, cache size {0}",guids.Count);
            }
            else
            {
              // An incremental pass continues from the cookie the cloud returned in this pass's
              // configuration.
              ds.DirectorySynchronization.ResetDirectorySynchronizationCookie(storedCookies);
            }

            using (DirectoryEntry directoryEntry = new DirectoryEntry(rootPath))
            {
              ds.SearchRoot = directoryEntry;

            string containerFilter = GetFilter();
            // Kept in a field because CheckReallyDeleted and the USN search in HandleSearchResult
            // reuse the same filter.
            this.containerFilter = containerFilter;
            if (NeedFullSync())
            {
               // A full pass excludes tombstones; the incremental filter does not add this clause.
               ds.Filter = "(&(!(isDeleted=*))" + containerFilter + ")";
            }
            else
              {
                ds.Filter = containerFilter;
              }

              ds.SearchScope = SearchScope.Subtree;                 
              ds.ReferralChasing = ReferralChasingOption.None;
              ds.CacheResults = false;

              // parentGUID is needed to decide whether a known container produces a modify entry;
              // objectGUID keys the cache.
              ds.PropertiesToLoad.AddRange(new[] { "name", "distinguishedName", "objectClass", "parentGUID", "objectGUID" });

              Logger.Instance.Debug(MessageId.DirSyncDitSync + " Get Filter {0}, ldapPath {1}, tombostone {2}", containerFilter, rootPath, ds.Tombstone);

              using (SearchResultCollection src = ds.FindAll())
              {
                HandleSearchResult(src, rootPath);
              }

              // Save cookie for next retrieval
              storedCookies = ds.DirectorySynchronization.GetDirectorySynchronizationCookie();

              // Hex form is used only for the debug line.
              string cookieBlob = ConnectorUtil.HexString(storedCookies);

              Logger.Instance.Debug(string.Format("messageIdL: {0} Sync : {1}, cookie {2}", MessageId.DirSyncDitSync, _syncId.ToString(), cookieBlob));
            }

            string ldif = _ldifHandler.GetLdifString();
            long scanStop = DateTime.Now.Ticks / 10000;

            // An empty LDIF means the search produced no entries, so the pass counts as completed
            // without contacting the cloud.
            if (ldif.Length > 0)
            {

              Logger.Instance.Info(MessageId.DirSyncDitSync, "Scan : {0}, Total: {1} Cost time: {2} sec", _syncId.ToString(), _SyncNum, (scanStop - scanStart) / 1000);

              UTF8Encoding encoding = new UTF8Encoding();
              byte[] byteArray = encoding.GetBytes(ldif);

              // Index the DIT information to portal.
              if (CheckForceDitSync())
              {
                FinishDitForceSync();
              }

              // Formatted with the invariant culture so the value stays plain digits, which the
              // next pass's start log parses back with Convert.ToInt64.
              long dTime = DateTime.Now.Ticks;
              DITReturnInformationType r = SendDitToCloud(byteArray, dTime.ToString(CultureInfo.InvariantCulture));
              // Any other return code is only logged; passCompleted stays false, so a failed first
              // run is retried as a full sync.
              if(r.code == ReturnCode.success)
              {
                long updateEnd = DateTime.Now.Ticks / 10000;
                passCompleted = true;

                Logger.Instance.Info(MessageId.DirSyncDitSync, "Sync : {0}, Total: {1} Cost time: {2} sec package size  {3}", _syncId.ToString(), _SyncNum, (updateEnd - scanStop) / 1000, _PackageSize);
              }
              else
              {
                Logger.Instance.Error(MessageId.DirSyncDitSync, 
                    String.Format("DIT Sync Fail : Sync ID: {0}, Message: {1}",_syncId.ToString(), r.message));
              }
            }
            else
            {
              Logger.Instance.Info(MessageId.DirSyncDitSync, " Skip sync {0} ", _syncId.ToString());
              passCompleted = true;
            }
          }

        }
        finally
        {
          // ClearState runs even when the pass throws. After the first completed pass _isFirstRun is
          // false, so later passes are full syncs only when forced.
          bool wasFirstRun = _isFirstRun;
          ClearState();
          // Only _isFirstRun is restored; the force flag and counters stay cleared, and the next
          // configuration read reloads the flag from the cloud.
          if (!passCompleted)
          {
            _isFirstRun = wasFirstRun;
          }
        }
      }

      private void ClearState()
      {
        // Resets per-pass state only. The guids cache survives between passes, and the emptied
        // time and host fields are refilled by InitDitSyncConfiguration before the next Sync reads
        // them.
        _forceDitFullSync = 0;
        _SyncNum = 0;
        _PackageSize = 0;
        _ldifHandler.Reset();
         _isFirstRun = false;
        _syncId = Guid.Empty;
        _lastDitSyncTime = string.Empty;
        _lastDitHost = string.Empty;
      }

      // expect to run just at the first time DirSync run
      // after that, the configuration is refreshed by every DIT Sync
      private bool IsFirstTimeGetConfig()
      {
         return _isFirstGetConfig;
      }

      private void FinishDitForceSync()
      {
         // Clears the flag in memory only; the cloud sends its own value again on the next
         // configuration read.
         _forceDitFullSync = 0;
      }

      bool CheckReallyDeleted(Guid guid)
      {
        // Binds to the object by GUID on the selected replica and runs a base search with the
        // container filter. It returns true when nothing matches (gone, or no longer matching the
        // filter) or for the extended error checked below. Any other directory error is logged and
        // rethrown, which aborts the pass.
        string path = "<None>";
        using (DirSyncSearcher ds = new DirSyncSearcher())
        {
          path = ADUtil.Guid2Path(guid,_selectedReplica);
          Logger.Instance.Debug("check whether it's deleted really. path={0}", path);
          using (DirectoryEntry directoryEntry = new DirSyncEntry(path))
          {
            ds.SearchRoot = directoryEntry;
            ds.Filter = containerFilter;
            ds.SearchScope = SearchScope.Base;
            ds.PropertiesToLoad.AddRange(new[] { "distinguishedName" });
            ds.CacheResults = false;
            try
            {
              SearchResult sr = ds.FindOne();
              return (sr == null);
            }
            catch (DirectoryServicesCOMException e)
            {
              // the object has been really deleted.
              if (e.ExtendedError == 0x208D)
              {
                return true;
              }

              string msg = string.Format("CheckReallyDeleted: Guid: {0} Path:{1}:", guid, path);
              Logger.Instance.Error(MessageId.DirSyncDitDeleteCheckFail, msg + "{0}", ExceptionToString(e));
              throw;
            }
          }

        }
      }

      private bool NeedFullSync()
      {
        // True on every pass until one completes, and on any pass the cloud has forced.
        return _isFirstRun || CheckForceDitSync();
      }

        private string containerFilter = String.Empty;
        private void HandleSearchResult(SearchResultCollection results, string searchRoot)
        {
            // First classifies each search result against the guids cache. On incremental passes
            // it then finds deleted containers by rescanning the tree up to the committed USN.
            int containerAdd = 0, containerMod = 0, containerDel = 0;
            long addCost = 0, delCost = 0, modCost = 0;
            long costStart = DateTime.Now.Ticks / 10000;

            foreach (SearchResult r in results)
            {
              ResultPropertyCollection props = r.Properties;
              // isDeleted attribute mentioned in http://msdn.microsoft.com/en-us/library/cc223204(PROT.10).aspx

              string dn = ADUtil.GetDN(r);

                ResultPropertyValueCollection objectGuids = props["objectGUID"];
                // An entry without exactly one objectGUID cannot be keyed in the cache, so it is
                // skipped with a warning.
                if (objectGuids.Count != 1)
                {
                    Logger.Instance.Warn(MessageId.DirSyncDitObjectGUIDUnexpected, "{0} GUIDs for {1}", objectGuids.Count, r.Path);
                    continue;
                }

                Guid guid = new Guid((byte[])objectGuids[0]);
                // An unknown GUID becomes an add entry and is cached with the false flag. A known
                // GUID becomes a modify entry only when its parent GUID is also cached; a
                // container whose parent is not in the cache produces no entry.
                if (!guids.Contains(guid))
                {
                    guids.Add(guid, false); // container and add flag
                    _ldifHandler.OutputEntry(r, true);
                    _SyncNum++;
                    containerAdd++;
                    // Each cost adds the milliseconds since the previous entry finished; costStart
                    // is reset after every entry below.
                    addCost += DateTime.Now.Ticks / 10000 - costStart;
                }
                else
                {
                    // figure out parent guid.
                    ResultPropertyValueCollection parentGuids = props[ParentGuidAttr];
                    if (parentGuids != null && (parentGuids.Count > 0))
                    {
                        Guid parentGuid = new Guid((byte[])parentGuids[0]);
                        if (guids.Contains(parentGuid))
                        {
                            _ldifHandler.OutputEntry(r, false);
                            _SyncNum++;
                            containerMod++;
                            modCost += DateTime.Now.Ticks / 10000 - costStart;
                        }
                    }
                }
                costStart = DateTime.Now.Ticks / 10000;
            }

          // Deletion detection runs only on incremental passes; a full pass has just rebuilt the
          // cache from scratch.
          if (!NeedFullSync())
          {
            // Example: with USN 12345 the filter becomes "(&" + containerFilter +
            // "(USNChanged<=12345))". Each cached GUID found by this search is marked true.
            string filter = "(&" + containerFilter + "(USNChanged<=" + highestCommittedUSN + "))";
              int numContains = 0;

                using (DirSyncSearcher ds = new DirSyncSearcher())
                {
                  using (DirectoryEntry directoryEntry = new DirSyncEntry(searchRoot))
                    {
                        ds.SearchRoot = directoryEntry;

                        ds.Filter = filter;
                        //set to whole subtree same as sync begine 
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.AddRange(new[] { "objectGUID" });
                        ds.CacheResults = false;
                        ds.ReferralChasing = ReferralChasingOption.None;
                        // A nonzero page size makes the search paged, so the whole subtree can be
                        // returned past the server's per-request limit.
                        ds.PageSize = 10000;

                        using (SearchResultCollection src = ds.FindAll())
                        {
                            foreach (SearchResult r in src)
                            {
                                ResultPropertyCollection props = r.Properties;
                                if(props.Contains("objectGUID"))
                                {
                                  Guid guid = new Guid((byte[]) props["objectGUID"][0]);
                                    
                                    if (guids.Contains(guid))
                                    {
                                        guids[guid] = true;
                                        numContains++;
                                    }
                                }
                            }
                        }
                    }
                }

                Logger.Instance.Info(MessageId.DirSyncDitSync, "highestCommittedUSN: {0}, scaned numContains : {1}", highestCommittedUSN, numContains);

                // whatever reminds is really deleted.
                List<Guid> readlyDeletedGuids = new List<Guid>();
                // whatever reminds is really modified.
                List<Guid> remainingGuids = new List<Guid>();
                // Removals are collected in lists and applied after the loop, because changing a
                // Hashtable while enumerating it throws. A container changed after the USN was
                // read is not found by the search, but CheckReallyDeleted still finds it, so it
                // stays in the cache.
                foreach (DictionaryEntry e in guids)
                {
                    Guid guid = (Guid)e.Key;
                    bool found = (bool)guids[guid];
                    if (!found)
                    {
                        // Each unfound GUID waits DSConfig.ADWaitTime before its own lookup, so
                        // the pass time grows with the number of unfound containers.
                        Thread.Sleep(DSConfig.ADWaitTime);

                        if (CheckReallyDeleted(guid))
                        {
                          readlyDeletedGuids.Add(guid);
                        }
                        else
                        {
                          remainingGuids.Add(guid);
                        }
                    }
                    else
                    {
                      remainingGuids.Add(guid);
                    }
                }

                foreach (Guid guid in readlyDeletedGuids)
                {
                    // Emits a delete entry and drops the GUID from the cache so it is not reported
                    // again.
                    _ldifHandler.OutputDeleted(guid);
                    guids.Remove(guid);
                    _SyncNum++;
                    containerDel++;
                    delCost += DateTime.Now.Ticks / 10000 - costStart;

                  Logger.Instance.Info(MessageId.DirSyncDitSync, 
                    "Removed GUID : {0} {1}", ConnectorUtil.HexString(guid.ToByteArray()), guid);
                }

                // The cache is rebuilt with every flag reset to false, so the next incremental
                // pass starts with nothing marked as found.
                Hashtable tempTable = new Hashtable();
                foreach (Guid guid in remainingGuids)
                {
                  tempTable.Add(guid, false);
                }
                guids = tempTable;
            }

            Logger.Instance.Debug(MessageId.DirSyncDitSync + " Process Add {0} cost {1}, Del {2} cost {3}, Mod {4} cost {5}",
                containerAdd, addCost, containerDel, delCost, containerMod, modCost);
        }

      private DITReturnInformationType SendDitToCloud(byte[] bytes, string lastSyncTime)
      {
          // Compresses, digests, records the sync time and calls UpdateDit with the cookie, both
          // type strings, the force flag, the pass id, the time and the host. Any failure is
          // logged and rethrown to HandleSync.
          try
          {
            //compress ldif
            byte[] cBytes = Compress(bytes);

            _PackageSize = cBytes.Length;

            //compute message digest
            string md = ComputeDigest(cBytes);

            // Set here, before the call, so the value sent matches the one passed in; ClearState
            // empties it after the pass.
            _lastDitSyncTime = lastSyncTime;

            return ConnectorWS.Instance.UpdateDit(ServiceType.dirSync, cBytes, _domain, Config.OrganizationIdentifier, 
              storedCookies, md, _ditCheckSumType, _ditCompressionType, _forceDitFullSync, _syncId.ToString(),
              _lastDitSyncTime, _lastDitHost);
          }
          catch (Exception e)
          {
              Logger.Instance.Error(thisMsgId,"Failt to update DIT: {0}", ExceptionToString(e));
              throw;
          }
      }

      private byte[] Compress(byte[] input)
      {        
        // The comparison is exact and case-sensitive, so "GZIP" would leave the bytes
        // uncompressed.
        if (!string.IsNullOrEmpty(_ditCompressionType) && _ditCompressionType.Equals("gzip"))
        {
          using (MemoryStream originalFileStream = new MemoryStream(input))
          using (MemoryStream compressedFileStream = new MemoryStream())
          {
            // The GZipStream is closed inside this call, which writes the gzip footer before
            // ToArray reads the buffer; MemoryStream.ToArray still works after the stream is
            // closed.
            Compress(originalFileStream, compressedFileStream);
            return compressedFileStream.ToArray();
          }                          
        }
        else
        {
          return input;
        }
      }

      void Compress(Stream originalStream, Stream compressToStream)
      {
        // Disposing the GZipStream also closes compressToStream. Input is copied in 8192-byte
        // chunks until Read returns 0.
        using (GZipStream compressionStream = new GZipStream(compressToStream, CompressionMode.Compress))
        {
          int read;
          byte[] bytesToCompress = new byte[8192];
          while ((read = originalStream.Read(bytesToCompress, 0, 8192)) > 0)
          {
            compressionStream.Write(bytesToCompress, 0, read);
          }
          compressionStream.Close();
        }

      }
      string ComputeDigest(byte[] inputBytes)
      {
        // The digest covers the compressed bytes, so it must be checked before decompressing; it
        // is null unless the type is exactly "md5".
        string hexMD5 = null;
        if (!string.IsNullOrEmpty(_ditCheckSumType) && _ditCheckSumType.Equals("md5"))
        {
          using (MD5 md5 = MD5.Create())
          {
            byte[] hash = md5.ComputeHash(inputBytes);
            hexMD5 = ConnectorUtil.HexString(hash);
          }
        }
        return hexMD5;
      }

      string GetFilter()
      {
        // Starts from five fixed container classes and reads every classSchema entry from the
        // schema naming context. It adds each class whose possibleInferiors include user or group,
        // so any class that can hold users or groups counts as a container.
        List<string> containerClses = new List<string>();
            containerClses.Add("container");
            containerClses.Add("organizationalunit");
            containerClses.Add("country");
            containerClses.Add("locality");
            containerClses.Add("organization");
            string dn = GetSchemaContext();

          using (DirectorySearcher ds = new DirectorySearcher())
          {
            using (DirectoryEntry directoryEntry = new DirectoryEntry("LDAP://" + dn))
            {
              ds.SearchRoot = directoryEntry;

              ds.Filter = "(objectClass=classSchema)";
              ds.SearchScope = SearchScope.Subtree;
              ds.PageSize = 1000;
              ds.PropertiesToLoad.AddRange(new[] { "lDAPDisplayName", "possibleInferiors" });

              using (SearchResultCollection src = ds.FindAll())
              {
                foreach (SearchResult r in src)
                {
                  string ldapName = ((string)r.Properties["ldapDisplayName"][0]).ToLower();
                  if (!containerClses.Contains(ldapName) && r.Properties.Contains("possibleInferiors"))
                  {
                    ResultPropertyValueCollection inferiors = r.Properties["possibleInferiors"];
                    foreach (string inferiorName in inferiors)
                    {
                      string inf = inferiorName.ToLower();
                      //check to prevent add more of the same class name
                      if (!containerClses.Contains(ldapName))
                      {
                          if (inf.Equals("user") || inf.Equals("group"))
                          {
                              containerClses.Add(ldapName);
                          }
                      }
                    }
                  }
                }
              }
            }
          }

          string filter = "(&(&(|";

          foreach (string s in containerClses)
          {
            filter = filter + "(objectclass=" + s + ")";
          }

          // Example with two classes:
          // "(&(&(|(objectclass=container)(objectclass=organizationalunit))(objectCategory=*))(!(isCriticalSystemObject=TRUE)))".
          return filter + ")(objectCategory=*))(!(isCriticalSystemObject=TRUE)))";
      }

      internal static bool IsObjectDeleted(ResultPropertyCollection props)
      {
        // Returns the first isdeleted value as a bool, or false when the attribute is absent.
        bool retVal = false;
        if (props.Contains(IsDeletedAttr))
        {
          foreach (var val in props[IsDeletedAttr])
          {
            retVal = (bool)val;
            break;
          }
        }
        return retVal;
      }
      internal static string GetSchemaContext()
      {
          // Null when the machine is not in a domain or RootDSE lacks the attribute.
          return GetRootDseAttr(SchemaNameAttr);
      }
      private static string GetRootDseAttr(string attr)
      {
          return GetRootDseAttr("LDAP://RootDSE", attr);
      }

      private static string GetRootDseAttr(string rootPath, string attr)
      {
          // check if is Ad user.
          Boolean adUser = false;
          // Returns null before touching RootDSE when IsAdUser is false or throws.
          try
          {
              adUser = IsAdUser();
              if (!adUser) return null;
          }
          catch (Exception)
          {
              return null;
          }
          

          // the attribute is nul, so just return without performing anything.
          if (attr == null) return null;

          using (DirectoryEntry rootDse = new DirectoryEntry(rootPath))
          {
              PropertyCollection properties = rootDse.Properties;

              // get context path. e.g. DC=company,Dc=COM
              string value = null;
              if (properties != null)
              {
                  if (properties.Contains(attr))
                  {
                      // Only the first value of the attribute is returned; a missing attribute
                      // gives null.
                      value = (string)properties[attr][0];
                  }
              }

              return value;
          }
      }

        internal static Boolean IsAdUser()
        {
            // Domain.GetCurrentDomain throws when no domain can be found, and GetRootDseAttr
            // catches that.
            System.DirectoryServices.ActiveDirectory.Domain objDomain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain();
            return !(objDomain == null);
        }

        internal static string Domain2Dn(string domain)
      {

        if (domain == null) return null;
        
        // Same conversion as Domain2DN; for example "sales.corp" gives "DC=sales,DC=corp".
        return "DC=" + domain.Replace(".", ",DC=");
      }

      private static string ExceptionToString(Exception e)
      {
        // Only the outer message and stack trace are included; inner exceptions are not appended.
        return "\nMessage: " + e.Message + "\nStackTrace: " + e.StackTrace;
      }

      // HashTable<guid of object : isFouded>
      Hashtable guids = new Hashtable();

      /// <summary>
      /// Lowercase attribute names used as keys into search result property collections.
      /// </summary>
      internal const string IsDeletedAttr = "isdeleted";
      /// <summary>
      /// Read in HandleSearchResult to decide whether a known container produces a modify entry.
      /// </summary>
      internal const string ParentGuidAttr = "parentguid";
      const string SchemaNameAttr = "schemaNamingContext";

    }
}
