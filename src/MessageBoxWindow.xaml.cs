/*
 * A yes/no dialog showing caller-supplied texts and centered over the application's main window.
 * Pressing a button sets DialogResult to true or false and closes the window. Setting DialogResult
 * requires the window to be opened with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using JalraLix.Properties;

namespace JalraLix
{
    /// <summary>
    /// MessageBoxWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MessageBoxWindow : Window
    {
        public MessageBoxWindow(string message, string message_yes, string message_no)
        {
            InitializeComponent();
            this.Title = Properties.Resources.App_Name;
            this.MessageText.Text = message;
            this.YesText.Content = message_yes;
            this.NoText.Content = message_no;

            // ウィンドウの表示位置をメインウィンドウの中央に合わせる。
            this.Left = Application.Current.MainWindow.Left + (Application.Current.MainWindow.Width / 2) - (this.Width / 2);
            // Relies on Application.Current.MainWindow already being set. Example: main Top 100,
            // main Height 600 and dialog Height 200 give 100 + 300 - 100 = 300.
            this.Top = Application.Current.MainWindow.Top + (Application.Current.MainWindow.Height / 2) - (this.Height / 2);
        }

        #region Event Handler
        private void YesText_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void NoText_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        #endregion
    }
}
