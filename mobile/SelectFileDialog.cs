using System.IO;
using System.Windows.Forms;

namespace MP3TagEditor
{
    /// <summary>
    /// Picks one file. Filter is a pattern list such as "*.jpg;*.jpeg;*.png". After OK,
    /// SelectedFile is the chosen file and InitialDirectory its folder.
    /// </summary>
    public class SelectFileDialog
    {
        public string Filter { get; set; }
        public string InitialDirectory { get; set; }
        public string SelectedFile { get; private set; }

        public DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Filter + "|" + Filter;
                dialog.InitialDirectory = InitialDirectory;

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SelectedFile = dialog.FileName;
                    InitialDirectory = Path.GetDirectoryName(dialog.FileName);
                }
                return result;
            }
        }
    }
}
