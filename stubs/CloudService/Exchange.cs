// Stand-in for the cloud sync service (not the real service): service commands, sync tasks and
// the message exchange with connectors.
// A full or incremental sync command queues one task per bound domain; exchangeMessages hands the
// next one to a polling dirSync connector (the one the domain was bound through, if any) as a
// RunSynchronizationQueryMessage, acks each payload chunk (QueryResponseMessage) the connector
// sends back, and ends the task with a ResultCodeMessage. The end cookie of a finished sync starts the next incremental one.
using System;
using System.Collections.Generic;
using System.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.Stubs.CloudService
{
    sealed class SyncTask
    {
        public string Id;
        public string Domain;
        public bool Full;
        public Connector Connector;       // null while queued
        public EventInformationType Event;
        public int Packages;
        public long PayloadBytes;
        public byte[] Cookie;
        public string LastHost;
        public uint ChangeCount;
    }

    sealed partial class CloudService
    {
        private const int IdlePollIn = 60;          // seconds until a connector with nothing to do calls again
        private const int BusyPollIn = 1;
        private const int MaxEvents = 50;

        private int messageId;
        private readonly List<SyncTask> queued = new List<SyncTask>();
        private readonly Dictionary<string, SyncTask> running = new Dictionary<string, SyncTask>();
        private readonly List<EventInformationType> events = new List<EventInformationType>();
        private readonly Dictionary<string, SyncTask> lastSync = new Dictionary<string, SyncTask>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, byte[]> boundThrough = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        private ServiceMessageType Message(string taskId, string inResponseTo, object item)
        {
            return new ServiceMessageType
            {
                messageID = (++messageId).ToString(),
                taskID = taskId,
                inResponseTo = inResponseTo,
                Item = item
            };
        }

        private static ReturnInformationWithLogType Info(ReturnCode code)
        {
            return new ReturnInformationWithLogType { code = code };
        }

        /// <summary>
        /// A connector's new session: what it had under way in an earlier one is abandoned, and a
        /// secret reset not yet committed is offered again.
        /// </summary>
        private void ConnectorLoggedIn(Connector c, string version)
        {
            c.LastContact = Now();
            c.Status = ConnectorStatus.NORMAL;
            if (!string.IsNullOrEmpty(version))
            {
                c.AppVersion = version.Substring(version.LastIndexOf(':') + 1);
            }
            AbandonTasksOf(c, "Connector logged in again");
            c.Outbox.Clear();
            if (c.PendingSecret != null)
            {
                QueueSecretReset(c);
            }
        }

        private void QueueSecretReset(Connector c)
        {
            c.ResetTaskId = Guid.NewGuid().ToString("N");
            c.Outbox.Enqueue(Message(c.ResetTaskId, null, new TwoPCMessage
            {
                state = TwoPCPhases.init,
                Item = new ResetPasswordMessage { user = c.User, sharedSecret = c.PendingSecret }
            }));
        }

        private void AbandonTasksOf(Connector c, string why)
        {
            foreach (SyncTask t in running.Values.Where(x => x.Connector == c).ToList())
            {
                End(t, ReturnCode.aborted, why);
            }
        }

        private void End(SyncTask t, ReturnCode code, string message)
        {
            running.Remove(t.Id);
            queued.Remove(t);
            t.Event.endTime = Now();
            t.Event.endTimeSpecified = true;
            t.Event.eventState.phase = "done";
            t.Event.result = new ReturnInformationType { code = code, message = message };
            if (code == ReturnCode.success)
            {
                lastSync[t.Domain] = t;
            }
            Program.Log("task {0} ({1}) ended: {2} {3}", t.Id, t.Domain, code, message);
        }

        #region commands

        /// <summary>
        /// ENABLE, DISABLE, PAUSE set the service mode. DO_FULL_SYNC and DO_INCR_SYNC (in ENABLED
        /// mode) queue a sync of each bound domain that has none queued or running. Cancel ends the
        /// syncs queued or running (a running one's connector is sent an AbandonMessage); Override
        /// marks a running sync's held-back deletions as allowed.
        /// </summary>
        public ReturnInformationType sendServiceCommand(ServiceCommandRequestType r)
        {
            Session s = Use(r.sessionID, r.organizationId, true);
            if (r.Item is ServiceCommand)
            {
                switch ((ServiceCommand)r.Item)
                {
                    case ServiceCommand.ENABLE:
                        config.serviceMode = ServiceMode.ENABLED;
                        return Ok();
                    case ServiceCommand.DISABLE:
                        config.serviceMode = ServiceMode.DISABLED;
                        return Ok();
                    case ServiceCommand.PAUSE:
                        config.serviceMode = ServiceMode.PAUSED;
                        return Ok();
                    default:
                        return QueueSync(s, (ServiceCommand)r.Item == ServiceCommand.DO_FULL_SYNC);
                }
            }
            if (r.Item is DirSyncCommand && (DirSyncCommand)r.Item == DirSyncCommand.Cancel)
            {
                List<SyncTask> tasks = queued.Concat(running.Values).ToList();
                if (tasks.Count == 0)
                {
                    return Fail(ReturnCode.failure, "No sync to cancel");
                }
                foreach (SyncTask t in tasks)
                {
                    if (t.Connector != null)
                    {
                        t.Connector.Outbox.Enqueue(Message(t.Id, null, new AbandonMessage()));
                    }
                    End(t, ReturnCode.aborted, "Cancelled by " + s.User);
                }
                return Ok();
            }
            if (r.Item is DirSyncCommand)
            {
                List<SyncTask> held = running.Values.Where(t => t.Event.Item is DirSyncEventInformationType).ToList();
                if (held.Count == 0)
                {
                    return Fail(ReturnCode.failure, "No sync holds back deletions");
                }
                foreach (SyncTask t in held)
                {
                    DirSyncEventInformationType d = (DirSyncEventInformationType)t.Event.Item;
                    d.deleteThresholdOverrideRequested = true;
                    d.deleteThresholdOverrideRequestedSpecified = true;
                }
                return Ok();
            }
            return Fail(ReturnCode.failure, "No command");
        }

        private ReturnInformationType QueueSync(Session s, bool full)
        {
            if (config.serviceMode != ServiceMode.ENABLED)
            {
                return Fail(ReturnCode.failure, "The service is " + config.serviceMode);
            }
            List<SyncDomain> domains = Domains.OrderBy(d => d.priority).ToList();
            if (domains.Count == 0)
            {
                return Fail(ReturnCode.failure, "No domain bound");
            }
            int added = 0;
            foreach (SyncDomain d in domains)
            {
                if (queued.Concat(running.Values).Any(x => string.Equals(x.Domain, d.domainName, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                SyncTask t = new SyncTask
                {
                    Id = Guid.NewGuid().ToString("N"),
                    Domain = d.domainName,
                    Full = full,
                    Event = new EventInformationType
                    {
                        type = full ? EventType.LDS_FULL_SYNC : EventType.LDS_INCR_SYNC,
                        startTime = Now(),
                        issuer = new Issuer { issuerType = IssuerType.ADMIN, issuerId = s.User },
                        eventState = new EventStateType { phase = "queued" },
                        result = new ReturnInformationType { code = ReturnCode.scheduled }
                    }
                };
                queued.Add(t);
                events.Add(t.Event);
                added++;
            }
            if (events.Count > MaxEvents)
            {
                events.RemoveRange(0, events.Count - MaxEvents);
            }
            return added == 0 ? Fail(ReturnCode.operationInProgress, "A sync of every bound domain is under way") : Ok();
        }

        #endregion

        #region exchange

        /// <summary>
        /// Takes the connector's messages, answers them, hands out what is queued for it (a reset,
        /// an abandon, the next sync), and always ends with a PollInMessage: keep the session and
        /// call again at once while something is under way, else call again later.
        /// </summary>
        public ServiceMessageType[] exchangeMessages(ConnectorMessagesType r)
        {
            Session s = Use(r.sessionID, null, false);
            Connector c = s.Connector;
            List<ServiceMessageType> reply = new List<ServiceMessageType>();
            if (c != null)
            {
                c.LastContact = Now();
                c.Status = ConnectorStatus.NORMAL;
            }
            foreach (ConnectorMessageType m in r.messages ?? new ConnectorMessageType[0])
            {
                Take(c, m, reply);
            }
            bool busy = false;
            if (c != null)
            {
                while (c.Outbox.Count > 0)
                {
                    reply.Add(c.Outbox.Dequeue());
                }
                SyncTask next = queued.FirstOrDefault(t => BoundThrough(t.Domain, c));
                if (c.ServiceType == ServiceType.dirSync && config.serviceMode == ServiceMode.ENABLED
                    && next != null && !running.Values.Any(t => t.Connector == c))
                {
                    Deliver(next, c, reply);
                }
                busy = c.ResetTaskId != null || running.Values.Any(t => t.Connector == c);
            }
            reply.Add(Message(null, null, new PollInMessage { pollIn = busy ? BusyPollIn : IdlePollIn, keepSession = busy }));
            return reply.ToArray();
        }

        /// <summary>
        /// A domain bound from the admin's program on a connector's machine (the connector id it sent
        /// at login) is synced by that connector; any other by the first dirSync connector to call.
        /// </summary>
        private bool BoundThrough(string domain, Connector c)
        {
            byte[] guid;
            return !boundThrough.TryGetValue(domain, out guid) || Same(guid, c.Guid);
        }

        private void Take(Connector c, ConnectorMessageType m, List<ServiceMessageType> reply)
        {
            SyncTask t = null;
            if (m.taskID != null)
            {
                running.TryGetValue(m.taskID, out t);
            }
            ReturnInformationWithLocalizableLogsType info = m.connectorInformation;
            string text = info == null || info.messages == null ? null : string.Join("; ", info.messages.Select(x => x.defaultMessage));

            if (m.Item is PollMessage)
            {
                foreach (TaskInformationType ti in ((PollMessage)m.Item).taskInformation ?? new TaskInformationType[0])
                {
                    SyncTask p;
                    if (ti.taskID != null && running.TryGetValue(ti.taskID, out p) && ti.percentCompleteSpecified)
                    {
                        p.Event.eventState.mainProcessProgress = (int)ti.percentComplete;
                    }
                }
            }
            else if (m.Item is LocalizableLogMessages)
            {
                AddLogs(c == null ? null : c.User, (((LocalizableLogMessages)m.Item).message ?? new LocalizableLogMessage[0]).Select(x => new LogMessage { level = x.level, message = x.defaultMessage }));
            }
            else if (m.Item is AbandonMessage)
            {
                if (t != null)
                {
                    End(t, ReturnCode.aborted, "Abandoned by the connector");
                }
            }
            else if (m.Item is ResultCodeMessage)
            {
                if (t != null)
                {
                    End(t, info == null ? ReturnCode.failure : info.code, text ?? (info == null ? null : info.serviceCode));
                }
            }
            else if (m.Item is TwoPCMessage)
            {
                TwoPCMessage two = (TwoPCMessage)m.Item;
                if (c != null && m.taskID != null && m.taskID == c.ResetTaskId)
                {
                    if (two.state == TwoPCPhases.ready)
                    {
                        c.Secret = c.PendingSecret;
                        reply.Add(Message(m.taskID, m.messageID, new TwoPCMessage { state = TwoPCPhases.commit }));
                        Program.Log("connector {0}: new secret committed", c.User);
                    }
                    c.PendingSecret = null;
                    c.ResetTaskId = null;
                }
            }
            else if (m.Item is DirSyncConnectorMessageType)
            {
                object item = ((DirSyncConnectorMessageType)m.Item).Item;
                if (item is QueryResponseMessage)
                {
                    Chunk(t, m, (QueryResponseMessage)item, reply);
                }
                else if (item is DeleteThresholdExceededMessage && t != null)
                {
                    t.Event.Item = new DirSyncEventInformationType
                    {
                        numToBeDeleted = ((DeleteThresholdExceededMessage)item).totalDelete,
                        numToBeDeletedSpecified = true
                    };
                }
            }
        }

        /// <summary>
        /// One payload chunk: acked while more are to come, the task ended with the connector's code
        /// on the last (success) or on a failure.
        /// </summary>
        private void Chunk(SyncTask t, ConnectorMessageType m, QueryResponseMessage q, List<ServiceMessageType> reply)
        {
            if (t == null)
            {
                reply.Add(new ServiceMessageType
                {
                    messageID = (++messageId).ToString(), taskID = m.taskID, inResponseTo = m.messageID,
                    serviceInformation = Info(ReturnCode.noSuchTask), Item = new ResultCodeMessage()
                });
                return;
            }
            t.Packages++;
            t.PayloadBytes += q.payload == null ? 0 : q.payload.Length;
            t.Cookie = q.cookie ?? t.Cookie;
            t.LastHost = q.lastHost ?? t.LastHost;
            t.ChangeCount = q.changeCount;
            t.Event.eventState.phase = "uploading";
            t.Event.eventState.mainUploadProgress = t.Packages;

            ReturnCode code = m.connectorInformation == null ? ReturnCode.success : m.connectorInformation.code;
            ServiceMessageType answer;
            if (code == ReturnCode.clientReceivedPartialResponseMessage)
            {
                answer = Message(t.Id, m.messageID, new PollInMessage { pollIn = 0, keepSession = true });
                answer.serviceInformation = Info(ReturnCode.success);
            }
            else
            {
                End(t, code, code == ReturnCode.success
                    ? t.Packages + " package(s), " + t.PayloadBytes + " bytes, " + t.ChangeCount + " change(s)"
                    : "Upload failed");
                answer = Message(t.Id, m.messageID, new ResultCodeMessage());
                answer.serviceInformation = Info(code);
            }
            reply.Add(answer);
        }

        /// <summary>
        /// Hands the task to the connector as a RunSynchronizationQueryMessage built from the
        /// configuration: the domain's bases and object selection, the mapped attributes, the cookie
        /// of the domain's last finished sync for an incremental one, the connector's hosts.
        /// </summary>
        private void Deliver(SyncTask t, Connector c, List<ServiceMessageType> reply)
        {
            SyncDomain d = Domains.FirstOrDefault(x => string.Equals(x.domainName, t.Domain, StringComparison.OrdinalIgnoreCase));
            if (d == null)
            {
                End(t, ReturnCode.failure, "Domain no longer bound");
                return;
            }
            queued.Remove(t);
            running[t.Id] = t;
            t.Connector = c;
            t.Event.connector = c.ToWeb();
            t.Event.eventState.phase = "running";
            t.Event.result = new ReturnInformationType { code = ReturnCode.operationInProgress };

            DirSyncConfiguration dirSync = DirSync;
            string[] bases = d.domainSyncPolicy != null && d.domainSyncPolicy.@base != null && d.domainSyncPolicy.@base.Length > 0
                ? d.domainSyncPolicy.@base
                : new[] { string.Join(",", d.domainName.Split('.').Select(x => "DC=" + x)) };
            List<string> filters = (d.domainSyncPolicy == null || d.domainSyncPolicy.objectSelectionCriteria == null
                    ? new ObjectSelectionCriteria[0] : d.domainSyncPolicy.objectSelectionCriteria)
                .Where(o => o.enabled)
                .Select(o => string.IsNullOrEmpty(o.filter) ? "(objectClass=" + o.objectType + ")" : o.filter)
                .ToList();
            List<string> attributes = new List<string> { "objectGUID", "objectClass" };
            List<string[]> paired = new List<string[]>();
            foreach (Mapping mapping in (dirSync.attributeMapping ?? new AttributeMapping[0]).SelectMany(a => a.mapping ?? new Mapping[0]))
            {
                List<string> named = new List<string>();
                if (mapping.ItemElementName == ItemChoiceType.fromExpr)
                {
                    Check(mapping.Item, named);
                }
                else if (!string.IsNullOrEmpty(mapping.Item))
                {
                    named.Add(mapping.Item);
                }
                attributes.AddRange(named.Where(a => !attributes.Contains(a, StringComparer.OrdinalIgnoreCase)));
                if (named.Count > 1)
                {
                    paired.Add(named.ToArray());
                }
            }
            List<Host> hosts = (dirSync.dirSyncConnectorConfiguration ?? new DirSyncConnectorConfiguration[0])
                .Where(x => Same(x.connectorId, c.Guid) && x.host != null)
                .SelectMany(x => x.host).ToList();
            if (hosts.Count == 0 && !string.IsNullOrEmpty(d.ldsHost))
            {
                hosts.Add(new Host { host = d.ldsHost, port = (ushort)(d.ldsPortSpecified ? d.ldsPort : 389), priority = 1 });
            }
            SyncTask previous;
            lastSync.TryGetValue(t.Domain, out previous);

            RunSynchronizationQueryMessage q = new RunSynchronizationQueryMessage
            {
                domainName = d.domainName,
                domain = d,
                @base = bases[0],
                syncBases = bases,
                filter = filters.Count == 0 ? "(objectClass=*)" : filters.Count == 1 ? filters[0] : "(|" + string.Concat(filters) + ")",
                scope = LdapSearchScope.Subtree,
                attribute = attributes.ToArray(),
                pairedAttrs = paired.Count == 0 ? null : paired.ToArray(),
                cookie = t.Full || previous == null ? null : previous.Cookie,
                lastHost = previous == null ? null : previous.LastHost,
                flag = new[] { OperationalFlags.OrderByTreeStructure },
                preferredHost = hosts.Count == 0 ? null : hosts.ToArray(),
                pluginConfigurations = Encoded(dirSync.pluginConfigurations),
                deleteThreshold = dirSync.deleteThreshold,
                deleteThresholdSpecified = dirSync.deleteEnabled && dirSync.deleteThresholdSpecified,
                numBytesPerFragment = 512 * 1024,
                reportProgressIn = 30,
                version = 3,
                digestAlgorithm = "SHA256"
            };
            reply.Add(Message(t.Id, null, new DirSyncServiceMessageType { Item = q }));
            Program.Log("task {0}: {1} sync of {2} to {3}", t.Id, t.Full ? "full" : "incremental", t.Domain, c.User);
        }

        #endregion

        /// <summary>
        /// A connector that was in touch and has not called for two idle poll intervals missed once,
        /// for four or more it missed several times.
        /// </summary>
        private static ConnectorStatus Missed(Connector c)
        {
            if (c.Status != ConnectorStatus.NORMAL || !c.LastContact.HasValue)
            {
                return c.Status;
            }
            long silent = (Now() - c.LastContact.Value) / 1000;
            return silent > 4 * IdlePollIn ? ConnectorStatus.MISSED_MULTIPLE_TIMES
                 : silent > 2 * IdlePollIn ? ConnectorStatus.MISSED_ONCE
                 : ConnectorStatus.NORMAL;
        }

        /// <summary>
        /// The service mode, each connector with its last contact, the sync events (queued ones also
        /// as next events) and each domain with a finished sync (this stand-in does not count the
        /// objects in the payloads, so no object counts).
        /// </summary>
        public ServiceInformationResponseType getServiceInformation(ServiceInformationRequestType r)
        {
            Use(r.sessionID, r.organizationId, false);
            List<ConnectorStatusType> status = connectors.Where(c => c.ServiceType == r.serviceType).Select(c => new ConnectorStatusType
            {
                connector = c.ToWeb(),
                lastConnectionTime = c.LastContact ?? 0,
                lastConnectionTimeSpecified = c.LastContact.HasValue,
                appVersion = c.AppVersion,
                status = Missed(c)
            }).ToList();
            List<NextSchedule> next = queued.Select(t => new NextSchedule { type = t.Event.type, time = t.Event.startTime, issuer = t.Event.issuer }).ToList();
            List<object> statistics = lastSync.Values.Select(t => (object)new DirSyncDomainStatistics { domainName = t.Domain }).ToList();
            return new ServiceInformationResponseType
            {
                returnInfo = Ok(),
                serviceInfo = new ServiceInformationType
                {
                    serviceMode = config.serviceMode,
                    connectorStatus = status.Count == 0 ? null : status.ToArray(),
                    eventInformation = events.Count == 0 ? null : events.ToArray(),
                    nextEvent = next.Count == 0 ? null : next.ToArray(),
                    statistics = new ServiceInformationTypeStatistics { Items = statistics.Count == 0 ? null : statistics.ToArray() }
                }
            };
        }
    }
}
