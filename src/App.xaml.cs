/*
 * Creates and shows the main window at startup, and shows the full text of any exception thrown
 * while building or showing it in a message box.
 */
using BriroTroRadioReport;
using System;
using System.Windows;

namespace RadioCEReportMaker
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                MainWindow mainWindow = new MainWindow();
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
