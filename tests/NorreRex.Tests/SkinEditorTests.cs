/*
 * Runs the skin editor form through creating, saving and reopening a skin without showing its
 * dialogs. Reflection reads the form's private manager and tree fields and calls its private
 * LoadTree, while the test calls the manager steps that the menu commands would call. After
 * reopening, the tree's first node is the skin and its child is the section. The section's
 * children are the two components in the order they were added, and each node is read through its
 * NAME and VALUE cells.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using dalnoNia.InterfaceLayer;
using NorreRex.UI.ControlLayer.Skinning;
using Resco.Controls.AdvancedTree;
using Xunit;

namespace NorreRex.Tests
{
    public class SkinEditorTests
    {
        /// <summary>
        /// GetField returns null for a field name that does not exist, and that null then fails at
        /// GetValue with a NullReferenceException.
        /// </summary>
        static object Member(Form1 editor, string name) =>
            typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);

        [Fact]
        public void NewSkinWithASectionATextAndAColourReopensWithThem()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (var editor = new Form1())
            {
                // File > New, Insert Section and Insert Component as the editor runs them once its dialogs are answered.
                var manager = (SkinManager)Member(editor, "m_smManager");
                manager.CreateSkinArchive(path, "Test", true);
                var section = new SkinSection { Name = "Main" };
                manager.Skin.Sections.Add(section);
                // AddComponent takes the component, its section and its value; the value's type
                // follows the Kind, with a string for Text and a Color for Color.
                manager.AddComponent(new SkinComponent { Name = "Title", Kind = SkinComponentType.Text }, section, "Hello");
                manager.AddComponent(new SkinComponent { Name = "Back", Kind = SkinComponentType.Color }, section, Color.Red);
                // Save: the editor's SaveSkin steps.
                manager.CommitToOriginal();
                manager.Compact();
                manager.Sort();
                manager.CommitToOriginal();
                // Dispose closes the archive before it is reloaded from disk; the same manager is
                // used again afterwards, and the load reads path + ".fat".
                manager.Dispose();

                // Reopen and show it in the editor's tree.
                manager.LoadSkin(path + ".fat", true);
                // LoadTree fills the m_atSkin tree from the manager's reloaded skin.
                typeof(Form1).GetMethod("LoadTree", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, null);
                Node skinNode = ((AdvancedTree)Member(editor, "m_atSkin")).Nodes[0];
                Assert.Equal("Skin: Test", skinNode["NAME"]);
                Node sectionNode = skinNode.Nodes[0];
                Assert.Equal("Main", sectionNode["NAME"]);
                Assert.Equal("Title", sectionNode.Nodes[0]["NAME"]);
                Assert.Equal("Hello", sectionNode.Nodes[0]["VALUE"]);
                Assert.Equal("Back", sectionNode.Nodes[1]["NAME"]);
                // Colours are compared through ToArgb because Color equality also compares names,
                // and a reloaded colour need not keep the name Red.
                Assert.Equal(Color.Red.ToArgb(), ((Color)sectionNode.Nodes[1]["VALUE"]).ToArgb());
                manager.Dispose();
            }
        }
    }
}
