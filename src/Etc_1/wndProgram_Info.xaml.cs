/*
 * Program information window: one button closes it, and the other opens the license dialog modally
 * and waits for it to close.
 */
using System.Windows;
using System.Windows.Controls;

namespace MP3TagEditor.Etc_1
{
	public partial class wndProgram_Info : Window
	{
		public wndProgram_Info()
		{
			InitializeComponent();
		}

		private void BtExit_Click(object sender, RoutedEventArgs e)
        {
			this.Close();
        }

        private void BtOpensource_Click(object sender, RoutedEventArgs e)
        {
			wndOpensource_License newWindow = new wndOpensource_License();
			newWindow.ShowDialog();
		}
    }
}
