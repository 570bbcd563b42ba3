/*
 * Extends the two-button page with a third and a fourth bottom-bar button and a log-sending action
 * on the page header. m_btn2 opens a bottle of further buttons, and m_btn3 mirrors the bottle
 * button used last. That choice is saved per page type under a fixed registry key. After loading,
 * the saved name is read and every bottle button at any depth is wired to record itself as last
 * used. The more button is hidden when nothing in its bottle is visible. Sending logs runs on a
 * background worker behind a loading dialog, and the outcome is shown in a message dialog on the
 * UI thread.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace NorreRex.UI.InterfaceLayer.Pages
{
    public class FourButtonPage : TwoButtonPage
    {
        /// <summary>
        /// Registry location for the last-used button name, stored per page under
        /// GetType().FullName so each subclass keeps its own choice.
        /// </summary>
        private const string LAST_USED_REG_LOCATION = "LastButtonUsed";

        #region Protected Fields

        /// <summary>
        /// Name of the button that m_btn3 should mirror; SetLastUsed sets it and RegisterMoreButton
        /// compares against it.
        /// </summary>
        protected string m_LastUsedButton;
        /// <summary>
        /// The more button whose bottle holds the extra buttons.
        /// </summary>
        protected BiomeButton m_btn2;
        /// <summary>
        /// Mirrors the last-used bottle button by copying its properties.
        /// </summary>
        protected BiomeButton m_btn3;

        #endregion Protected Fields

        #region Public Constructors

        public FourButtonPage() : base()
        { }

        public FourButtonPage(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        #endregion Public Constructors

        #region Protected Methods

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (m_btn2 != null)
            {
                m_btn2.Dispose(); m_btn2 = null;
            }
            if (m_btn3 != null)
            {
                m_btn3.Dispose(); m_btn3 = null;
            }

            if(m_pageHeader != null)
            {
                m_pageHeader.OnSendLogs -= PageHeaderOnSendLogs;
            }
        }

        protected void PageHeaderOnSendLogs(object sender, EventArgs e)
        {
            PowerManager powerManager = (PowerManager)GetSystemService(Context.PowerService);
            // The prompt appears only while the screen is on; otherwise the header event ends
            // without a dialog.
            if (powerManager.IsScreenOn)
            {
                // The dialog is built on the UI thread, and only the Yes answer (PositiveEvent)
                // starts sending.
                this.RunOnUiThread(
                    delegate ()
                    {
                        BiomeMessageDialog.Show("Send logs to support?\r\n\r\n" + MobileCoreController.GetInstance().CurrentInfo,
                            "Send Logs",
                            BiomeMessageDialog.Buttons.YesNo,
                            BiomeBaseDialog.Mode.Info, this).PositiveEvent +=
                            delegate
                            {
                                SendLogs();
                            };
                    }
                );
            }
        }

        private void SendLogs()
        {
            SendLogs(this);
        }


        private static void InternalSendLogs(Activity _activity)
        {
            // Runs on the worker thread. Each SendLogResult maps to a message, title and dialog
            // mode, and any value not listed falls to the Unexpected Error case.
            SendLogResult eResult = BufferTraceController.Instance.DumpToFileAndEmail(_activity);

            string message = string.Empty;
            string title = string.Empty;
            var mode = BiomeBaseDialog.Mode.Info;

            switch (eResult)
            {
                case SendLogResult.Success:
                    message = "Logs Successfully Sent.";
                    title = "Success!";
                    mode = BiomeBaseDialog.Mode.Info;
                    break;
                case SendLogResult.FailedNoConnection:
                    message = "Unable to send logs due to no connection please try again when connected to the internet.";
                    title = "No Connection";
                    mode = BiomeBaseDialog.Mode.Warning;
                    break;
                case SendLogResult.FailedToEmail:
                    message = "Unable to send email please verify that you have an active internet connection.";
                    title = "Unable to send email";
                    mode = BiomeBaseDialog.Mode.Warning;
                    break;
                case SendLogResult.FailedToWriteLog:
                    message = "Unable to write log file to storage device.";
                    title = "Unable to write log";
                    mode = BiomeBaseDialog.Mode.Error;
                    break;
                // The email went out but clearing failed, so this result stays an Info dialog
                // rather than a warning.
                case SendLogResult.FailedToRemoveLog:
                    message = "Log was emailed but logs were not able to be cleared out.";
                    title = "Log sent but not cleared";
                    mode = BiomeBaseDialog.Mode.Info;
                    break;
                default:
                    message = "Unexpected error sending logs please try again at another time.";
                    title = "Unexpected Error";
                    mode = BiomeBaseDialog.Mode.Error;
                    break;
            }

            // Hides the loading dialog before the result dialog is queued; RunWorkerCompleted
            // hides it again afterwards.
            NormelorLoadingDialog.Hide();

            _activity.RunOnUiThread(delegate
            {
                BiomeMessageDialog.Show(message, title, BiomeMessageDialog.Buttons.OK, mode, _activity);
            });
        }

        public static void SendLogs(Activity _activity)
        {
            // Returns at once: the work runs on a BackgroundWorker, and the loading dialog is
            // shown on the caller's thread just after the worker starts.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate (object o, DoWorkEventArgs i)
            {
                InternalSendLogs(_activity);
            };
            worker.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs i)
            {
                NormelorLoadingDialog.Hide();
            };
            worker.RunWorkerAsync();
            NormelorLoadingDialog.Show("Sending Logs", _activity);
        }



        #endregion Protected Methods

        #region Public Methods

        protected override void CreateLayout()
        {
            // base.CreateLayout runs first because it creates m_pageHeader, m_bottomBarLayout,
            // m_buttonParams and m_content used below.
            base.CreateLayout();

            m_pageHeader.OnSendLogs += PageHeaderOnSendLogs;
            OnSizeChanged += FourButtonPage_OnSizeChanged;
            m_btn2 = new BiomeButton(this, this);
            m_btn2.Click += m_btn2_Click;
            m_btn3 = new BiomeButton(this, this);

            m_bottomBarLayout.Orientation = Orientation.Horizontal;
            // Indexes 1 and 2 insert the new buttons between m_btn1 and m_btn4, giving btn1, btn2,
            // btn3, btn4. All share the 0.25 weight, so each takes a quarter of the bar.
            m_bottomBarLayout.AddView(m_btn2, 1, m_buttonParams);
            m_bottomBarLayout.AddView(m_btn3, 2, m_buttonParams);

            SetContentSize();
        }

        protected virtual void SetContentSize()
        {
            // Replaces the content weight with 0.66 at full width and zero height; subclasses
            // override this to size the content differently.
            m_content.LayoutParameters = new LinearLayout.LayoutParams(-1, 0, 0.66f);
        }

        

        void FourButtonPage_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            // Every size change, rotation included, closes both bottles.
            CloseAllBottles();
        }

        protected virtual void m_btn2_Click(object sender, EventArgs e)
        {
            m_btn2.ToggleBottle();
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            // Only m_btn2 gets a fixed skin here.
            m_btn2.Skin("PageBase\\TwoButtonPage\\FourButtonPage\\btn_More");
        }

        protected virtual string GetLastUsedDefaultButtonName()
        {
            // Fallback name used when nothing is stored; empty by default, for subclasses to
            // override.
            return "";
        }

        protected virtual bool OverrideLastUsed()
        {
            // Returning true makes SetLastUsed keep whatever m_LastUsedButton already holds.
            return false;
        }

        protected override void SwappingIn_proc()
        {
            base.SwappingIn_proc();
        }

        protected Color GetSkinColorFromString(string _colorPath)
        {
            return (Color)UI.ControlLayer.Skinning.SkinManager.Instance.LoadComponentValue(_colorPath);
        }

        protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);
            // Order matters: the saved name must be loaded before RegisterMoreButton compares
            // against it, and HideMoreButton checks visibility only after loading is done.
            SetLastUsed();
            RegisterMoreButton(m_btn2);
            HideMoreButton();
        }

        protected void HideMoreButton()
        {
            // Starts as empty, so a null bottle or one with no Visible entry hides the button;
            // Invisible still keeps its slot in the bar.
            bool isEmpty = true;
            if (m_btn2.Bottle != null)
            {
                for (int i = 0; i < m_btn2.Bottle.Count; i++)
                {
                    if (m_btn2.Bottle[i].Visibility == ViewStates.Visible)
                    {
                        isEmpty = false;
                        break;
                    }
                }
            }

            if (isEmpty)
            {
                m_btn2.Visibility = ViewStates.Invisible;
            }
        }

        private void RegisterMoreButton(BiomeButton _button)
        {
            // Walks the bottle depth first, recursing into each button's own bottle. Every button
            // is wired to SetButtonAsLastUsed. Each enabled match on m_LastUsedButton is copied
            // into m_btn3, so the last match visited wins.
            if (_button.Bottle != null)
            {
                foreach (BiomeButton button in _button.Bottle.Buttons)
                {
                    if (button.ButtonName == m_LastUsedButton && button.Enabled)
                    {
                        m_btn3.CopyButtonProperties(button);
                    }
                    button.Click += SetButtonAsLastUsed;
                    RegisterMoreButton(button);
                }
            }
        }

        protected virtual void SetLastUsed()
        {
            // The stored name wins; the subclass default is used only when the registry yields
            // null or empty.
            if (!OverrideLastUsed())
            {
                m_LastUsedButton = GetLastUsedButtonName();
                if (String.IsNullOrEmpty(m_LastUsedButton))
                {
                    m_LastUsedButton = GetLastUsedDefaultButtonName();
                }
            }
        }

        public virtual void CloseAllBottles()
        {
            m_btn2.HideBottle();
            m_btn3.HideBottle();
        }

        private string GetLastUsedButtonName()
        {
            // If the loaded value is not a string, the as cast yields null and SetLastUsed falls
            // back to the default.
            return NorreRex.Helpers.RegistryHelper.Load(LAST_USED_REG_LOCATION, GetType().FullName) as string;
        }

        public void SetButtonAsLastUsed(object sender, EventArgs _args)
        {
            // Only BiomeButtonBase senders count. A BiomeButton must also have IsAllowedInMore
            // set, while other BiomeButtonBase types pass straight through.
            if (sender is BiomeButtonBase)
            {
                if (sender is BiomeButton)
                {
                    if (!(sender as BiomeButton).IsAllowedInMore)
                    {
                        return;
                    }
                }

                BiomeButtonBase button = sender as BiomeButtonBase;
                // Clicking the button already mirrored does nothing, so repeated use does not
                // rewrite the registry.
                if (button.ButtonName != m_btn3.ButtonName)
                {
                    NorreRex.Helpers.RegistryHelper.Save(LAST_USED_REG_LOCATION, GetType().FullName, button.ButtonName);
                    m_btn3.CopyButtonProperties(button);
                }
            }
        }
        #endregion Public Methods
    }
}
