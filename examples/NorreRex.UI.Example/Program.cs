using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.Objects.Constants;
using NorreRex.UI.Enums;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.DialogBoxes;
using NorreRex.UI.InterfaceLayer.LoadingScreen;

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
                    Close();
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
