/*
 * Writes a skin archive holding a Dialog\Message section with a colour and a text. A second
 * SkinManager then reads it back from path + ".fat" and looks components up by backslash path.
 * CreateSkinArchive gets the path without an extension, while LoadSkin needs the ".fat" file. A
 * missing component gives null from the indexer, and LoadComponentValue returns the given default
 * instead.
 */
using System;
using System.IO;
using Color = Android.Graphics.Color;
using NorreRex.UI.ControlLayer.Skinning;
using Xunit;

namespace NorreRex.Tests
{
    public class SkinManagerTests
    {
        [Fact]
        public void ComponentsWrittenToASkinArchiveLoadBackByPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), "skin" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "meSkinTI");
            try
            {
                using (SkinManager writer = new SkinManager())
                {
                    writer.CreateSkinArchive(path, "TI", false);
                    SkinSection dialog = new SkinSection { Name = "Dialog" };
                    SkinSection message = new SkinSection { Name = "Message" };
                    dialog.Sections.Add(message);
                    writer.Skin.Sections.Add(dialog);
                    // StoreValueName joins section and component names with underscores, while
                    // lookups use the backslash path of section names plus the component's Name.
                    writer.AddComponent(new SkinComponent { Name = "color_A", StoreValueName = "Dialog_Message_color_A", Kind = SkinComponentType.Color }, message, Color.Teal);
                    writer.AddComponent(new SkinComponent { Name = "txt_title", StoreValueName = "Dialog_Message_txt_title", Kind = SkinComponentType.Text }, message, "Sync");
                }

                // The archive is read only after the writer's using block has ended.
                using (SkinManager reader = new SkinManager())
                {
                    reader.LoadSkin(path + ".fat", false, true);
                    Assert.Equal("TI", reader.Skin.Name);
                    Assert.Equal(Color.Teal, (Color)reader["Dialog\\Message\\color_A"]);
                    // Section names match without regard to case.
                    Assert.Equal("Sync", reader["DIALOG\\message\\txt_title"]);
                    Assert.Null(reader["Dialog\\Message\\txt_missing"]);
                    // The section "Nowhere" does not exist, so the third argument comes back
                    // instead of null.
                    Assert.Equal("fallback", reader.LoadComponentValue("Dialog\\Nowhere\\txt_title", false, "fallback"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
