/*
 * Declares a sample plugin entry point with two capabilities and copies this test assembly into a
 * temp plugins folder. A text file posing as a DLL is placed beside it. Settings point the core at
 * that folder. Filtering by InputType must return only the Version capability, and the unfiltered
 * call must return both, so the file that is not an assembly adds nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorreRex.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Plugin;
using Xunit;

namespace Biome.Plugin
{
    /// <summary>A plugin's entry point, as the core looks it up in each plugin assembly.</summary>
    public class PluginEntryPoint : AbstractPluginEntryPoint
    {
        /// <summary>
        /// The capability types are ordinary framework types, and the test only checks which one
        /// comes back for each plugin type.
        /// </summary>
        protected override IEnumerable<PluginCapability> Capabilities => new[]
        {
            new PluginCapability { PluginType = PluginType.Integration, CapabilityType = typeof(Uri) },
            new PluginCapability { PluginType = PluginType.InputType, CapabilityType = typeof(Version) },
        };
    }
}

namespace NorreRex.Tests
{
    [Collection("core settings")]
    public class PluginHelperTests
    {
        [Fact]
        public void PluginAssemblyInThePluginsFolderOffersItsCapabilitiesOfTheAskedType()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nrplugins" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // This test assembly holds the entry point above, so a copy of it under a new name is
            // a working plugin.
            File.Copy(typeof(Biome.Plugin.PluginEntryPoint).Assembly.Location, Path.Combine(folder, "Sample.dll"));
            // The folder also holds a file that fails to load as an assembly, and the counts below
            // show it contributes no capabilities.
            File.WriteAllText(Path.Combine(folder, "NotAPlugin.dll"), "not an assembly");
            LoginManagerTests.UseSqliteSettings(new AppSettingItem { Key = "PluginsFolder", Value = folder });

            List<PluginCapability> inputs = PluginHelper.GetAllPlugins(PluginType.InputType);

            Assert.Equal(typeof(Version), Assert.Single(inputs).CapabilityType);
            // A total of 2 means both capabilities of the one copied assembly are returned when no
            // type is asked for.
            Assert.Equal(2, PluginHelper.GetAllPlugins().Count);
        }
    }
}
