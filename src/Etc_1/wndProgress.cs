/*
 * Shows a progress window that copies every listed song into the destination folder from
 * Curr_State and writes the new title, performers and album into each copy, leaving the source
 * files unchanged. The constructor stores the list and the new values. Once the window has been
 * drawn, ContentRendered starts Rename_File on the UI thread. Tag_Change writes each copy, and the
 * per-field flags decide which of the three tags change. Paths that fail are collected in
 * _NotRename_Path_Filename, and the close button is enabled only after the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;




using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

using taglib = TagLib;      // taglib-sharp-1.7.dll


using MP3TagEditor.Data.MP3;
using MP3TagEditor.Data;


namespace MP3TagEditor.Etc_1
{
    /// <summary>
    /// wndProgress.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndProgress : Window
    {
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, object value);

        private List<One_TagInfo>  _TagInfo_List ;

        private string  _title ;
        private string  _performers ;
        private string  _album ;

        /// <summary>
        /// Source paths whose copy or tag write threw during the last run; the list is cleared at
        /// the start of Rename_File.
        /// </summary>
        public List<string>  _NotRename_Path_Filename ;


        public wndProgress(List<One_TagInfo> taginfo_list, string new_title, string new_performers, string new_album) 
        {
            _NotRename_Path_Filename = new List<string>();

            InitializeComponent();

            _TagInfo_List      = taginfo_list ;

            _title = new_title;

            _performers = new_performers;

            _album = new_album;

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
            string        dest_path_filename ="" ;

            _NotRename_Path_Filename.Clear() ;

            progressBar1.Minimum = 0 ;
            progressBar1.Maximum = _TagInfo_List.Count ;
            progressBar1.Value = 0 ;

            double  progress_value = 0.0 ;
            UpdateProgressBarDelegate updProgress = new UpdateProgressBarDelegate(progressBar1.SetValue);

            for (int i = 0; i < _TagInfo_List.Count ; i++) {
                try {
                    // file을 변경위치로 복사하고 복사한 file의 tag를 변경한다.

                    if (System.IO.File.Exists(_TagInfo_List[i].Path_Filename)) {
                        // 새로운 파일이름 - "변경 대상 폴더\파일이름"
                        dest_path_filename = Curr_State._Dest_Path + "\\" + Path.GetFileName(_TagInfo_List[i].Path_Filename);


                        // Overwrites any file of the same name already in the destination, so two
                        // sources with the same file name in different folders leave only the
                        // later one.
                        File.Copy(_TagInfo_List[i].Path_Filename, dest_path_filename, true);         // (overwrite==true)

                        Tag_Change(dest_path_filename, _title, _performers, _album);

                        // Counts only files that were copied and tagged; a missing source is
                        // skipped without being counted or recorded, so the bar may fall short
                        // until the final assignment fills it.
                        progress_value++ ;
                        // Process 진행을 보여주기
                        this.Dispatcher.Invoke(updProgress, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, progress_value });

                    }
                }
                catch {
                    _NotRename_Path_Filename.Add(_TagInfo_List[i].Path_Filename) ;
                }
            }

            // 작업의 끝를 보여주기
            progressBar1.Value = _TagInfo_List.Count ;
            txbStatus.Text = "※ 작업 완료" ;
            btClose.IsEnabled = true ;


        }


        private void btClose_Click(
            Object o
            , RoutedEventArgs s
        )
        {
            DialogResult = true;
            Close();
        }


        private void Tag_Change(string file_path_name, string ttl, string pfm, string alb)
        {

            // ※ tag-sharp library를 이용한 Tag Modify
            using( taglib.File  mpeg = taglib.File.Create( file_path_name ) )
            {
                if (Curr_State._Is_Change_Title)
                    mpeg.Tag.Title = ttl;

                if( Curr_State._Is_Change_Performers )
                {
                    // Splits on commas with no trimming, so "A, B" becomes "A" and " B", and an
                    // empty string gives a single empty performer.
                    string[] str_perfr = pfm.Split(new char[] { ',' });
                    mpeg.Tag.Performers = str_perfr;
                }

                if( Curr_State._Is_Change_Album )
                    mpeg.Tag.Album = alb ;

                mpeg.Save();

            }

        }

    }
}
