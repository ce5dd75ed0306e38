/*
 * Finds plugin assemblies under the application's base directory and creates instances of the
 * types they contain. LoadedAssemblies loads every .dll in the Plugins folder once, under a lock,
 * and keeps the list. FindAndCreateTypeInstances scans those assemblies for concrete types
 * assignable to T and caches the created objects per T, so later calls for the same T return the
 * same instances. FindAssembly has the shape of an AppDomain assembly-resolve handler and looks
 * for the requested name in the plugins folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;


namespace Calranex.GarvaZo.Identity.DirSync.Common.Plugins
{
	public class DynamicLoader
	{
		private static readonly Dictionary<string, object> LoadedPlugins = new Dictionary<string, object>();
		private static readonly Dictionary<System.Type, IEnumerable<object>> CachedPluginStuffs = new Dictionary<System.Type, IEnumerable<object>>();
		
		private static List<Assembly> _loadedAssemblies;
		private static object _lock4Assemblies = new object();

		public static string GetPluginFolder()
		{
			string rootFolder = AppDomain.CurrentDomain.BaseDirectory;
			return Path.Combine(rootFolder, "plugins");
		}

		public static Assembly FindAssembly(object sender, ResolveEventArgs args)
		{
			string pluginFolder = GetPluginFolder();
			// Only the simple name before the first comma is used, so "Foo, Culture=neutral"
			// becomes plugins\Foo.dll. Returning null leaves the name unresolved.
			string path = Path.Combine(pluginFolder, args.Name.Split(',')[0]) + ".dll";
			if (!File.Exists(path))
			{
				return null;
			}
			return Assembly.LoadFrom(path);
		}

		public static IEnumerable<T> FindAndCreateTypeInstances<T>()
		{
			if (LoadedAssemblies == null)
			{
				return null;
			}
			if(CachedPluginStuffs.ContainsKey(typeof(T)))
			{
				return CachedPluginStuffs[typeof(T)].Cast<T>();
			}

			// Each matching type needs a public parameterless constructor, because
			// Activator.CreateInstance(Type) is used.
			var theTs = new List<T>();
			foreach (var considerAssembly in LoadedAssemblies)
			{
				foreach (var considerType in considerAssembly.GetTypes())
				{
					// Abstract types and interfaces that match T are skipped.
					if (typeof(T).IsAssignableFrom(considerType) && !considerType.IsAbstract && !considerType.IsInterface)
					{
						var theT = (T)System.Activator.CreateInstance(considerType);
						theTs.Add(theT);
					}
				}
			}
			CachedPluginStuffs.Add(typeof(T), theTs.Cast<object>());
			return theTs;
		}

		private static IEnumerable<Assembly> LoadedAssemblies
		{
			get 
			{
				lock (_lock4Assemblies)
				{
					// The list is assigned before loading, so a missing folder still leaves a
					// cached empty list and the folder is never scanned again.
					if (_loadedAssemblies != null)
					{
						return _loadedAssemblies;
					}
					else
					{
						_loadedAssemblies = new List<Assembly>();
					}

					string rootFolder = AppDomain.CurrentDomain.BaseDirectory;
					string pluginFolder = Path.Combine(rootFolder, "Plugins");
					var dir = new DirectoryInfo(pluginFolder);
					if (!dir.Exists)
					{
						return _loadedAssemblies;
					}

					foreach (var considerFile in dir.GetFiles())
					{
						// The extension check ignores case. Files that are not valid .NET
						// assemblies raise BadImageFormatException and are skipped.
						var ext = considerFile.Extension.ToLower();
						if (ext != ".dll")
						{
							continue;
						}
						Assembly considerAssembly;
						try
						{
							considerAssembly = Assembly.LoadFrom(considerFile.FullName);
						}
						catch (BadImageFormatException)
						{
							continue;
						}
						_loadedAssemblies.Add(considerAssembly);
					}
				}
				return _loadedAssemblies;
			}
		}
	}
}
