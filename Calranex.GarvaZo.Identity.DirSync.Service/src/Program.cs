/*
 * Service entry point: it registers DynamicLoader.FindAssembly for assemblies the runtime cannot
 * resolve, then passes DirSyncService to ServiceBase.Run, which blocks until the service stops.
 */
using System;
using System.ServiceProcess;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
using Calranex.GarvaZo.Identity.DirSync.Service;

[CLSCompliant(true)]
public static class Program
{
    /// <summary> 
    /// The main entry point for the application.
    /// </summary>
    public static void Main()
    {
        ServiceBase[] ServicesToRun = new ServiceBase[] 
        { 
            new DirSyncService() 
        };

        AppDomain.CurrentDomain.AssemblyResolve += DynamicLoader.FindAssembly;

        ServiceBase.Run(ServicesToRun);
    }
}
