/*
 * Contracts for the directory sync configuration and the context that reads and writes it.
 * IServiceConfiguration holds the schedule, interval and log settings. IDirSyncConfiguration adds
 * the delete threshold and the connector, domain, mapping, notification and plugin settings.
 * IDirSyncContext is the working surface: a caller reads a configuration with GetConfiguration,
 * changes its settable members, and sends it back through SetConfiguration. The same context also
 * handles domains, sync control, dry runs and attribute expression checks.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.Services.Protocols;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IServiceConfiguration
    {
        String Version { get; }
        IOrganization Organization { get; }

        bool FullSyncEnabled { get; set; }
        String FullSyncCronSchedule { get; set; }
        /// <summary>
        /// The interval members are unsigned, so a negative value cannot be expressed at all.
        /// </summary>
        UInt32 IncrementalSyncInterval { get; set; }
        UInt32 IncrementalSyncReportInterval { get; set; }
        UInt32 FailoverInterval { get; set; }
        LogLevel LogLevel { get; set; }
        LogLevel LogLevelToCloud { get; set; }
        Mode ServiceMode { get; }
        IList<IConnectorType> Connectors { get; }

        Int32 AttrExprMetaVersion { get; }
    }

    public interface IDirSyncConfiguration : IServiceConfiguration
    {
        /// <summary>
        /// The switch and the count are separate members, so the count can stay set while the check
        /// is turned off.
        /// </summary>
        bool DeleteThresholdEnabled { get; set; }
        UInt32 DeleteThreshold { get; set; }
        IList<IDirSyncConnectorConfiguration> DirSyncConnectorConfigurations { get; }
        IList<ISyncDomain> Domains { get; }
        IList<IAttributeMapping> AttributeMappings { get; }
        INotificationReceiversConfig NotificationReceiversConfig { get; set; }

        /// <summary>
        /// Keyed by plugin id. Each value also carries its own Id, and its Items hold string
        /// settings.
        /// </summary>
        IDictionary<String, IDirSyncPluginConfiguration> PluginConfigurations { get; }
    }

    public interface IDirSyncDomainStatistics : IStatistics
    {
        String DomainName { get; }
        IList<IObjectCount> ObjectCount { get; }
    }

    public interface IDirSyncPluginConfiguration
    {
        String Id { get; }
        IDictionary<String, String> Items { get; }
    }

    public interface IObjectCount
    {
        String ObjectType { get; }
        /// <summary>
        /// Unsigned. The ObjectCount adapter returns 0 when the web count is below zero.
        /// </summary>
        UInt32 Count { get; }
    }

    public interface ISyncControl
    {
        bool DeleteIsolated { get; set; }
        bool VerifyEmail { get; }
        bool RoomSyncToggle { get; }
    }

    public interface IDirSyncContext : IServiceContext
    {
        void OverrideDeleteThreshold();

        IDirSyncConfiguration GetConfiguration();

        void SetConfiguration(IDirSyncConfiguration configuration);

        IDryRunManager CreateDryRunManager(ISyncDomain syncDomain);

        void CancelSync();

        IList<ISyncDomain> GetDomains();

        void Bind(ISyncDomain domain, bool newBinding);

        void SetDomainPriority(ISyncDomain[] domains);

        ISyncControl GetSyncControl();

        void SetSyncControl(ISyncControl syncControl);

        IAttrExprVerificationResult VerifyAttrExpr(String expression);

        /// <summary>
        /// props holds name/value pairs passed along with the expression. The outcome comes back as
        /// IAttrExprSampleResult.
        /// </summary>
        IAttrExprSampleResult SamplingAttrExpr(String expression, IDictionary<String, String> props);

        IAttributeExprMetaData GetAttrExprMeta();

        void SetInfoLogsToCloud(HashSet<String> logMsgs);
    }
}
