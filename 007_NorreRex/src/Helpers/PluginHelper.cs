/*
 * Finds plugin capabilities by scanning DLLs in a plugins folder under the application path and
 * again under the storage path. Each file is loaded through ReflectionHelper by a fixed
 * entry-point type name. Capabilities are gathered either for one plugin type or all of them. A
 * file that fails to load is logged and skipped.
 */
using System;
using NorreRex.Plugin;
using System.Collections.Generic;
using System.IO;
using NorreRex.Enums;

namespace NorreRex.Helpers
{
	public static class PluginHelper
	{
		public static List<PluginCapability> GetAllPlugins(PluginType? _type)
		{
			List<PluginCapability> plugins = new List<PluginCapability>();

			// The folder comes from configuration, with a relative default that is joined to each
			// base path.
			string pluginsFolder = Config.GetSettingValue("PluginsFolder");
			if (pluginsFolder == null)
				pluginsFolder = "Plugins\\";

			string appPathPlugins = Path.Combine(FileSystem.GetApplicationPath(), pluginsFolder);
			plugins.AddRange(GetPlugins(appPathPlugins, _type));

			string appStoragePathPlugins = Path.Combine(FileSystem.GetStoragePath(), pluginsFolder);
			// The second scan is skipped when both paths build the same string, so a shared folder
			// is not listed twice. Paths that differ only in form are still both scanned.
			if (appStoragePathPlugins != appPathPlugins)
			{
				plugins.AddRange(GetPlugins(appStoragePathPlugins, _type));
			}

			return plugins;
		}

		public static List<PluginCapability> GetAllPlugins()
		{
			return GetAllPlugins(null);
		}

		private static List<PluginCapability> GetPlugins(string _appPathPlugins, PluginType? _type)
		{
			List<PluginCapability> plugins = new List<PluginCapability>();

			if (Directory.Exists(_appPathPlugins))
			{
				// Only .dll files directly inside the folder are examined. Subfolders are not
				// searched.
				string[] pluginDirs = Directory.GetFiles(_appPathPlugins, "*.dll");

				foreach (string pluginDir in pluginDirs)
				{
					try
					{
						AbstractPluginEntryPoint pluginEntryPoint = ReflectionHelper.GetClass(pluginDir, "Biome.Plugin.PluginEntryPoint") as AbstractPluginEntryPoint;

						// Assemblies without a matching entry point give null and add nothing.
						if (pluginEntryPoint != null)
						{
							if (_type != null)
							{
								// With a filter, the entry point is asked for that type's
								// capabilities. Without one, the entry point itself is enumerated
								// for every capability.
								List<PluginCapability> pluginCapabilities = pluginEntryPoint.GetCapabilities((PluginType)_type);
								foreach (PluginCapability pluginCapability in pluginCapabilities)
								{
									plugins.Add(pluginCapability);
								}
							}
							else
							{
								foreach (PluginCapability pluginCapability in pluginEntryPoint)
								{
									plugins.Add(pluginCapability);
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Any exception while loading or querying a file is logged as a warning
						// plus the exception, and the scan moves on to the next DLL.
						TraceFileHelper.Warning($"Skipping plugin file {pluginDir} unable to decompose");
						TraceFileHelper.Exception(ex);
						continue;
					}
				}
			}
			return plugins;
		}
	}
}
