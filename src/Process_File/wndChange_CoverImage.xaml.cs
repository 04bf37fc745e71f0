/*
 * Lets the user pick one image file and then runs wndProgress_CoverImage with that path over the
 * main window's songs. OK refuses to continue while the path box is empty. Otherwise it waits for
 * the progress dialog to close, opens the destination folder from Curr_State in the shell, and
 * closes this window with a true result. Cancel closes it with false.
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

using Microsoft.Win32;




namespace MP3TagEditor.Process_File
{
    /// <summary>
    /// wndChange_CoverImage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndChange_CoverImage : Window
    {
        private MainWindow      _mainWindow;

        private string          _curr_CoverImage_PathFilename;

        private OpenFileDialog  _curr_OpenFileDialog;


        public wndChange_CoverImage(MainWindow main_window)
        {
            _curr_OpenFileDialog = new OpenFileDialog();        

            InitializeComponent();


            _mainWindow = main_window;
        }


        // [Select image] button
        private void btSelect_Image_Click(Object o, RoutedEventArgs s)
        {
            // ShowDialog returns a nullable bool, and only true stores the choice, so cancelling
            // or a null result keeps any earlier pick.
            if (_curr_OpenFileDialog.ShowDialog() == true)
            {
                _curr_CoverImage_PathFilename = _curr_OpenFileDialog.FileName;
                txtCoverImage_PathFilename.Text = _curr_OpenFileDialog.FileName;
            }
        }


        // [OK] button
        private void btOK_Click(Object o, RoutedEventArgs s)
        {
            // (Validation)
            if (txtCoverImage_PathFilename.Text == "")
            {
                MessageBox.Show("이미지 파일을 선택");
                // Moving focus back to the select button leaves the window open for another try.
                btSelect_Image.Focus();
                return;
            }



            // Save files.
            wndProgress_CoverImage  _wndProgress_CoverImage = new wndProgress_CoverImage(_mainWindow, _curr_CoverImage_PathFilename);
            // Blocks until the progress window closes, so the folder is opened only after that
            // window is gone.
            _wndProgress_CoverImage.ShowDialog();



            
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
