/*
 * Wraps a shared Ugi RFID reader as an inventory delegate and reports scanned tags and reader
 * errors through OnScanResult. StartScanner creates and opens the Ugi singleton if needed, waits
 * one second, and then runs StartScanner_proc on the current page's UI thread. StartScanner_proc
 * acts as a toggle: it starts an inventory when idle and stops it when already scanning. Tag
 * callbacks send each EPC to subscribers, putting Delimiter before every tag after the first, and
 * single-scan mode stops after one tag. ParseConfig applies semicolon-separated key=value settings
 * to the inventory configuration and can auto-start scanning.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using PrivoTia;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using System.Text.RegularExpressions;

namespace DalviTor.PresentationLayer
{
	/// <summary>
	/// @short	A presentation layer for BellaTixIt
	/// @target	Android
	/// </summary>
	public class plBellaTixScanner : IUgiInventoryDelegate
	{

        /// <summary>
        /// Handler for a scanned tag or a scanner error
        /// </summary>
        /// <param name="_content"></param>
        /// <param name="_bisError"></param>
        public delegate void ScanResultDelegate(string _content, bool _bisError);
        /// <summary>
        /// Raised with the tag text and false from InventoryTagFound, and with an error message and
        /// true from InventoryDidStop. With no subscriber, found tags are dropped and error results
        /// do not stop the scanner.
        /// </summary>
        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// Static, so it is shared by every instance and the Ugi singleton is created and opened
        /// only once per process. Nothing in this class clears it.
        /// </summary>
        private static bool m_singletonSet = false;
        /// <summary>
        /// Passed to StartInventory on each start. ParseConfig changes its fields in place, and
        /// ResetConfiguration replaces it with a fresh LocateDistance configuration.
        /// </summary>
        UgiRfidConfiguration m_configuration = UgiRfidConfiguration.ConfigWithInventoryType(UgiRfidConfiguration.InventoryTypes.LocateDistance);

        /// <summary>
        /// Set true only after StartInventory returns without throwing. StartScanner_proc reads it
        /// to decide between starting and stopping, and InventoryTagFound ignores tags while it is
        /// false.
        /// </summary>
        private bool m_bScanning = false;
        private bool m_bSingleScan = true;

        /// <summary>
        /// Counts the tags reported since the last start, so that only the first one is sent
        /// without a Delimiter prefix.
        /// </summary>
        private int m_scanCount = 0;
        /// <summary>
        /// Limits automatic restarts after a failed StartInventory to one. It is cleared at the end
        /// of StartScanner_proc once a start has succeeded or the retry has failed too.
        /// </summary>
        private bool m_bRetrying = false;

        /// <summary>
        /// Gets or sets the delimiter.
        /// </summary>
        /// <value>The delimiter.</value>
        public string Delimiter { get; set; } = "\n";

        // Get or sets if the Grokker Should automatically start scanning when it has enough battery
        public bool AutoStartScanning { get; set; } = false;

        public plBellaTixScanner()
        {
            m_bSingleScan = true;
            Delimiter = "\n";
        }

        /// <summary>
        /// _context is cast to Context, so any other object throws InvalidCastException here.
        /// </summary>
        public static void CreateSingleton(object _context)
        {
            if(!plBellaTixScanner.m_singletonSet)
            {
                Ugi.CreateSingleton((Context)_context);
                Ugi.Singleton().LoggingStatus = (Ugi.LoggingTypes)4130;
                Ugi.Singleton().OpenConnection();
                m_singletonSet = true;
            }
        }

        /// <summary>
        /// Starts the scanner after a small delay. 
        /// </summary>
        public void StartScanner(bool _bSingleScan = true)
        {
            // When no context was supplied earlier, the current page is used as the context.
            if(!m_singletonSet)
                CreateSingleton(PageController.Instance.CurrentPage);

            // The Handler is bound to the looper of the calling thread, and the start runs 1000 ms
            // later. The current page is read when the delayed action runs, not when StartScanner
            // is called.
            new Handler().PostDelayed(() => { StartScannerOnMainThread(_bSingleScan); }, 1000);
        }

        /// <summary>
        /// Starst the scanner on Main thread.
        /// </summary>
        /// <param name="_b">If set to <c>true</c> b.</param>
        void StartScannerOnMainThread(bool _b)
        {
            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => { StartScanner_proc(_b); });
        }

        /// <summary>
        /// Starts the scanner. _bSingleScan if true will stop scanning after the first tag is found. If false, the scanning will continue until the scanner is stopped.
        /// </summary>
        /// <param name="_bSingleScan">If set to <c>true</c> b single scan.</param>
        public void StartScanner_proc(bool _bSingleScan)
        {
            var state = Ugi.Singleton().ConnectionState;

            // Calling this while already scanning stops the scanner instead of starting it again.
            if (!m_bScanning)
            {
                Toast.MakeText(PageController.Instance.CurrentPage, "Starting BellaTixIt Scanner...", ToastLength.Short).Show();
                m_bSingleScan = _bSingleScan;

                // The Ugi activity lifecycle is opened on the current page before each start.
                // StopInventorySync closes it later with ActivityOnPause and ActivityOnDestroy.
                Ugi.Singleton().ActivityOnCreate((Activity)PageController.Instance.CurrentPage, false, false);
                Ugi.Singleton().ActivityOnResume((Activity)PageController.Instance.CurrentPage);

                TraceFileHelper.Debug("Starting BellaTix scanner...");
                
                

                try
                {
                    // Resetting the count means the first tag of the new run carries no delimiter.
                    m_scanCount = 0;
                    Ugi.Singleton().StartInventory(this, m_configuration);
                    // Set only after StartInventory succeeds, so a throw leaves the scanner marked
                    // as idle.
                    m_bScanning = true;
                }
                catch (Exception exc)
                {
                    TraceFileHelper.Exception(exc);

                    // On the first failure the whole StartScanner path runs again, including the
                    // one-second delay. The early return keeps m_bRetrying set, so if the retry
                    // also fails it reaches the else branch and then falls through to clear the
                    // flag.
                    if(!m_bRetrying)
                    {
                        m_bRetrying = true;
                        Toast.MakeText(PageController.Instance.CurrentPage, "Failed to start scanner. Will retry...", ToastLength.Short).Show();
                        StartScanner(_bSingleScan);
                        return;
                    }
                    else
                    {
                        Toast.MakeText(PageController.Instance.CurrentPage, "Failed to start scanner.", ToastLength.Short).Show();
                    }
                }
            }
            else
            {
                StopScanner();
            }

            // Cleared here so that the next start requested by the user gets its own retry.
            m_bRetrying = false;
        }

        /// <summary>
        /// When an inventory is active it is stopped, and the lifecycle teardown runs in the stop
        /// callback; otherwise the teardown runs immediately. Exceptions are logged and not
        /// rethrown, so StopScanner still clears m_bScanning.
        /// </summary>
        private void StopInventorySync()
        {
            try
            {
                if (Ugi.Singleton().ActiveInventory != null)
                {
                    Ugi.Singleton().ActiveInventory.StopInventory(() =>
                    {
                        TraceFileHelper.Info("Grokk scanner stopped.");

                        Ugi.Singleton().ActivityOnPause((Activity)PageController.Instance.CurrentPage);
                        Ugi.Singleton().ActivityOnDestroy((Activity)PageController.Instance.CurrentPage);
                    });
                }
                else
                {
                    Ugi.Singleton().ActivityOnPause((Activity)PageController.Instance.CurrentPage);
                    Ugi.Singleton().ActivityOnDestroy((Activity)PageController.Instance.CurrentPage);
                }
                
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception("Failed to stop grokk scanner.");
                TraceFileHelper.Exception(e);
            }
        }

        /// <summary>
        /// Resets to default configuration.
        /// </summary>
        public void ResetConfiguration()
        {
            // AutoStartScanning is cleared, and ParseConfig is given null with _ignoreAutoStart
            // set, so the auto-start check at the end of ParseConfig cannot start the scanner.
            AutoStartScanning = false;
            m_configuration = UgiRfidConfiguration.ConfigWithInventoryType(UgiRfidConfiguration.InventoryTypes.LocateDistance);

            ParseConfig(null, true, true);
        }

        /// <summary>
        /// Parses the configuration string from the object.
        /// </summary>
        public void ParseConfig(string _configuration, bool _bSingleLine, bool _ignoreAutoStart)
        {
            try
            {
                if (!string.IsNullOrEmpty(_configuration))
                {
                    // The whole string is lowercased, values included. For example,
                    // "MinQValue=2;Delimiter=|" becomes the items "minqvalue=2" and "delimiter=|".
                    // A delimiter value cannot contain ';' because items are split on it.
                    var items = _configuration.ToLower().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var item in items)
                    {
                        // The name group is greedy, so it runs up to the last '='. For example,
                        // "a=b=c" gives name "a=b" and value "c". An item without '=' does not
                        // match, its name is empty, and it falls through every case, as does any
                        // unknown name.
                        var match = Regex.Match(item, "(?<name>.*)=(?<value>.*)", RegexOptions.Singleline);

                        switch (match.Groups["name"].Value)
                        {
                            case "initialpowerlevel":
                                // Parsing uses the current culture. A bad number throws, and the
                                // catch below then skips the remaining items, while the items
                                // already applied stay in place.
                                m_configuration.InitialPowerLevel = double.Parse(match.Groups["value"].Value);
                                break;

                            case "minpowerlevel":
                                m_configuration.MinPowerLevel = double.Parse(match.Groups["value"].Value);
                                break;

                            case "maxpowerlevel":
                                m_configuration.MaxPowerLevel = double.Parse(match.Groups["value"].Value);
                                break;

                            case "initialqvalue":
                                m_configuration.InitialQValue = int.Parse(match.Groups["value"].Value);
                                break;

                            case "minqvalue":
                                m_configuration.MinQValue = int.Parse(match.Groups["value"].Value);
                                break;

                            case "maxqvalue":
                                m_configuration.MaxQValue = int.Parse(match.Groups["value"].Value);
                                break;

                            case "session":
                                m_configuration.Session = int.Parse(match.Groups["value"].Value);
                                break;

                            case "sensitivity":
                                m_configuration.Sensitivity = int.Parse(match.Groups["value"].Value);
                                break;

                            case "volume":
                                m_configuration.Volume = double.Parse(match.Groups["value"].Value);
                                break;

                            case "delimiter":
                                Delimiter = match.Groups["value"].Value;

                                // "\\n" is the two characters backslash and n as typed in the
                                // configuration. Both it and CRLF become a single newline, and any
                                // other value, including spaces, is used as it stands.
                                if (Delimiter == "\\n" || Delimiter == "\r\n")
                                    Delimiter = "\n";

                                break;

                            case "autostartscanning":
                                // When _ignoreAutoStart is true, AutoStartScanning keeps its
                                // current value.
                                if (!_ignoreAutoStart)
                                    AutoStartScanning = bool.Parse(match.Groups["value"].Value);
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception("Failed to parse configuration string \"{0}\"", _configuration);
                TraceFileHelper.Exception(exc);
            }

            // This runs even when parsing stopped partway. Because StartScanner_proc toggles,
            // auto-start while already scanning stops the scanner. _bSingleLine is passed on as
            // the single-scan flag.
            if (AutoStartScanning)
                StartScanner(_bSingleLine);
        }

        /// <summary>
        /// Stops the scanner.
        /// </summary>
        public void StopScanner()
        {
            // Does nothing when not scanning. m_bScanning is cleared at once, even though the
            // inventory stop itself may finish later in its callback.
            if (m_bScanning)
            {
                Toast.MakeText(PageController.Instance.CurrentPage, "Stopping BellaTixIt Scanner...", ToastLength.Short).Show();

                StopInventorySync();
                m_bScanning = false;
            }
        }

        public void InventoryDidStart()
        {
        }

        public void InventoryDidStop(UgiInventory.InventoryResults result)
        {
            // An Ok result is ignored. Every other result produces a message, and the final branch
            // shows the enum name.
            if (result != UgiInventory.InventoryResults.Ok)
            {
                string message = null;

                if (result == UgiInventory.InventoryResults.BatteryTooLow)
                {
                    message = "Battery level too low\nPlease charge the Grokker";
                }
                else if (result == UgiInventory.InventoryResults.TemperatureTooHigh)
                {
                    message = "Temperature too high\nAllow the Grokker to cool down";
                }
                else if (result == UgiInventory.InventoryResults.NotProvisioned)
                {
                    message = "Grokker is not provisioned";
                }
                else if (result == UgiInventory.InventoryResults.RegionNotSet)
                {
                    message = "Region is not set";
                }
                else if (result == UgiInventory.InventoryResults.ErrorSending)
                {
                    message = "Error communicating with Grokker";
                }
                else
                {
                    message = "Grokker error: " + result;
                }

                if (message != null)
                {
                    TraceFileHelper.Warning("Warning from Grok scanner: {0}", message);

                    // The error is reported and the scanner stopped only when someone is
                    // subscribed.
                    if (OnScanResult != null)
                    {
                        OnScanResult(message, true);
                        StopScanner();
                    }
                }
            }
        }

        public bool InventoryFilter(UgiEpc epc)
        {
            return false;
        }

        public void InventoryTagChanged(UgiTag tag, bool firstFind)
        {
        }

        public void InventoryTagFound(UgiTag tag, UgiDetailedPerReadData[] detailedPerReadData)
        {
            // The m_bScanning check drops tags that arrive after a stop has been requested.
            if(OnScanResult != null && m_bScanning)
            {
                string tagId = null;

                // For example, with Delimiter "\n" and tags A then B, subscribers receive "A" and
                // then "\nB", so appending the pieces gives one line per tag.
                if (m_scanCount == 0)
                    tagId = ((UgiEpc)tag.Epc).ToString();
                else
                    tagId = Delimiter + ((UgiEpc)tag.Epc).ToString();
                
                ++m_scanCount;

                OnScanResult(tagId, false);

                // In single-scan mode the scanner stops right after the first reported tag.
                if (m_bSingleScan)
                    StopScanner();
            }
        }

        public void InventoryTagSubsequentFinds(UgiTag tag, int count, UgiDetailedPerReadData[] detailedPerReadData)
        {
        }

        public void InventoryHistoryInterval()
        {
        }
	}
}
