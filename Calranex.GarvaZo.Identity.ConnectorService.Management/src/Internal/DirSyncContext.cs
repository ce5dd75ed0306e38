/*
 * Carries out dirSync service operations by passing each one to the shared ConnectorSession from
 * ServiceContext and translating types in both directions. Outgoing API objects are cast to this
 * library's wrapper classes and turned into web-service types with ToWebService. Responses are
 * wrapped in new API objects, so nothing is cached between calls. Configuration and sync-control
 * edits reach the server only when the matching Set method is called with the object the Get
 * method returned.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Calranex.GarvaZo.Identity.DirSync.Common;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class DirSyncContext : ServiceContext, IDirSyncContext
    {
        /// <summary>
        /// Holds no state of its own; the base class is given ServiceType.dirSync and the session,
        /// and every method works through the inherited session and serviceType.
        /// </summary>
        internal DirSyncContext(ConnectorSession session) : base(ConnectorWebServiceV1.ServiceType.dirSync, session)
        {
        }

        public void OverrideDeleteThreshold()
        {
            // The last argument is the method's own name, read by reflection at run time, so
            // renaming this method changes the string that is sent.
            session.SendServiceCommand(serviceType, ConnectorWebServiceV1.DirSyncCommand.Override, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void CancelSync()
        {
            session.SendServiceCommand(serviceType, ConnectorWebServiceV1.DirSyncCommand.Cancel, System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public IDirSyncConfiguration GetConfiguration()
        {
            // Each call builds a new DirSyncConfiguration over the returned payload; edits to it
            // change nothing on the server until SetConfiguration is called.
            ConfigurationResponseType responseType = this.session.GetConfiguration(serviceType);

            return new DirSyncConfiguration(responseType.configuration);
        }

        public ISyncControl GetSyncControl()
        {
            // Unlike the configuration calls, sync control is fetched without passing serviceType.
            SyncControlResponseType sType = this.session.GetSyncControl();
            return new SyncControl(sType.syncControl);
        }

        public void SetSyncControl(ISyncControl syncControl)
        {
            // Only SyncControl objects made by this library are accepted; other ISyncControl types
            // throw InvalidCastException.
            ConnectorWebServiceV1.SyncControl wsControl = ((SyncControl)syncControl).ToWebService();
            session.SetSyncControl(wsControl);
        }

        public void SetConfiguration(IDirSyncConfiguration configuration)
        {
            // The cast is needed so the hiding ToWebService writes back the edited collections.
            ConfigurationType webService = ((DirSyncConfiguration)configuration).ToWebService();
            this.session.SetConfiguration(serviceType, webService);
        }

        public IDryRunManager CreateDryRunManager(ISyncDomain syncDomain)
        {
            // The dry-run manager is built only from the domain and is not given the session.
            return new DryRunManager(syncDomain);
        }

        public IList<ISyncDomain> GetDomains()
        {
            DomainResponseType domainResponse = session.GetDomains();

            IList<ISyncDomain> syncDomains = new List<ISyncDomain>();
            // A null domain array means no domains, so an empty list is returned.
            if (domainResponse.domains == null)
            {
                return syncDomains;
            }
            // Wrappers keep the response order; a response with three domains gives a list of
            // three in the same order.
            for (int i = 0; i < domainResponse.domains.Length; i++)
            {
                syncDomains.Add(new SyncDomain(domainResponse.domains[i]));
            }
            return syncDomains;
        }

        public void Bind(ISyncDomain domain, bool newBinding)
        {
            // Like SetSyncControl, this throws InvalidCastException for any ISyncDomain that is
            // not a SyncDomain.
            ConnectorWebServiceV1.SyncDomain dom = ((SyncDomain)domain).ToWebService();
            session.Bind(dom, newBinding);
        }

        /// <summary>
        /// Array order sets the priority; domains go out in the order given, and all must be
        /// SyncDomain instances.
        /// </summary>
        public void SetDomainPriority(ISyncDomain[] domains)
        {
            // Two domains give a two-element array in the same order, and an empty array is sent
            // as an empty array; a null argument throws at domains.Length.
            ConnectorWebServiceV1.SyncDomain[] doms = new ConnectorWebServiceV1.SyncDomain[domains.Length];
            int i = 0;
            foreach (var d in domains)
            {
                doms[i] = ((SyncDomain)d).ToWebService();
                i++;
            }
            session.SetDomainPriority(doms);
        }

        public IAttrExprVerificationResult VerifyAttrExpr(string expression)
        {
            VerifyAttrExprResponseType resp = session.VerifyAttrExpr(expression);
            return new AttrExprVerificationResult(resp.result);
        }

        public IAttrExprSampleResult SamplingAttrExpr(string expression, IDictionary<string,string> props)
        {
            SamplingAttrExprResponseType resp = session.SamplingAttrExpr(expression, props);
            return new AttrExprSampleResult(resp.result);
        }

        public IAttributeExprMetaData GetAttrExprMeta()
        {
            GetAttrExprMetaResponseType resp = session.GetAttrExprMeta();
            // Operators and functions come back as separate arrays and are combined into one
            // metadata object.
            return new AttributeMetaData(resp.ops, resp.funcs);
        }

        /// <summary>
        /// Every message gets the same INFO level and the time it is sent; a HashSet input means
        /// duplicates were dropped before this point.
        /// </summary>
        public void SetInfoLogsToCloud(System.Collections.Generic.HashSet<string> logMsgs)
        {
            // Null input sends nothing; an empty set still sends an empty array.
            if (logMsgs == null)
            {
                return;
            }
            List<LogMessage> collectedAndTimedLogInfos = new List<LogMessage>();
            foreach (var logMsg in logMsgs)
            {
                // The clock is read again for each message, so times can differ slightly, and the
                // order follows HashSet enumeration, which is not guaranteed.
                DateTime logMsgTime = DateTime.Now;
                LogMessage logMessage = new LogMessage()
                {
                    message = logMsg,
                    timeSpecified = true,
                    level = ConnectorWebServiceV1.LogLevel.INFO,
                    time = ConnectorUtil.ConvertDateTimeToUtcTime(logMsgTime)
                };
                collectedAndTimedLogInfos.Add(logMessage);
            }
            // All messages go to the session in a single call.
            session.SetLogMessages(collectedAndTimedLogInfos.ToArray());
        }
    }
}
