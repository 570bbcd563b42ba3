using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.UI.Enums;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.DialogBoxes;
using NorreRex.UI.InterfaceLayer.LoadingScreen;
using NorreRex.UI.InterfaceLayer.Trees;
using Form = System.Windows.Forms.Form;

namespace NorreRexUIExample
{
    /// <summary>
    /// A window of buttons, one for each main dialog of the library. With --tour every dialog is
    /// opened in turn, named on the console and closed again after a moment.
    /// </summary>
    public class ExampleLauncher : Form
    {
        private const int TOUR_SHOW_MS = 1500;

        private readonly List<KeyValuePair<string, Func<Form>>> m_dialogs = new List<KeyValuePair<string, Func<Form>>>();

        public ExampleLauncher()
        {
            Text = "NorreRex.UI example";
            ClientSize = new Size(320, 40);
            StartPosition = FormStartPosition.CenterScreen;

            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Message box", MessageBoxDemo));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Loading dialog", LoadingDemo));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Progress dialog", ProgressDialogDemo));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Create-object dialog", () => new frmCreateNewObject(NodeInsertionTypeEnum.CHILD, BiomeObjectTypeID.ItemType, "Asset Type")));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Media manager", MediaManagerDemo));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Trees", TreesDemo));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Caching dialog", () => new frmCaching()));
            m_dialogs.Add(new KeyValuePair<string, Func<Form>>("Name dialog", () => new frmSingleStringDialog("Enter Name", "Enter Name", "Home")));

            FlowLayoutPanel x_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            foreach (KeyValuePair<string, Func<Form>> x_dialog in m_dialogs)
            {
                Func<Form> x_create = x_dialog.Value;
                Button x_button = new Button { Text = x_dialog.Key, Width = 290 };
                x_button.Click += (s, e) => { Form x_form = x_create(); if (x_form != null) x_form.Show(this); };
                x_panel.Controls.Add(x_button);
                ClientSize = new Size(320, ClientSize.Height + 30);
            }
            Controls.Add(x_panel);
        }

        /// <summary>
        /// The library's message box is modal; with its timer it closes itself after two seconds.
        /// </summary>
        private Form MessageBoxDemo()
        {
            DialogResult x_result = meMessageBox.Show("Save the changes to this asset type?", "NorreRex", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true, 2);
            Console.WriteLine("  message box answered: " + x_result);
            return null;
        }

        /// <summary>
        /// The loading dialog, stepped by a timer up to its maximum and then closed.
        /// </summary>
        private Form LoadingDemo()
        {
            frmProgressLoading x_dialog = new frmProgressLoading("Loading", "Caching objects...", 1, 50);
            Timer x_timer = new Timer { Interval = 20 };
            x_timer.Tick += (s, e) =>
            {
                if (x_dialog.IsDisposed) { x_timer.Stop(); return; }
                if (x_dialog.Step() >= x_dialog.Maximum) { x_timer.Stop(); x_dialog.Close(); }
            };
            x_timer.Start();
            return x_dialog;
        }

        /// <summary>
        /// The media manager over an empty set of media (adding media needs a logged-in core).
        /// </summary>
        private Form MediaManagerDemo()
        {
            MediaManagerDlg x_dialog = new MediaManagerDlg();
            x_dialog.Load(new BiomeDictionary<BlobPointer>());
            return x_dialog;
        }

        /// <summary>
        /// The enterprise tree and the list tree, filled from objects made here with the core's classes.
        /// </summary>
        private Form TreesDemo()
        {
            Client x_client = new Client { Name = "Northwind Utilities" };
            Party x_operations = new Party { Name = "Operations", PartyRole = PartyRole.Department, ParentPartyGuid = x_client.Guid, Active = true, SequenceNumber = 1 };
            Party x_city = new Party { Name = "City of Springfield", PartyRole = PartyRole.Customer, ParentPartyGuid = x_client.Guid, Active = true, SequenceNumber = 2 };
            SystemUser x_admin = new SystemUser { Username = "admin", PartyGuid = x_client.Guid, Active = true };
            SystemUser x_crew = new SystemUser { Username = "crew1", PartyGuid = x_operations.Guid, Active = true };
            EdstTree x_edst = new EdstTree { Dock = DockStyle.Fill };
            x_edst.loadClient(x_client, new List<Party> { x_operations, x_city }, new List<SystemUser> { x_admin, x_crew }, false, true, true, true, true, true, true, true);

            ListTypeGroup x_units = new ListTypeGroup { Name = "Units", GroupType = ListTypeGroupType.UnitOfMeasure, ParentGroupGuid = x_client.Guid, Active = true };
            ListTypeGroup x_materials = new ListTypeGroup { Name = "Materials", GroupType = ListTypeGroupType.UserDefined, ParentGroupGuid = x_client.Guid, Active = true };
            ListType x_length = new ListType { Name = "Length", ParentObjectGuid = x_units.Guid, Active = true };
            ListType x_wood = new ListType { Name = "Pole material", ParentObjectGuid = x_materials.Guid, Active = true };
            BiomeDictionary<ListTypeGroup> x_groups = new BiomeDictionary<ListTypeGroup>();
            x_groups.Add(x_units);
            x_groups.Add(x_materials);
            BiomeDictionary<ListType> x_types = new BiomeDictionary<ListType>();
            x_types.Add(x_length);
            x_types.Add(x_wood);
            ListTree x_lists = new ListTree { Dock = DockStyle.Fill };
            x_lists.LoadTree(x_client, x_groups, x_types);

            Form x_form = new Form { Text = "Trees", ClientSize = new Size(900, 500) };
            SplitContainer x_split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 450 };
            x_split.Panel1.Controls.Add(x_edst);
            x_split.Panel2.Controls.Add(x_lists);
            x_form.Controls.Add(x_split);
            return x_form;
        }

        /// <summary>
        /// The progress dialog, which shows itself; a timer moves it on and closes it when done.
        /// </summary>
        private Form ProgressDialogDemo()
        {
            ProgressDialog x_dialog = null;
            ProgressDialog.SetupDialog(ref x_dialog, "Sync", "Synchronizing objects", "Please wait...");
            Timer x_timer = new Timer { Interval = 20 };
            x_timer.Tick += (s, e) =>
            {
                if (x_dialog.IsDisposed) { x_timer.Stop(); return; }
                x_dialog.PerformStep();
                if (x_dialog.Position >= x_dialog.Maximum) { x_timer.Stop(); x_dialog.Done(); }
            };
            x_timer.Start();
            return x_dialog;
        }

        /// <summary>
        /// Opens every dialog in turn, names it on the console and closes it again.
        /// </summary>
        public void RunTour()
        {
            int x_index = 0;
            Form x_current = null;
            Timer x_timer = new Timer { Interval = TOUR_SHOW_MS };
            x_timer.Tick += (s, e) =>
            {
                if (x_current != null && !x_current.IsDisposed)
                    x_current.Close();
                x_current = null;
                if (x_index >= m_dialogs.Count)
                {
                    x_timer.Stop();
                    Console.WriteLine("tour done");
                    Application.Exit();
                    return;
                }
                KeyValuePair<string, Func<Form>> x_dialog = m_dialogs[x_index++];
                Console.WriteLine("opening " + x_dialog.Key);
                // A modal dialog runs its own loop inside Value(): the tour waits for it.
                x_timer.Stop();
                x_current = x_dialog.Value();
                x_timer.Start();
                if (x_current != null)
                {
                    if (!x_current.Visible)
                        x_current.Show(this);
                    Console.WriteLine("  shown: " + x_current.GetType().Name + " \"" + x_current.Text + "\"");
                }
            };
            Shown += (s, e) => x_timer.Start();
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            int x_exitCode = 0;
            Application.ThreadException += (s, e) => { Console.WriteLine(e.Exception); x_exitCode = 1; };
            ExampleLauncher x_launcher = new ExampleLauncher();
            if (Array.IndexOf(args, "--tour") >= 0)
                x_launcher.RunTour();
            Application.Run(x_launcher);
            return x_exitCode;
        }
    }
}
