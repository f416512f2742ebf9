/*
 * Shows a modal, topmost message window with either one OK button or Yes and No buttons, and
 * returns the user's choice as a bool. The static ShowDialog helpers build the window, choose
 * buttons through SetButton, then block on the WPF ShowDialog call. Each click handler sets
 * DialogResult, which closes the window and becomes the returned value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RadioCEReportMaker
{
    /// <summary>
    /// BkMessageBox.xaml の相互作用ロジック
    /// </summary>
    public partial class BkMessageBox : Window
    {
        public enum BkMessageBoxType
        {
            OK,
            YesNo
        };

        /// <summary>
        /// Holds only the most recently created box; each ShowDialog call replaces it.
        /// </summary>
        static BkMessageBox _messageBox;

        public static bool ShowDialog(string msg)
        {
            _messageBox = new BkMessageBox(msg);
            _messageBox.SetButton(BkMessageBoxType.OK);
            _messageBox.Topmost = true;
            // In WPF a modal window closed without DialogResult being set returns false, so Value
            // is not null here.
            return _messageBox.ShowDialog().Value;
        }

        /// <summary>
        /// The int is cast straight to the enum: 0 gives OK and 1 gives Yes/No, while other values
        /// match no case and leave the buttons as the XAML defines them.
        /// </summary>
        public static bool ShowDialog(string msg, int type)
        {
            _messageBox = new BkMessageBox(msg);
            _messageBox.SetButton((BkMessageBoxType)type);
            _messageBox.Topmost = true;
            return _messageBox.ShowDialog().Value;
        }

        public BkMessageBox(string msg)
        {
            InitializeComponent();
            txtStatus1.Content = msg;
        }

        void SetButton(BkMessageBoxType type)
        {
            switch (type)
            {
                case BkMessageBoxType.OK:
                    OK.Visibility = Visibility.Visible;
                    OK.IsDefault = true;
                    Yes.Visibility = Visibility.Hidden;
                    No.Visibility = Visibility.Hidden;
                    break;

                case BkMessageBoxType.YesNo:
                    Yes.Visibility = Visibility.Visible;
                    No.Visibility = Visibility.Visible;
                    OK.Visibility = Visibility.Hidden;
                    break;
            }
        }
        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // MouseDragイベント取得
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }


        /// <summary>
        /// Closing through this command reports false, the same as No.
        /// </summary>
        private void OnCmdClose(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

    }
}
