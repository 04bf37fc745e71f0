/*
 * Dialog that asks which tags to change and their new values, then hands the file list and entered
 * text to a modal wndProgress. The three checkboxes mirror the shared Curr_State flags. On load
 * the flags are copied into the checkboxes, and each Checked/Unchecked handler writes its flag
 * back and shows or hides its inputs. Confirming opens the destination folder after processing.
 */
using System.Collections.Generic;
using System.Windows;

using MP3TagEditor.Data.MP3;
using MP3TagEditor.Data;
using MP3TagEditor.Etc_1;

namespace MP3TagEditor.Process_File
{
    public partial class wndChange_Tag : System.Windows.Window
    {
        /// <summary>
        /// Received from the caller and passed unchanged to wndProgress; this window never reads or
        /// edits the entries.
        /// </summary>
        List<One_TagInfo> _TagInfo_List;

        public wndChange_Tag(List<One_TagInfo> taginfo_list)
        {
            InitializeComponent();

            _TagInfo_List = taginfo_list;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Init_Checked();
        }

        private void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            // All three text values are always passed, even for unchecked tags; only the
            // Curr_State flags record which ones were chosen.
            wndProgress mp3_edit = new wndProgress(_TagInfo_List, txtTitle.Text, txtPerformers.Text, txtAlbum.Text);
            mp3_edit.ShowDialog();
            // ShowDialog blocks, so the destination folder is opened only after the progress
            // window closes, with a trailing backslash on Curr_State._Dest_Path.
            System.Diagnostics.Process.Start(Curr_State._Dest_Path + "\\");
            DialogResult = true;
            Close();
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Hidden rather than Collapsed in the unchecked handlers keeps each field's layout space,
        /// so toggling does not shift the other rows.
        /// </summary>
        private void chkTitle_Checked(object sender, RoutedEventArgs e)
        {
            Curr_State._Is_Change_Title = true;
            tbTitle.Visibility = Visibility.Visible;
            txtTitle.Visibility = Visibility.Visible;
        }

        private void chkTitle_Unchecked(object sender, RoutedEventArgs e)
        {
            Curr_State._Is_Change_Title = false;
            tbTitle.Visibility = Visibility.Hidden;
            txtTitle.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The two example text blocks belong to the performers field and appear and disappear
        /// together with it.
        /// </summary>
        private void chkPerformers_Checked(object sender, RoutedEventArgs e)
        {
            Curr_State._Is_Change_Performers = true;
            tbPerformers.Visibility = Visibility.Visible;
            txtPerformers.Visibility = Visibility.Visible;
            tbExample_Performers_1.Visibility = Visibility.Visible;
            tbExample_Performers_2.Visibility = Visibility.Visible;
        }

        private void chkPerformers_Unchecked(object sender, RoutedEventArgs e)
        {
            Curr_State._Is_Change_Performers = false;
            tbPerformers.Visibility = Visibility.Hidden;
            txtPerformers.Visibility = Visibility.Hidden;
            tbExample_Performers_1.Visibility = Visibility.Hidden;
            tbExample_Performers_2.Visibility = Visibility.Hidden;
        }

        private void chkAlbum_Checked(object sender, RoutedEventArgs e)
        {
            Curr_State._Is_Change_Album = true;
            tbAlbum.Visibility = Visibility.Visible;
            txtAlbum.Visibility = Visibility.Visible;
        }

        private void chkAlbum_Unchecked(object sender, RoutedEventArgs e)
        {
            Curr_State._Is_Change_Album = false;
            tbAlbum.Visibility = Visibility.Hidden;
            txtAlbum.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Setting IsChecked raises Checked or Unchecked only when the value changes, so inputs
        /// left at their default state are not re-toggled here.
        /// </summary>
        private void Init_Checked()
        {
            chkTitle.IsChecked = Curr_State._Is_Change_Title;
            chkPerformers.IsChecked = Curr_State._Is_Change_Performers;
            chkAlbum.IsChecked = Curr_State._Is_Change_Album;
        }
    }
}
