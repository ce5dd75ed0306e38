/*
 * Lets outside code build an IDirSyncPluginConfiguration from an id and key/value settings without
 * seeing the internal DirSyncPluginConfiguration type that is returned.
 */
using System;
using System.Collections.Generic;

using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public sealed class DirSyncPluginConfigurationUtil
    {
        public static IDirSyncPluginConfiguration NewConfiguration(String id, IDictionary<String, String> configurations)
        {
            return new DirSyncPluginConfiguration(id, configurations);           
        }
    }
}
