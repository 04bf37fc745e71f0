/*
 * Main window that gathers MP3 files into _TagInfo_List, shows them in lvTagInfo and opens other
 * windows that work on them. Files come in through the open-file dialog, a folder dialog or
 * drag-and-drop. Each of these routes calls AddingToList to read tags with TagLib, then
 * Refresh_Listview_Data so that the view re-reads the list bound to it at load. Loading also sets
 * up the open dialog and shows the saving folder held in Curr_State._Dest_Path, which the folder
 * button updates. Save and the cover-image buttons open no window while the view is empty.
 */
using MP3TagEditor.Data;
using MP3TagEditor.Data.MP3;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace MP3TagEditor
{
	public partial class MainWindow : Window
	{
		#region ① 변수-Variable ==========================================================
		/// <summary>
		/// This is the same instance that lvTagInfo shows. Add or remove entries here, then call
		/// Refresh_Listview_Data. It is public, and the cover-image windows are given this window.
		/// </summary>
		public List<One_TagInfo> _TagInfo_List = new List<One_TagInfo>();
		/// <summary>
		/// Holds the selected index taken before a delete, so the selection can be put back
		/// afterwards; -1 means no row is selected.
		/// </summary>
		int T_CurrentIndex = -1;
		/// <summary>
		/// IsExtension overwrites this on every call, so it only holds the extension of the last
		/// path checked.
		/// </summary>
		string strExtention;
		Microsoft.Win32.OpenFileDialog Ofd = new Microsoft.Win32.OpenFileDialog();
		/// <summary>
		/// There are two separate folder dialogs: FBD1 picks a folder of files to add and FBD2
		/// picks the saving folder, so each keeps its own last path.
		/// </summary>
		System.Windows.Forms.FolderBrowserDialog FBD1 = new System.Windows.Forms.FolderBrowserDialog();
		System.Windows.Forms.FolderBrowserDialog FBD2 = new System.Windows.Forms.FolderBrowserDialog();

		#endregion 변수-Variable -------------------------------------------------------------ⓕ


		#region ② 창이 로딩될 때 -Window Loaded ================================================
		public MainWindow()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Binds the list first so that later refreshes have a source, then sets up the open dialog
		/// and shows the stored saving folder.
		/// </summary>
		private void Wel_Loaded(object sender, RoutedEventArgs e)
		{
			Binding_Data();

			// Only .mp3 files are offered, and several can be picked at once.
			Ofd.Filter = "mp3 file(*.mp3)|*.mp3";
			Ofd.FileName = "";
			Ofd.Multiselect = true;

			ShowLoadedData();
		}


		#endregion 창이 로딩될 때 -Window Loaded --------------------------------------------ⓕ


		#region ③ 파일 추가 관련 버튼 -Button for file adding ==============================
		private void BtAddFiles_Click(object sender, RoutedEventArgs e)
		{
			if ((bool)Ofd.ShowDialog())
			{
				// FileNames holds one path for each picked file.
				AddingToList(Ofd.FileNames);
				Refresh_Listview_Data();
			}
		}


		private void BtAddFolders_Click(object sender, RoutedEventArgs e)
		{
			if (FBD1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Directory.GetFiles returns only the files directly inside the folder;
				// AddingToList drops any that are not mp3.
				string[] aAdded_File = Directory.GetFiles(FBD1.SelectedPath);
				AddingToList(aAdded_File);
				Refresh_Listview_Data();
			}
		}


		private void BtDeleteFiles_Click(object sender, RoutedEventArgs e)
		{
			if (lvTagInfo.Items.Count <= 0) return;

			// Rows of lvTagInfo map one-to-one onto _TagInfo_List, so the selected index removes
			// the matching entry.
			T_CurrentIndex = lvTagInfo.SelectedIndex;
			if (T_CurrentIndex < 0)
				return;

			_TagInfo_List.RemoveAt(T_CurrentIndex);
			Refresh_Listview_Data();

			// Keeps the selection at the same position, or moves it to the new last row. For
			// example, deleting index 4 of 5 rows leaves 4 rows and selects index 3. If the list
			// becomes empty, Count - 1 is -1, which clears the selection.
			if (T_CurrentIndex >= lvTagInfo.Items.Count)
				lvTagInfo.SelectedIndex = lvTagInfo.Items.Count - 1;
			else
				lvTagInfo.SelectedIndex = T_CurrentIndex;
		}


        private void BtClearAll_Click(object sender, RoutedEventArgs e)
        {
			_TagInfo_List.Clear();
			Refresh_Listview_Data();
		}



        private void BtSave_Click(object sender, RoutedEventArgs e)
        {
			// After every refresh the view's row count equals the list's count; with no rows, a
			// message is shown and no window opens.
			if(lvTagInfo.Items.Count <= 0)
            {
				MessageBox.Show("변환할 파일이 없습니다.");
				return;
            }

			// The tag window receives the list itself, and ShowDialog blocks until that window
			// closes.
			var newWindow = new Process_File.wndChange_Tag(_TagInfo_List);
			newWindow.ShowDialog();
		}
		#endregion 파일 추가 관련 버튼 -Button for file adding ---------------------------ⓕ



		#region ④ Button for function ↘︎↘︎↘︎↘︎↘︎⇩
        private void BtChange_ImageFile_Click(object sender, RoutedEventArgs e)
        {
			if (lvTagInfo.Items.Count <= 0)
			{
				MessageBox.Show("변환할 파일이 없습니다.");
				return;
			}

			// Receives this window rather than the list; both _TagInfo_List and
			// Refresh_Listview_Data are public.
			var newWindow = new Process_File.wndChange_CoverImage(this);
			newWindow.ShowDialog();
		}

        private void BtExit_Click(object sender, RoutedEventArgs e)
        {
			// Ends the whole application, not only this window.
			Application.Current.Shutdown();
		}

        private void BtChange_ImageSame_Click(object sender, RoutedEventArgs e)
        {
			if (lvTagInfo.Items.Count <= 0)
			{
				MessageBox.Show("변환할 파일이 없습니다.");
				return;
			}

			var newWindow = new Process_File.wndChange_CoverImage_Same(this);
			newWindow.ShowDialog();
        }

        #endregion ---------------------------------------------------⬆︎---------ⓕ



        #region ⑤ Button for help ↘︎↘︎↘︎↘︎↘︎⇩
        private void BtHowTo_Click(object sender, RoutedEventArgs e)
        {
			// Hands the link to the shell, which opens it in the default browser.
			System.Diagnostics.Process.Start("http://blog.example/356?category=881096#howto");
		}


        private void BtHomepage_Click(object sender, RoutedEventArgs e)
        {
			System.Diagnostics.Process.Start("http://blog.example/356?category=881096");
		}


        private void BtProgram_Info_Click(object sender, RoutedEventArgs e)
        {
            Etc_1.wndProgram_Info newWindow = new Etc_1.wndProgram_Info();
			newWindow.ShowDialog();
		}
		#endregion OnClick for button-Help -------------------------------------ⓕ



		#region ⑥ 저장폴더 지정 -Determine saving folder ====================================================
		private void BtDetermineSavingFolder_Click(object sender, RoutedEventArgs e)
		{
			if (FBD2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Stores the path in Curr_State._Dest_Path, the value ShowLoadedData reads at
				// load, and shows it in the text box; cancelling the dialog changes neither.
				Curr_State._Dest_Path = FBD2.SelectedPath;
				txtSavingPath.Text = FBD2.SelectedPath;
			}
		}

		#endregion 저장폴더 지정 -Determine saving folder ----------------------------------------------ⓕ


		#region ⑦ 창이 닫힐 때-Window Closing & Unloaded ===================================
		private void Wel_Closing(object sender, CancelEventArgs e)
		{
		}

		#endregion ---------------------------------------------- 창이 닫힐 때-Window Closing ⓕ
		// ⑦ 창이 닫힐 때 -Window Closing ................... ⬆︎


		#region ⑧ 드래그.드랍으로 데이터 추가 -Add data with drag-and-drop ==================
		private void LvFiles_DragEnter(object sender, DragEventArgs e)
		{
			// Only drags that carry file paths get the copy effect; other data is left unhandled.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effects = DragDropEffects.Copy;
				e.Handled = true;
			}
		}

        private void LvFiles_Drop(object sender, DragEventArgs e)
        {
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
            {
				// The dropped array can mix files and folders, and AddingToList handles both.
				string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
				AddingToList(fileNames);
				Refresh_Listview_Data();
            }
        }
		#endregion 드래그.드랍으로 데이터 추가 -Add data with drag-and-drop -------------------ⓕ



		#region ⑨ User definition function field - 사용자 정의 함수 모음 ===================
		#region  저장된 정보 보이기 -Show data which is saved in file ..........................
		private void ShowLoadedData()
        {
			txtSavingPath.Text = Curr_State._Dest_Path;
        }
		#endregion 저장된 정보 보이기 -Show data which is saved in file -----------------------ⓕ


		#region ◼︎ 선택된 파일 목록에 추가하기 : 서브 (폴더 or 파일 구별 없이 일단 추가) -Adding ######
		/// <summary>
		/// An mp3 path adds one entry, and a folder adds one entry per mp3 file directly inside it.
		/// Entries are only appended, with no duplicate check, so adding the same file twice gives
		/// two entries.
		/// </summary>
		private void AddingToList(string[] fileNames)
		{

			bool bFile = false;
			for (int i = 0; i < fileNames.Length; i++)
			{
				// Any path that is not an existing directory counts as a file, even one that does
				// not exist.
				bFile = IsFile(fileNames[i]);
				if (bFile)
				{
					if (IsExtension(fileNames[i]))
					{
						One_TagInfo OneTag_Info = new One_TagInfo();

						// TagLib.File.Create throws on files it cannot read; such a file is named in
						// a message and left out, and the rest of the batch is still added.
						TagLib.File oFile;
						try { oFile = TagLib.File.Create(fileNames[i]); }
						catch (Exception ex) { MessageBox.Show(fileNames[i] + "\n" + ex.Message); continue; }
						using (oFile)
						{
							OneTag_Info.Path_Filename = fileNames[i];
							OneTag_Info.Name = Path.GetFileNameWithoutExtension(fileNames[i]);
							OneTag_Info.Title = oFile.Tag.Title;
							// Joins performers with commas and no spaces: ["A", "B", "C"] gives
							// "A,B,C", with no comma after the last one.
							for (int j = 0; j < oFile.Tag.Performers.Length; j++)
							{
								OneTag_Info.Performers += oFile.Tag.Performers[j];
								if (j < oFile.Tag.Performers.Length - 1)
								{
									OneTag_Info.Performers += ",";
								}
							}
							OneTag_Info.Album = oFile.Tag.Album;
							// The entry is added only after every field is filled, so a file that
							// fails to open leaves no partial entry.
							_TagInfo_List.Add(OneTag_Info);
						}   // 임시 생성하였던, 모든 정보를 리스트에 더하고 나면 TagLib.File oFile 은 해제시키자
					}
				}
                else if (!bFile)
                {
					// GetFiles is not recursive, so files in subfolders are not added.
					DirectoryInfo diInfo = new DirectoryInfo(fileNames[i]);
					foreach (var item in diInfo.GetFiles())
					{
						if (IsExtension(item.FullName))
						{
							One_TagInfo OneTag_Info = new One_TagInfo();

							TagLib.File oFile;
							// Reads each file the same way as the file branch above, including the
							// message and skip when reading fails.
							try { oFile = TagLib.File.Create(item.FullName); }
							catch (Exception ex) { MessageBox.Show(item.FullName + "\n" + ex.Message); continue; }
							using (oFile)
							{
								OneTag_Info.Path_Filename = item.FullName;
								OneTag_Info.Name = Path.GetFileNameWithoutExtension(item.FullName);
								OneTag_Info.Title = oFile.Tag.Title;
								for (int j = 0; j < oFile.Tag.Performers.Length; j++)
								{
									OneTag_Info.Performers += oFile.Tag.Performers[j];
									if (j < oFile.Tag.Performers.Length - 1)
									{
										OneTag_Info.Performers += ",";
									}
								}
								OneTag_Info.Album = oFile.Tag.Album;
								_TagInfo_List.Add(OneTag_Info);
							}   // 임시 생성하였던, 모든 정보를 리스트에 더하고 나면 TagLib.File oFile 은 해제시키자
						}
					}
				}
			}
		}
		#endregion 선택된 파일 목록에 추가하기 : 서브 (폴더 or 파일 구별 없이 일단 추가) -Adding #########################

		#region  파일 연결 : 리스트뷰의 소스와 원본 리스트 연결 (리스트뷰 갱신에 요긴) Bind listview datasource into original list variable
		private void Binding_Data()
        {
			// List<T> raises no change notices, so the view only sees additions and removals after
			// Refresh_Listview_Data.
			lvTagInfo.ItemsSource = _TagInfo_List;
		}
        #endregion 파일 연결 : 리스트뷰의 소스와 원본 리스트 연결 (리스트뷰 갱신에 요긴) Bind listview datasource into original list variable ---ⓕ

        #region  화면 리스트뷰 -Refresh listview ###
        /// <summary>							
        /// Refresh listview			   
        /// </summary>
        public void Refresh_Listview_Data()
		{
			// Makes the view re-read its ItemsSource, picking up added, removed and changed
			// entries.
			lvTagInfo.Items.Refresh();
		}
		#endregion 리스트뷰 갱신하기 -Refresh listview ---------ⓕ



		#region 파일인지 폴더인지 확인 : 좋은 생각 https://stackoverflow.com/questions/1395205/better-way-to-check-if-a-path-is-a-file-or-a-directory 20181127
		/// <summary>
		/// Check if the selected one is file or directory
		/// </summary>
		/// <param name="inputToCheck">File or directory</param>
		/// <returns>True : file / False : directory</returns>
		private bool IsFile(string inputToCheck)
		{
			// Only an existing directory gives false; every other path, even a missing one, is
			// treated as a file.
			if (Directory.Exists(inputToCheck))
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion [ ] 파일인지 폴더인지 확인 : 좋은 생각 https://stackoverflow.com/questions/1395205/better-way-to-check-if-a-path-is-a-file-or-a-directory 20181127ⓕ


		#region  확장자가 mp3인지 구별해주는 함수 -Check extension : Compare extension of File with mp3
		private bool IsExtension(string inputToCheck)
        {
			// GetExtension keeps the dot, so "song.mp3" gives ".mp3"; a name with no extension
			// does not match.
			strExtention = Path.GetExtension(inputToCheck);
			// Any case matches, such as ".mp3", ".MP3" or ".Mp3".
			if(string.Equals(strExtention, ".mp3", StringComparison.OrdinalIgnoreCase))
            {
				return true;
            }

			return false;
        }
        #endregion [ ] 확장자가 mp3인지 구별해주는 함수 -Check extension : Compare extension of File with mp3 ------ⓕ
        #endregion ------------------------------------------------- ⑨ 사용자 정의 함수 모음 User definition function ⓕ

    }
}
