using System.Windows;

namespace MP3TagEditor
{
	public partial class App : Application
	{
	}
}
