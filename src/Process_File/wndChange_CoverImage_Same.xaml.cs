/*
 * Lets the user pick a folder of images and passes it to wndProgress_CoverImage_Same. That window
 * copies each song in the main window's list to the destination folder and embeds the image whose
 * file name, without its extension, matches the song's. The flow matches the single-image window:
 * an empty path blocks OK, the progress dialog runs modally, and then the destination folder is
 * opened and this window closes with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Shapes;


using System.Diagnostics;
using Path = System.IO.Path;


using MP3TagEditor.Data.MP3;
using MP3TagEditor.Data;
using MP3TagEditor.Etc_1;       // wndProgress

using System.Windows.Threading;
using System.IO;


// System.Windows.Forms.FolderBrowserDialog
using System.Windows.Forms;         


namespace MP3TagEditor.Process_File
{
    /// <summary>
    /// wndChange_CoverImage_Same.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndChange_CoverImage_Same : Window
    {
        private MainWindow                          _mainWindow ;

        private string                              _curr_CoverImage_Path ;

        FolderBrowserDialog folder_dlg;


        public wndChange_CoverImage_Same(MainWindow main_window)
        {
            folder_dlg = new FolderBrowserDialog();
            InitializeComponent();

            _mainWindow = main_window;
        }


        // [Select image] button
        private void btSelect_Image_Click(Object o, RoutedEventArgs s)
        {
            // Fully qualified because, inside this Window, DialogResult on its own names the
            // window's own property rather than the Windows Forms enum.
            if (folder_dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling the dialog leaves any earlier folder in place.
                _curr_CoverImage_Path = folder_dlg.SelectedPath;
                txtCoverImage_Path.Text = folder_dlg.SelectedPath;
            }
        }


        // [OK] button
        private void btOK_Click(Object o, RoutedEventArgs s)
        {
            // (Validation)
            if (txtCoverImage_Path.Text == "")
            {
                // Qualified because System.Windows.Forms, imported for the folder dialog, also
                // defines a MessageBox.
                System.Windows.MessageBox.Show("이미지가 저장된 폴더 경로를 선택\n(물리적 경로)");
                btSelect_Image.Focus();
                return;
            }




            // Save files.
            wndProgress_CoverImage_Same _wndProgress_CoverImage_Same = new wndProgress_CoverImage_Same(_mainWindow, _curr_CoverImage_Path);
            // Blocks until the progress window is closed with its own button.
            _wndProgress_CoverImage_Same.ShowDialog();



            // Tag 수정이 완료되면 폴더를 열고 Close() !!!
            Process.Start(Curr_State._Dest_Path + "\\");



            DialogResult = true;			// close 승인 (윈도우 창의 X 키를 누른것과 같은 결과)
            Close();
        }



        // [Cancel] button
        private void btCancel_Click(Object o, RoutedEventArgs s)
        {
            DialogResult = false;			// ("취소" 버튼 누른것과 같은 결과)
            Close();
        }



        // [How to Copy] hyberlink
        private void linkHowTo_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start("https://howto-blog.example/369");
        }



    }
}
