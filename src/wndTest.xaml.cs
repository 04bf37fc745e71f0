/*
 * Window that only loads its XAML layout and has no other code.
 */
using System.Windows;
using System.Windows.Controls;

namespace MP3TagEditor
{
	public partial class wndTest : Window
	{
		public wndTest()
		{
			InitializeComponent();
		}
	}
}
