/*
 * Checks what the app in 017_DalviTor ships. Its skin archive must serve the login page's texts,
 * text colour, logo and no-connection message. Its me.config, copied into a temporary Android data
 * folder, must configure SQLite, a "Databases" login path and a localhost Discovery endpoint. The
 * second test changes static state and puts it all back in finally: AndroidHost.DataDirectory,
 * FileSystem.ApplicationContext, Config.LoadFromMEConfig and the cached configuration.
 */
using System;
using System.IO;
using AndroidHost = Android.App.AndroidHost;
using Color = Android.Graphics.Color;
using NorreRex.Configuration;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Skinning;
using Xunit;

namespace NorreRex.Tests
{
    /// <summary>What Touch Mobile reads at start: the skin archive in its Assets and its settings file.</summary>
    public class DalviTorAssetsTests
    {
        static string AppFolder()
        {
            // Climbs from the test binary folder toward the root. GetDirectoryName returns null at
            // the root, which ends the loop and leads to DirectoryNotFoundException.
            for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
                if (Directory.Exists(Path.Combine(dir, "017_DalviTor"))) return Path.Combine(dir, "017_DalviTor");
            throw new DirectoryNotFoundException("017_DalviTor");
        }

        [Fact]
        public void ShippedSkinServesTheLoginPage()
        {
            using (SkinManager skin = new SkinManager())
            {
                // As SplashScreen loads it: read-only, from the .fat path.
                skin.LoadSkin(Path.Combine(AppFolder(), "Assets", "meSkinTI.fat"), false, true);
                Assert.Equal("Company", skin[@"PageBase\pLogin\Text\txt_Company"]);
                Assert.Equal("Log In", skin[@"PageBase\pLogin\btn_Login\txt_ButtonText"]);
                // The indexer returns object, so the colour must be cast before it is compared.
                Assert.Equal(Color.Black, (Color)skin[@"PageBase\pLogin\Color\color_Text"]);
                Assert.IsType<Android.Graphics.Bitmap>(skin[@"Common\Headers\Images\img_LoginLogo"]);
                Assert.StartsWith("No connection", (string)skin[@"PageBase\pLogin\Dialog\txt_MessageNoConnection"]);
            }
        }

        [Fact]
        public void ShippedSettingsFileConfiguresSQLiteAndDiscovery()
        {
            // Provisioned into the app's data folder, where FileSystem.GetConfigPath looks.
            string data = Path.Combine(Path.GetTempPath(), "dalvitor" + Guid.NewGuid().ToString("N"));
            string oldData = AndroidHost.DataDirectory;
            Directory.CreateDirectory(Path.Combine(data, "app_data"));
            // File.Copy throws if the target exists; the Guid-named data folder keeps it new on
            // every run.
            File.Copy(Path.Combine(AppFolder(), "me.config"), Path.Combine(data, "app_data", "me.config"));
            try
            {
                AndroidHost.DataDirectory = data;
                FileSystem.ApplicationContext = Android.App.Application.Context;
                Config.LoadFromMEConfig = true;
                // Clearing after setting the flags makes the next Config read load the copied file
                // instead of a cached configuration.
                ConfigurationManager.ClearConfiguration();

                Assert.Equal(DataLayerTypes.SQLite, (DataLayerTypes)Config.GetIntegerValue("DBType"));
                Assert.Equal("Databases", Config.GetSettingValue("LoginDBPath"));
                Assert.Contains(ConfigurationManager.GetConfiguration().Endpoints, e => e.Name == "Discovery" && e.Address.StartsWith("http://localhost"));
            }
            finally
            {
                Config.LoadFromMEConfig = false;
                ConfigurationManager.ClearConfiguration();
                FileSystem.ApplicationContext = null;
                AndroidHost.DataDirectory = oldData;
                // The temp data folder is deleted only after AndroidHost points back at the old
                // data directory.
                Directory.Delete(data, true);
            }
        }
    }
}
