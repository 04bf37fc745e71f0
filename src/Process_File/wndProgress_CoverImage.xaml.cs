/*
 * Copies every listed MP3 into the destination folder and replaces the cover art in each copy,
 * advancing a progress bar per file. It starts from ContentRendered so the window is visible
 * before the loop runs on the UI thread. Sources that throw are collected in
 * _NotRename_Path_Filename. The Close button is enabled only when the loop ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using MP3TagEditor.Data;

namespace MP3TagEditor.Process_File
{
    public partial class wndProgress_CoverImage : Window
    {
        /// <summary>
        /// Matches DependencyObject.SetValue so the progress bar update can be queued through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, Object value);

        MainWindow _MainWindow;
        /// <summary>
        /// Public so the opener can read, after the dialog closes, which source paths failed.
        /// </summary>
        public List<string> _NotRename_Path_Filename;

        string _CoverImage_Path_Filename;

        public wndProgress_CoverImage(MainWindow main_window, string coverImage_path_filename)
        {
            _NotRename_Path_Filename = new List<string>();

            InitializeComponent();

            _MainWindow = main_window;
            _CoverImage_Path_Filename = coverImage_path_filename;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Rename_File();
        }

        public void Rename_File()
        {
            List<string> notrename_path_filename = new List<string>();
            string fileName_Dest = "";

            // Cleared because Rename_File is public and may run more than once on the same window.
            _NotRename_Path_Filename.Clear();

            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = _MainWindow._TagInfo_List.Count; // 최대치 = 총 파일 갯수 = 리스트 컨트롤의 총 레코드 갯수
            this.progressBar1.Value = 0;

            double progress_value = 0;
            UpdateProgressBarDelegate updatePbDelegate = new UpdateProgressBarDelegate(progressBar1.SetValue); // progressbar active용 

            for (int ix = 0; ix < _MainWindow._TagInfo_List.Count; ix++)
            {
                try
                {
                    // Missing sources are skipped without a failure entry or progress step.
                    if (!File.Exists(_MainWindow._TagInfo_List[ix].Path_Filename))
                    {
                        continue; // 읽을 파일이 없으면 Exception 발생하기때문에 체크 코드 추가, 2021.08.20
                    }

                    fileName_Dest = Curr_State._Dest_Path + "\\" + Path.GetFileName(_MainWindow._TagInfo_List[ix].Path_Filename);
                
                    // Overwrite is true, so a same-named file already in the destination is
                    // replaced; the original source is never tagged.
                    File.Copy(_MainWindow._TagInfo_List[ix].Path_Filename, fileName_Dest, true); // 변환된 파일을 복사하는데 overwrite. 2021.08.21

                    Write_TagLibSharp(fileName_Dest, _CoverImage_Path_Filename);

                    // Invoking at Background priority lets pending rendering run first, so the bar
                    // repaints despite the blocking loop.
                    progress_value++;
                    // ProgressBar에 value 증가시킴.
                    Dispatcher.Invoke(updatePbDelegate, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, progress_value });
                }
                catch               
                {
                    _NotRename_Path_Filename.Add(_MainWindow._TagInfo_List[ix].Path_Filename);
                }
            }

            // Forced to the maximum because skipped or failed files never advanced it; with three
            // files and the second missing, the bar goes 1, 1, 2, then jumps to 3.
            progressBar1.Value = _MainWindow._TagInfo_List.Count;
            
            txbStatus.Text = "모든 파일을 처리했습니다.";
            btClose.IsEnabled = true;
        }

        private void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Write_TagLibSharp(string path_filename, string coverImage_filename)
        {           
            using (TagLib.File file = TagLib.File.Create(path_filename))
            {
                TagLib.IPicture[] pictures = new TagLib.IPicture[1];
                pictures[0] = new TagLib.Picture(coverImage_filename);
                // Assigning a one-element array replaces every existing picture with the single
                // cover image; Save writes it to the copy before disposal.
                file.Tag.Pictures = pictures;

                file.Save();
            }

        }         
    }
}
