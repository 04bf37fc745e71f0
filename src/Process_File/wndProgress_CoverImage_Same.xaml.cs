using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;



using System.Windows.Threading ;            // Dispatcher
using System.IO;

using taglib = TagLib;      // taglib-sharp-1.7.dll



using MP3TagEditor.Data;
using MP3TagEditor.Data.MP3;


namespace MP3TagEditor.Process_File
{
    /// <summary>
    /// wndProgress_CoverImage_Same.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndProgress_CoverImage_Same : Window
    {
        /// <summary>
        /// Signature matches DependencyObject.SetValue, so progressBar1.SetValue can be queued
        /// through the Dispatcher.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, object value);

        private MainWindow              _mainWindow ;

        /// <summary>
        /// Source paths whose copy or picture write threw; cleared at the start of each run.
        /// </summary>
        public List<string>             _NotRename_Path_Filename ;

        private string                  _coverImage_path ;

        /// <summary>
        /// The folder is listed once per run, and every song is matched against that same snapshot.
        /// </summary>
        private DirectoryInfo           _di;
        private FileInfo[]              _files;
        private string                  _Loaded_FnWoExt ;       // FileNameWithoutExtension
        private string                  _Files_FnWoExt ;        // FileNameWithoutExtension


        public wndProgress_CoverImage_Same(MainWindow main_window, string coverImage_path)
        {
            _NotRename_Path_Filename = new List<string>();

            InitializeComponent();

            _mainWindow = main_window;
            
            _coverImage_path = coverImage_path;
        }


        // Rename File Process
        private void Window_ContentRendered(Object o, EventArgs s)
        {
            Rename_File();
        }


        //
        // Rename File Process
        //
        public void Rename_File()
        {
            string  dest_path_filename = "";

            _NotRename_Path_Filename.Clear();           

            progressBar1.Minimum = 0;
            // Reads the main window's current list, so the batch covers whatever songs are loaded
            // at the moment this window renders.
            progressBar1.Maximum = _mainWindow._TagInfo_List.Count;
            progressBar1.Value = 0;

            double                          progress_value = 0.0;
            UpdateProgressBarDelegate       updProgress = new UpdateProgressBarDelegate(progressBar1.SetValue);

            _di = new DirectoryInfo(_coverImage_path);
            // Listing happens outside the per-file try, so a missing or unreadable folder throws
            // out of Rename_File instead of being recorded per song.
            _files = _di.GetFiles(); 


            for( int i = 0; i < _mainWindow._TagInfo_List.Count; i++ )
            {

                // A failure on one file is recorded and the loop continues; sources that no longer
                // exist are skipped and not recorded.
                try {
                    // file을 변경위치로 복사하고 복사한 file의 이미지를 변경한다.

                    if (System.IO.File.Exists(_mainWindow._TagInfo_List[i].Path_Filename))
                    {
                        // 새로운 파일이름 - "변경 대상 폴더\파일이름"
                        dest_path_filename = Curr_State._Dest_Path + "\\" + Path.GetFileName(_mainWindow._TagInfo_List[i].Path_Filename);


                        File.Copy(_mainWindow._TagInfo_List[i].Path_Filename, dest_path_filename, true);         // (overwrite==true)




                        // A song with no matching image is still copied and counted as done, but
                        // keeps its old picture.
                        FindAndSave_Image(dest_path_filename);


                        // Counts only successful files; the final assignment below fills the bar
                        // regardless.
                        progress_value++;
                        // Process 진행을 보여주기
                        this.Dispatcher.Invoke(updProgress, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, progress_value });


                    }
                }
                catch {
                    _NotRename_Path_Filename.Add(_mainWindow._TagInfo_List[i].Path_Filename) ;
                }
            }

            // 작업의 끝를 보여주기
            progressBar1.Value = _mainWindow._TagInfo_List.Count;
            txbStatus.Text = "※ 작업 완료";
            btClose.IsEnabled = true;
        }


        private void btClose_Click(Object o, RoutedEventArgs s)
        {
            DialogResult = true;
            Close();
        }


        // *** Embedded Image 삽입 및 교체(변경) by tag-sharp library ***
        private void FindAndSave_Image(string file_path_name)
        {
            // from path_filename to FileNameWithoutExtension(FnWoExt)
            _Loaded_FnWoExt = Path.GetFileNameWithoutExtension(file_path_name);


            // Every image in the folder whose base name equals the song's is applied in turn, so
            // with both "song.jpg" and "song.png" the later one in listing order wins.
            for (int i = 0; i < _files.Length; i++)
            {
                // from _files(FileInfo[]) to FileName(w/o Ext)
                _Files_FnWoExt = Path.GetFileNameWithoutExtension(_files[i].FullName);


                // Ordinal, case-sensitive match on the name without extension: "Song.mp3" pairs
                // with "Song.jpg" but not with "song.jpg".
                if (_Loaded_FnWoExt == _Files_FnWoExt)
                {
                    // Process by tag-sharp library
                    using (taglib.File mpeg = taglib.File.Create(file_path_name))
                    {
                        // A one-element array replaces all pictures already embedded in the tag,
                        // not only the front cover.
                        taglib.IPicture[] mp3_pictures = new taglib.IPicture[1];
                        // The MIME type comes from the extension; a file of the same name that is
                        // no image, such as the song itself, is skipped. An exception from reading
                        // it is caught by the caller's loop.
                        mp3_pictures[0] = new taglib.Picture(_files[i].FullName);
                        if (!mp3_pictures[0].MimeType.StartsWith("image/"))
                            continue;

                        mpeg.Tag.Pictures = mp3_pictures;

                        mpeg.Save();
                    }
                }
            }
        }

    }
}
