/*
 * Runs the report-making window. On load it reads Conf.xml and CEPath.xml from the working
 * directory, then starts one worker thread. That thread picks a report class from the configured
 * report type and runs its MakeReport. The worker never touches controls directly: EndThread,
 * ShowMessageBox and LogTitle re-invoke themselves on the Dispatcher when called off the UI
 * thread, and LogDebug, LogWarning and LogError always go through it. Report classes are
 * constructed with this window. Runs end in EndThread, which reveals the close button and shows
 * the final status, while steps are also appended to a dated log file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Serialization;
using BriroTroRadioReport;

namespace RadioCEReportMaker
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 


    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the worksheet path and the report type to build, read from CEPath.xml; ReportProc
        /// fills in WordOutputFile before any report class receives it.
        /// </summary>
        private PathInfo pathInfo;
        /// <summary>
        /// Report settings passed to every MakeReport; LoadConfig leaves it non-null with a title
        /// font and size set.
        /// </summary>
        private Conf Config;
        /// <summary>
        /// Set in the constructor, so LogToFile already works on the first lines of Window_Loaded.
        /// </summary>
        public string DebugLogPath;


        /// <summary>
        /// Supplies CETypeList, whose keys ReportProc casts to ReportTypeCE, so each key must equal
        /// the enum value of the report its name stands for.
        /// </summary>
        private RowConf rowConf = new RowConf();
        public MainWindow()
        {
            InitializeComponent();
            // Working directory plus debug_log_ and a yyyyMMdd stamp, so all runs on one day
            // append to the same file.
            DebugLogPath = Directory.GetCurrentDirectory() + "\\" + "debug_log" + DateTime.Now.ToString("_yyyyMMdd") + ".log";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            titleLabel.Content = "PELSARA Radio Report Maker CE";

            // The same stage text goes to the log file and to the status headline.
            LogToFile("Loading Config Data");
            LogTitle("Loading Config Data");
            // Config is loaded before the worker starts because ReportProc passes it to MakeReport
            // unchecked.
            LoadConfig();

            LogToFile(titleLabel.Content.ToString());

            // A fresh PathInfo stays in place if CEPath.xml cannot be read, so pathInfo is never
            // null when the worker reads it.
            pathInfo = new PathInfo();
            LoadPathInfo();

            LogDebug("Making thread Start");
            // White marks a run in progress; EndThread later turns the text green or red.
            txtStatus1.Foreground = System.Windows.Media.Brushes.White;
            // The report runs off the UI thread, leaving the UI thread free to repaint the log
            // while MakeReport works.
            Thread reportThread = new Thread(delegate ()
            {
                ReportProc();

            });
            // Apartment state must be set before Start; a single-threaded apartment is the model
            // COM components such as the Office interop objects expect.
            reportThread.SetApartmentState(ApartmentState.STA);
            reportThread.Start();
        }

        private void ReportProc()
        {

            // FirstOrDefault returns an empty entry when no entry matches the configured report
            // type; -1 then reaches the switch's "Not Implemented" branch.
            KeyValuePair<int, string> item = rowConf.CETypeList.FirstOrDefault(x => x.Value == pathInfo.ReportType);
            int nItem = item.Value == null ? -1 : item.Key;

            // Without a worksheet there is no input and no folder for the output, so the run ends
            // as failed before any report class is created.
            if (pathInfo.WorksheetPath == null || pathInfo.WorksheetPath == "")
            {
                LogDebug("선택된 워크시트가 없어서 프로그램을 종료합니다.");
                EndThread(false);
                return;
            }
            // The report goes into a Test Report folder beside the worksheet, named by report type
            // plus a yyyyMMdd_HHmm stamp, so runs at least a minute apart get separate files.
            pathInfo.WordOutputFile = System.IO.Path.GetDirectoryName(pathInfo.WorksheetPath) + "\\" + "Test Report" + "\\" + pathInfo.ReportType + string.Format("{0:yyyyMMdd_HHmm}", DateTime.Now) + ".docx";

            // Every case follows one pattern: construct the report class with this window,
            // announce it, run MakeReport and pass its bool to EndThread. On an exception,
            // ErrorMessage ends the run as failed before ReleaseObject is called on the report.
            switch ((ReportTypeCE)nItem)
            {
                case ReportTypeCE.EN300_328_WiFi_SISO:
                    {
                        #region EN21
                        EN300_328_SISO _300_328_siso = new EN300_328_SISO(this);
                        LogTitle("Start Reporting EN 300-328 Wifi SISO");
                        LogToFile("Start Reporting EN 300-328 Wifi SISO");
                        try
                        {
                            // The bool result goes straight to EndThread and decides between
                            // Complete and Reporting Failed.
                            bool bPass = _300_328_siso.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _300_328_siso.ReleaseObject();

                        }
                        #endregion
                    }
                    break;
                case ReportTypeCE.EN300_328_WiFi_MIMO:
                    {
                        #region EN21
                        EN300_328_MIMO _300_328_MIMO = new EN300_328_MIMO(this);
                        LogTitle("Start Reporting EN 300-328 Wifi MIMO");
                        LogToFile("Start Reporting EN 300-328 Wifi MIMO");
                        try
                        {
                            bool bPass = _300_328_MIMO.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _300_328_MIMO.ReleaseObject();

                        }
                        #endregion
                    }
                    break;
                case ReportTypeCE.EN301_893_WiFi_SISO:
                    {
                        #region EN21
                        EN301_893_SISO _en301_893_siso = new EN301_893_SISO(this);
                        LogTitle("Start Reporting EN 301-893 Wifi SISO");
                        LogToFile("Start Reporting EN 301-893 Wifi SISO");
                        try
                        {
                            bool bPass = _en301_893_siso.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _en301_893_siso.ReleaseObject();

                        }
                        #endregion
                    }
                    break;
                case ReportTypeCE.EN301_893_WiFi_MIMO:
                    {
                        #region EN22
                        EN301_893_MIMO _en301_893_MIMO = new EN301_893_MIMO(this);
                        LogTitle("Start Reporting EN 301-893 Wifi MIMO");
                        LogToFile("Start Reporting EN 301-893 Wifi MIMO");
                        try
                        {
                            bool bPass = _en301_893_MIMO.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _en301_893_MIMO.ReleaseObject();

                        }
                        #endregion
                    }
                    break;
                case ReportTypeCE.EN300_440_WiFi_SISO:
                    {
                        #region EN31
                        EN300_440_SISO _en300_440_siso = new EN300_440_SISO(this);
                        LogTitle("Start Reporting EN 300-440 Wifi SISO");
                        LogToFile("Start Reporting EN 300-440 Wifi SISO");
                        try
                        {
                            bool bPass = _en300_440_siso.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _en300_440_siso.ReleaseObject();

                        }
                        #endregion


                    }
                    break;
                case ReportTypeCE.EN300_440_WiFi_MIMO:
                    {
                        #region EN31
                        EN300_440_MIMO _en300_440_MIMO = new EN300_440_MIMO(this);
                        LogTitle("Start Reporting EN 300-440 Wifi MIMO");
                        LogToFile("Start Reporting EN 300-440 Wifi MIMO");
                        try
                        {
                            bool bPass = _en300_440_MIMO.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _en300_440_MIMO.ReleaseObject();

                        }
                        #endregion


                    }
                    break;
                case ReportTypeCE.EN300_328_BT:
                    {
                        #region EN21
                        EN300_328_BT _300_328_BT = new EN300_328_BT(this);
                        LogTitle("Start Reporting EN 300-328 BT");
                        LogToFile("Start Reporting EN 300-328 BT");
                        try
                        {
                            bool bPass = _300_328_BT.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _300_328_BT.ReleaseObject();

                        }
                        #endregion
                    }
                    break;
                case ReportTypeCE.EN300_328_BLE:
                    {
                        #region EN21
                        EN300_328_BLE _300_328_BLE = new EN300_328_BLE(this);
                        LogTitle("Start Reporting EN 300-328 LE");
                        LogToFile("Start Reporting EN 300-328 LE");
                        try
                        {
                            bool bPass = _300_328_BLE.MakeReport(pathInfo, rowConf, Config);
                            EndThread(bPass);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(ex);
                            _300_328_BLE.ReleaseObject();

                        }
                        #endregion
                    }
                    break;
                default:
                    // Reached for -1 from a missing list entry and for any key with no case here;
                    // the box holds the worker until it is dismissed.
                    ShowMessageBox("Not Implemented", "ERROR", MessageBoxButton.OK, MessageBoxImage.Warning);
                    LogToFile("No Expected Type in " + MethodBase.GetCurrentMethod().Name);
					EndThread(false);
					break;
            }

        }
        /// <summary>
        /// MethodBase.GetCurrentMethod here names ErrorMessage itself, not the method that threw;
        /// the exception text, stack trace included, goes to both the box and the log.
        /// </summary>
        private void ErrorMessage(Exception err)
        {
            ShowMessageBox(err.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Hand);
            LogToFile("ErrorCatch[[[[" + err.ToString() + "]]]]] in " + MethodBase.GetCurrentMethod().Name);
			EndThread(false);
		}


        /// <summary>
        /// Delegate type that lets EndThread queue itself onto the Dispatcher with its bool
        /// argument.
        /// </summary>
        private delegate void VoidFuncInvoke(bool bPass);
        public void EndThread(bool bPass)
        {
            // Dispatcher.Invoke is synchronous, so a worker calling EndThread waits until the UI
            // thread has applied the final status.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new VoidFuncInvoke(EndThread), new object[] { bPass });
                return;
            }
            // The close button appears only once a run has ended, whatever the outcome.
            cmdCloseButton.Visibility = System.Windows.Visibility.Visible;
            if (bPass)
            {
                txtStatus1.Text = "Complete";
                txtStatus2.Content = "Complete";
                txtStatus1.Foreground = System.Windows.Media.Brushes.LightGreen;
                LogToFile("Complete");
            }
            else
            {
                txtStatus1.Text = "Reporting Failed";
                txtStatus2.Content = "";
                txtStatus1.Foreground = System.Windows.Media.Brushes.Red;
                LogToFile("Reporting Failed");
            }
        }
        private delegate void MessageBoxInvoker(string msg, string title, MessageBoxButton button, MessageBoxImage img);
        public void ShowMessageBox(string msg, string title = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage img = MessageBoxImage.Hand)
        {
            // The box is owned by this window, and because Invoke waits, the worker stays paused
            // until the user dismisses it; the log line is written only afterwards.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new MessageBoxInvoker(ShowMessageBox), new object[] { msg, title, button, img });
                return;
            }
            MessageBox.Show(this, msg, title, button, img);
            LogToFile(msg + " in " + MethodBase.GetCurrentMethod().Name);
        }
        private delegate void LocalLogInvoker(string msg);
        /// <summary>
        /// Starts a new stage: sets the headline and clears the detail line left by LogDebug,
        /// LogWarning or LogError.
        /// </summary>
        public void LogTitle(string msg)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new LocalLogInvoker(LogTitle), new object[] { msg });
                return;
            }
            txtStatus1.Text = msg;
            txtStatus2.Content = string.Empty;
        }
        public void LogDebug(string msg)
        {
            // LogDebug, LogWarning and LogError always marshal through the Dispatcher, even on the
            // UI thread, and differ only in text colour.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                txtStatus2.Content = msg;
                // Start and end are both the document end, so the range is empty and setting Text
                // appends the message there; the colour then applies only to the new text, leaving
                // earlier lines unchanged.
                var start = Details.Document.ContentEnd;
                var end = Details.Document.ContentEnd;
                var tr = new System.Windows.Documents.TextRange(start, end);
                tr.Text = msg + "\n";
                tr.ApplyPropertyValue(TextElement.ForegroundProperty, System.Windows.Media.Brushes.LightGray);
                // Keeps the newest line in view.
                Details.ScrollToEnd();
            }));
        }

        public void LogWarning(string msg)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                txtStatus2.Content = msg;
                var start = Details.Document.ContentEnd;
                var end = Details.Document.ContentEnd;
                var tr = new System.Windows.Documents.TextRange(start, end);
                tr.Text = msg + "\n";
                tr.ApplyPropertyValue(TextElement.ForegroundProperty, System.Windows.Media.Brushes.Yellow);
                Details.ScrollToEnd();
            }));
        }
        public void LogError(string msg)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
            {
                txtStatus2.Content = msg;
                var start = Details.Document.ContentEnd;
                var end = Details.Document.ContentEnd;
                var tr = new System.Windows.Documents.TextRange(start, end);
                tr.Text = msg + "\n";
                tr.ApplyPropertyValue(TextElement.ForegroundProperty, System.Windows.Media.Brushes.Red);
                Details.ScrollToEnd();
            }));
        }
        private void Window_Closed(object sender, EventArgs e)
        {

        }

        private void OnCmdClose(object sender, RoutedEventArgs e)
        {
            // Only reachable after EndThread has made the button visible.
            this.Close();
        }

        /// <summary>
        /// Replaces pathInfo with the contents of CEPath.xml; a missing or malformed file is
        /// ignored and the existing PathInfo is kept.
        /// </summary>
        private void LoadPathInfo()
        {
            string path = Directory.GetCurrentDirectory() + "\\CEPath.xml";
            LogDebug(path);
            try
            {
                using (StreamReader sr = new StreamReader(path))
                {


                    // XmlSerializer maps XML elements onto PathInfo's public members by name.
                    XmlSerializer serializer = new XmlSerializer(typeof(PathInfo));
                    pathInfo = (PathInfo)serializer.Deserialize(sr);

                }

            }
            catch (Exception)
            {


            }
        }
        /// <summary>
        /// Reads Conf.xml into Config, then fills defaults so the title font settings are always
        /// usable.
        /// </summary>
        private void LoadConfig()
        {
            string path = Directory.GetCurrentDirectory() + "\\Conf.xml";
            LogDebug(path);
            try
            {
                using (StreamReader sr = new StreamReader(path))
                {


                    XmlSerializer serializer = new XmlSerializer(typeof(Conf));
                    Config = (Conf)serializer.Deserialize(sr);

                }

            }
            catch (Exception)
            {


            }

            // A missing or unreadable file leaves Config null, which falls back to a default Conf.
            if (Config == null)
            {
                Config = new Conf();
            }

            // A missing or empty title font becomes Arial.
            if (Config.IndexTitleFont == null || Config.IndexTitleFont == "")
            {
                Config.IndexTitleFont = "Arial";
            }

            // A size of 0 counts as unset and becomes 12.
            if (Config.IndexTitleFontSize == 0)
            {
                Config.IndexTitleFontSize = 12;
            }
        }
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove may only be called while the left button is down, hence the check; it lets
            // the user drag the window by the label.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        /// <summary>
        /// Opens, appends to and closes the file on every call; it is called from both the UI
        /// thread and the worker.
        /// </summary>
        public void LogToFile(string logText)
        {
            // "HH" is the 24-hour clock, so morning and evening entries in the same daily file
            // read apart.
            File.AppendAllText(DebugLogPath, DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss:fff] ") + logText + Environment.NewLine);
        }

    }
}
