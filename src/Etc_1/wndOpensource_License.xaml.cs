/*
 * Dialog that shows the open-source license; OK closes it with DialogResult set to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace MP3TagEditor.Etc_1
{
	public partial class wndOpensource_License : Window
	{
		public wndOpensource_License()
		{
			InitializeComponent();
		}

		private void BtOK_Click(object sender, RoutedEventArgs e)
        {
			this.DialogResult = true;
			this.Close();
        }
    }
}
