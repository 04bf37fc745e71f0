/*
 * Lets the user open an MP3 file, edit its ID3v1 and ID3v2 text fields and its front and back
 * cover pictures in a Sense list, and write the changes back through TagLib. Form load builds four
 * expandable list items whose children are the editors. Opening a file clears the editors, creates
 * the TagLib file, then reads the ID3v1 tag, the ID3v2 tag and the album art in that order. Saving
 * copies the editors into the two tag objects and saves the file. The options manager remembers
 * the initial directories of both file dialogs: it is loaded in the constructor and saved when the
 * form closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using TagLib;
using OpenNETCF.Drawing.Imaging;

namespace MP3TagEditor
{
	public partial class MainFormSense : Form
	{
        #region Variables

        /// <summary>
        /// Full path of the open MP3, empty until a file has been chosen. OnBeforeShowItemChildren
        /// refuses to expand any list item while this is empty, so no editor can be reached before
        /// a file is open.
        /// </summary>
        string _selectedMp3FilePath = string.Empty;
        /// <summary>
        /// Only the part after the last path separator; it is shown in the header and in the save
        /// result messages.
        /// </summary>
        string _selectedMp3FileName = string.Empty;

        /// <summary>
        /// Supplies the genre list for both genre combos in the same order, which is what lets the
        /// copy buttons copy a genre by its position.
        /// </summary>
        GenreManager _genreManager = new GenreManager();
        /// <summary>
        /// Holds the remembered MP3 and image directories. It is read in the constructor and
        /// written in MainFormSense_Closing, so a directory chosen in one session is offered in the
        /// next.
        /// </summary>
        OptionsManager _optionsManager = new OptionsManager();
        AboutForm aboutForm = new AboutForm();
        /// <summary>
        /// One dialog for MP3 files and one for cover images, so each keeps its own filter and
        /// starting directory.
        /// </summary>
        SelectFileDialog _selectMp3Dialog;
        SelectFileDialog _selectImageDialog;
        /// <summary>
        /// TagLib file created on open and written on save. Edits to the two tag objects below
        /// reach disk only through this file's Save call.
        /// </summary>
        TagLib.File _currentFile = null;
        /// <summary>
        /// Set by ReadId3v1 and ReadId3v2 from the open file. Either one is null when the file has
        /// no tag of that kind.
        /// </summary>
        TagLib.Id3v1.Tag _tagID3v1 = null;
        TagLib.Id3v2.Tag _tagID3v2 = null;
        Font headerFont;
        /// <summary>
        /// Thumbnail sizes, taken from the picture boxes when they are created in the load handler
        /// and passed to CreateThumbnail.
        /// </summary>
        Size pbFrontCoverSize;
        Size pbBackCoverSize;
        /// <summary>
        /// Depth of the list navigation. -1 means the top level is showing; each shown child level
        /// adds one, and the soft key labels are put back only when it returns to -1.
        /// </summary>
        int _childLevel = -1;

        #endregion

        #region Constructor

        public MainFormSense()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Used by FitText2Header to measure the file name before it goes into the header
			// control.
			headerFont = new Font(SenseFontNames.Header, SenseFontSizes.Header, FontStyle.Regular);

            _selectMp3Dialog = new SelectFileDialog();
            // The MP3 dialog lists only .mp3 files, and the image dialog below lists only JPEG and
            // PNG files.
            _selectMp3Dialog.Filter = "*.mp3";
           
            _selectImageDialog = new SelectFileDialog();
            _selectImageDialog.Filter = "*.jpg;*.jpeg;*.png";

            // Loaded before any dialog is shown, because both dialogs take their InitialDirectory
            // from these options.
            _optionsManager.DeserializeFromXML();
        }

        #endregion

        #region Image Sample

        /// <summary>
        /// Decodes the stream through the imaging factory and scales it to the given size, keeping
        /// the source pixel format. Any failure is swallowed and null is returned, and callers pass
        /// that result straight to SetImage.
        /// </summary>
        public IBitmapImage CreateThumbnail(Stream stream, Size size)
        {
            // Stays null if any step below throws.
            IBitmapImage thumbnail = null;
            try
            {
                StreamOnFile istream = new StreamOnFile(stream); // takes ownership of the stream
                IImagingFactory imagingFactory = new ImagingFactoryClass();

                // create IImage
                IImage image;
                // Decodes the image; the info read next is needed only for its pixel format.
                imagingFactory.CreateImageFromStream(istream, out image);

                ImageInfo info;
                image.GetImageInfo(out info);

                // create thumb
                imagingFactory.CreateBitmapFromImage(image, (uint)size.Width, (uint)size.Height, info.PixelFormat, InterpolationHint.InterpolationHintDefault, out thumbnail);
            }
            catch (Exception)
            {
            }
            // Null when decoding or scaling failed.
            return thumbnail;
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs once when the form loads. It builds the whole list UI in code: four top-level items
        /// (ID3v1, ID3v2, front cover, back cover), each with a divider followed by its editors as
        /// children.
        /// </summary>
        private void MainFormSense_Load(object sender, EventArgs e)
        {
            lblFileName.Text = "No file selected";

            //SIP
            inputPanel.Enabled = false;
            // The keyboard spacer starts hidden with zero height, so panelMain fills the form
            // until the input panel is enabled.
            panelSIP.Visible = false;
            panelSIP.Height = 0;

            //SenseListCtrl
            senseListCtrl.OnBeforeShowItemChildren += OnBeforeShowItemChildren;
            senseListCtrl.OnShowItemChildren += OnShowItemChildren;
            senseListCtrl.OnHideItemChildren += OnHideItemChildren;

            #region ItemID3v1

            // With ProcessEntireButton set, a tap anywhere on the item opens its children.
            itmMoreID3v1 = new SensePanelMoreItem("ID3v1");
            itmMoreID3v1.ButtonAnimation = true;
            itmMoreID3v1.ProcessEntireButton = true;
            itmMoreID3v1.PrimaryText = String.Format("ID3v1");
            itmMoreID3v1.SecondaryText = "Edit ID3v1 tag";
            senseListCtrl.AddItem(itmMoreID3v1);

            itmMoreID3v1.Children.Add(new SensePanelDividerItem("DividerId3v1", "ID3v1 Tag"));

            txtID3v1TrackNo = new SensePanelTextboxItem("Track#");
            txtID3v1TrackNo.LabelText = "Track #";
            txtID3v1TrackNo.Text = "";
            // The track box is half the client width, and its three-digit limit matches the 1 to
            // 255 range checked in SetId3v1Tag.
            txtID3v1TrackNo.Width = this.ClientSize.Width / 2;
            txtID3v1TrackNo.ShowSeparator = false;
            txtID3v1TrackNo.MaxLength = 3;
            itmMoreID3v1.Children.Add(txtID3v1TrackNo);

            txtID3v1Title = new SensePanelTextboxItem("Title");
            txtID3v1Title.LabelText = "Title";
            txtID3v1Title.Text = "";
            txtID3v1Title.ShowSeparator = false;
            // 30 characters is the same limit that OnButtonID3v2CopyToID3v1 cuts titles, artists
            // and albums to.
            txtID3v1Title.MaxLength = 30;
            itmMoreID3v1.Children.Add(txtID3v1Title);

            txtID3v1Artist = new SensePanelTextboxItem("Artist");
            txtID3v1Artist.LabelText = "Artist";
            txtID3v1Artist.Text = "";
            txtID3v1Artist.ShowSeparator = false;
            txtID3v1Artist.MaxLength = 30;
            itmMoreID3v1.Children.Add(txtID3v1Artist);

            txtID3v1Album = new SensePanelTextboxItem("Album");
            txtID3v1Album.LabelText = "Album";
            txtID3v1Album.Text = "";
            txtID3v1Album.ShowSeparator = false;
            txtID3v1Album.MaxLength = 30;
            itmMoreID3v1.Children.Add(txtID3v1Album);

            txtID3v1Year = new SensePanelTextboxItem("Year");
            txtID3v1Year.LabelText = "Year";
            txtID3v1Year.Text = "";
            txtID3v1Year.ShowSeparator = false;
            txtID3v1Year.MaxLength = 4;
            itmMoreID3v1.Children.Add(txtID3v1Year);

            cboID3v1Genre = new SensePanelComboItem("Genre");
            cboID3v1Genre.LabelText = "Genre";

            // Each entry carries the genre text and its index. ReadId3v1 selects an entry by its
            // text, and the copy buttons select one by its position.
            foreach (GenreComboItem w in _genreManager.Genres)
            {
                cboID3v1Genre.Items.Add(new SensePanelComboItem.Item(w._description, w._index));
            }
            itmMoreID3v1.Children.Add(cboID3v1Genre);

            txtID3v1Comment = new SensePanelTextboxItem("Comment");
            txtID3v1Comment.Multiline = true;
            // A VGA screen gets double the height (160 instead of 80) for the same visible area.
            txtID3v1Comment.Height = Resolution.ScreenIsVGA ? 160 : 80;
            txtID3v1Comment.LabelText = "Comment";
            txtID3v1Comment.Text = "";
            txtID3v1Comment.ShowSeparator = false;
            // 28 characters, the same length OnButtonID3v2CopyToID3v1 cuts comments to.
            txtID3v1Comment.MaxLength = 28;
            itmMoreID3v1.Children.Add(txtID3v1Comment);

            btnID3v1CopyToID3v2 = new SensePanelButtonItem("CopyToID3v2");
            btnID3v1CopyToID3v2.LabelText = "";
            btnID3v1CopyToID3v2.Text = "Copy to ID3v2";
            btnID3v1CopyToID3v2.Enabled = true;
            btnID3v1CopyToID3v2.Visible = true;
            // The handler copies the ID3v1 editors into the ID3v2 editors only; nothing is written
            // to a tag until the file is saved.
            btnID3v1CopyToID3v2.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonID3v1CopyToID3v2);
            itmMoreID3v1.Children.Add(btnID3v1CopyToID3v2);

            #endregion

            #region ItemID3v2

            itmMoreID3v2 = new SensePanelMoreItem("ID3v2");
            itmMoreID3v2.ButtonAnimation = true;
            itmMoreID3v2.ProcessEntireButton = true;
            itmMoreID3v2.PrimaryText = String.Format("ID3v2");
            itmMoreID3v2.SecondaryText = "Edit ID3v2 tag";
            senseListCtrl.AddItem(itmMoreID3v2);

            itmMoreID3v2.Children.Add(new SensePanelDividerItem("DividerId3v2", "ID3v2 Tag"));

            txtID3v2TrackNo = new SensePanelTextboxItem("Track#");
            txtID3v2TrackNo.LabelText = "Track #";
            txtID3v2TrackNo.Text = "";
            txtID3v2TrackNo.Width = this.ClientSize.Width / 2;
            txtID3v2TrackNo.ShowSeparator = false;
            txtID3v2TrackNo.MaxLength = 3;
            itmMoreID3v2.Children.Add(txtID3v2TrackNo);

            txtID3v2Title = new SensePanelTextboxItem("Title");
            txtID3v2Title.LabelText = "Title";
            txtID3v2Title.Text = "";
            txtID3v2Title.ShowSeparator = false;
            // ID3v2 text editors allow 1024 characters; the comment below allows 2048.
            txtID3v2Title.MaxLength = 1024;
            itmMoreID3v2.Children.Add(txtID3v2Title);

            txtID3v2Artist = new SensePanelTextboxItem("Artist");
            txtID3v2Artist.LabelText = "Artist";
            txtID3v2Artist.Text = "";
            txtID3v2Artist.ShowSeparator = false;
            txtID3v2Artist.MaxLength = 1024;
            itmMoreID3v2.Children.Add(txtID3v2Artist);

            txtID3v2Album = new SensePanelTextboxItem("Album");
            txtID3v2Album.LabelText = "Album";
            txtID3v2Album.Text = "";
            txtID3v2Album.ShowSeparator = false;
            txtID3v2Album.MaxLength = 1024;
            itmMoreID3v2.Children.Add(txtID3v2Album);

            txtID3v2Year = new SensePanelTextboxItem("Year");
            txtID3v2Year.LabelText = "Year";
            txtID3v2Year.Text = "";
            txtID3v2Year.ShowSeparator = false;
            // Four digits, which keeps typed years inside the 0 to 9999 range checked in
            // SetId3v2Tag.
            txtID3v2Year.MaxLength = 4;
            itmMoreID3v2.Children.Add(txtID3v2Year);

            cboID3v2Genre = new SensePanelComboItem("Genre");
            cboID3v2Genre.LabelText = "Genre";

            // Filled from the same genre list in the same order as the ID3v1 combo.
            foreach (GenreComboItem w in _genreManager.Genres)
            {
                cboID3v2Genre.Items.Add(new SensePanelComboItem.Item(w._description, w._index));
            }
            itmMoreID3v2.Children.Add(cboID3v2Genre);

            txtID3v2Comment = new SensePanelTextboxItem("Comment");
            txtID3v2Comment.Height = Resolution.ScreenIsVGA ? 160 : 80;
            txtID3v2Comment.Multiline = true;
            txtID3v2Comment.LabelText = "Comment";
            txtID3v2Comment.Text = "";
            txtID3v2Comment.ShowSeparator = false;
            txtID3v2Comment.MaxLength = 2048;
            itmMoreID3v2.Children.Add(txtID3v2Comment);

            txtID3v2Composer = new SensePanelTextboxItem("Composer");
            txtID3v2Composer.LabelText = "Composer";
            txtID3v2Composer.Text = "";
            txtID3v2Composer.ShowSeparator = false;
            txtID3v2Composer.MaxLength = 1024;
            itmMoreID3v2.Children.Add(txtID3v2Composer);

            txtID3v2Copyright = new SensePanelTextboxItem("Copyright");
            txtID3v2Copyright.LabelText = "Copyright";
            txtID3v2Copyright.Text = "";
            txtID3v2Copyright.ShowSeparator = false;
            txtID3v2Copyright.MaxLength = 1024;
            itmMoreID3v2.Children.Add(txtID3v2Copyright);

            btnID3v2CopyToID3v1 = new SensePanelButtonItem("CopyToID3v1");
            btnID3v2CopyToID3v1.LabelText = "";
            btnID3v2CopyToID3v1.Text = "Copy to ID3v1";
            btnID3v2CopyToID3v1.Enabled = true;
            btnID3v2CopyToID3v1.Visible = true;
            btnID3v2CopyToID3v1.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonID3v2CopyToID3v1);
            itmMoreID3v2.Children.Add(btnID3v2CopyToID3v1);

            #endregion

            #region ItemFrontCover

            // Each cover item holds a picture box, a description line (MIME type and resolution,
            // then size) and Change and Remove buttons.
            itmMoreFrontCover = new SensePanelMoreItem("FrontCover");
            itmMoreFrontCover.ButtonAnimation = true;
            itmMoreFrontCover.ProcessEntireButton = true;
            itmMoreFrontCover.PrimaryText = String.Format("AlbumArt - Front Cover");
            itmMoreFrontCover.SecondaryText = "Edit Front Cover";
            senseListCtrl.AddItem(itmMoreFrontCover);

            itmMoreFrontCover.Children.Add(new SensePanelDividerItem("DividerFrontCover", "Front Cover"));

            pbFrontCover = new SensePictureBox();
            // The box's own image size becomes the target size for every front cover thumbnail.
            pbFrontCoverSize = new Size(pbFrontCover.ImageWidth, pbFrontCover.ImageHeight);
            itmMoreFrontCover.Children.Add(pbFrontCover);

            itmFrontCoverDescription = new SensePanelItem("FrontCoverDescription");
            itmFrontCoverDescription.PrimaryTextAlignment = StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseFont.PanelTextAlignment.Center;
            // ReadAlbumArt and SetAlbumArt overwrite this text; ClearPreviousFileInfo and the
            // Remove button put it back.
            itmFrontCoverDescription.PrimaryText = "No front cover available";
            itmFrontCoverDescription.SecondaryText = "";
            itmFrontCoverDescription.SecondaryTextAlignment = StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseFont.PanelTextAlignment.Center;
            itmMoreFrontCover.Children.Add(itmFrontCoverDescription);


            btnFrontCoverChange = new SensePanelButtonItem("FrontCoverChange");
            btnFrontCoverChange.LabelText = "";
            btnFrontCoverChange.Text = "Change";
            btnFrontCoverChange.Enabled = true;
            btnFrontCoverChange.Visible = true;
            btnFrontCoverChange.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonFrontCoverChange);
            itmMoreFrontCover.Children.Add(btnFrontCoverChange);

            btnFrontCoverRemove = new SensePanelButtonItem("FrontCoverRemove");
            btnFrontCoverRemove.LabelText = "";
            btnFrontCoverRemove.Text = "Remove";
            btnFrontCoverRemove.Enabled = true;
            btnFrontCoverRemove.Visible = true;
            btnFrontCoverRemove.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonFrontCoverRemove);
            itmMoreFrontCover.Children.Add(btnFrontCoverRemove);

            #endregion

            #region ItemBackCover

            // Same layout as the front cover item, with back cover handlers and fields.
            itmMoreBackCover = new SensePanelMoreItem("BackCover");
            itmMoreBackCover.ButtonAnimation = true;
            itmMoreBackCover.ProcessEntireButton = true;
            itmMoreBackCover.PrimaryText = String.Format("AlbumArt - Back Cover");
            itmMoreBackCover.SecondaryText = "Edit Back Cover";
            senseListCtrl.AddItem(itmMoreBackCover);

            itmMoreBackCover.Children.Add(new SensePanelDividerItem("DividerBackCover", "Back Cover"));

            pbBackCover = new SensePictureBox();
            // Target size for every back cover thumbnail.
            pbBackCoverSize = new Size(pbBackCover.ImageWidth, pbBackCover.ImageHeight);
            itmMoreBackCover.Children.Add(pbBackCover);

            itmBackCoverDescription = new SensePanelItem("BackCoverDescription");
            itmBackCoverDescription.PrimaryTextAlignment = StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseFont.PanelTextAlignment.Center;
            itmBackCoverDescription.PrimaryText = "No back cover available";
            itmBackCoverDescription.SecondaryText = "";
            itmBackCoverDescription.SecondaryTextAlignment = StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseFont.PanelTextAlignment.Center;
            itmMoreBackCover.Children.Add(itmBackCoverDescription);


            btnBackCoverChange = new SensePanelButtonItem("BackCoverChange");
            btnBackCoverChange.LabelText = "";
            btnBackCoverChange.Text = "Change";
            btnBackCoverChange.Enabled = true;
            btnBackCoverChange.Visible = true;
            btnBackCoverChange.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonBackCoverChange);
            itmMoreBackCover.Children.Add(btnBackCoverChange);

            btnBackCoverRemove = new SensePanelButtonItem("BackCoverRemove");
            btnBackCoverRemove.LabelText = "";
            btnBackCoverRemove.Text = "Remove";
            btnBackCoverRemove.Enabled = true;
            btnBackCoverRemove.Visible = true;
            btnBackCoverRemove.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonBackCoverRemove);
            itmMoreBackCover.Children.Add(btnBackCoverRemove);

            #endregion
        }

        /// <summary>
        /// Called before a list item expands. Setting Cancel keeps the list at the top level while
        /// no file is open.
        /// </summary>
        void OnBeforeShowItemChildren(SenseListControl.ISenseListItem Sender, ref bool Cancel)
        {
            if (string.IsNullOrEmpty(_selectedMp3FilePath))
            {
                SenseMessageBox.Show("No file selected", "Error", SenseMessageBoxButtons.OK);
                Cancel = true;
            }
        }

        /// <summary>
        /// Each shown child level disables the menu and relabels the left soft key to Back.
        /// miExit_Click reads that label to decide whether to quit or go up a level.
        /// </summary>
        void OnShowItemChildren(SenseListControl.ISenseListItem Sender)
        {
            _childLevel++;
            menuMain.Enabled = false;
            menuMain.Text = "";
            menuExit.Text = "Back";
        }

        /// <summary>
        /// The menu and the Exit label come back only when the depth returns to -1, the top level.
        /// </summary>
        void OnHideItemChildren(SenseListControl.ISenseListItem Sender)
        {
            _childLevel--;
            if (_childLevel == -1)
            {
                menuMain.Enabled = true;
                menuMain.Text = "Menu";
                menuExit.Text = "Exit";
            }
        }

        /// <summary>
        /// Both Exit entries share this handler. The left soft key reads "Back" while children are
        /// showing, and then a tap goes up one list level instead of quitting.
        /// </summary>
        private void miExit_Click(object sender, EventArgs e)
        {
            if (menuExit.Text.Equals("Exit"))
            {
                try
                {
                    Close();
                }
                catch (Exception) { }
                finally
                {
                    // Sits in finally, so the application exits even if Close throws.
                    Application.Exit();
                }
            }
            else
            {
                senseListCtrl.ShowParent();
            }
        }

        /// <summary>
        /// Resets every editor to empty and both genre combos to entry 0. A picture box and its
        /// description are reset only when it currently holds an image.
        /// </summary>
        private void ClearPreviousFileInfo()
        {
            //ID3v1
            txtID3v1TrackNo.Text = string.Empty;
            txtID3v1Title.Text = string.Empty;
            txtID3v1Artist.Text = string.Empty;
            txtID3v1Album.Text = string.Empty;
            txtID3v1Year.Text = string.Empty;
            // Entry 0 is the entry ReadId3v1 treats as "None".
            cboID3v1Genre.SelectedIndex = 0;
            txtID3v1Comment.Text = string.Empty;
            //ID3v2
            txtID3v2TrackNo.Text = string.Empty;
            txtID3v2Title.Text = string.Empty;
            txtID3v2Artist.Text = string.Empty;
            txtID3v2Album.Text = string.Empty;
            txtID3v2Year.Text = string.Empty;
            cboID3v2Genre.SelectedIndex = 0;
            txtID3v2Comment.Text = string.Empty;
            txtID3v2Composer.Text = string.Empty;
            txtID3v2Copyright.Text = "";

            if (pbFrontCover.HasImage)
            {
                pbFrontCover.RemoveImage();

                itmFrontCoverDescription.PrimaryText = "No front cover available";
                itmFrontCoverDescription.SecondaryText = "";
            }

            if (pbBackCover.HasImage)
            {
                pbBackCover.RemoveImage();

                itmBackCoverDescription.PrimaryText = "No back cover available";
                itmBackCoverDescription.SecondaryText = "";
            }
        }

        /// <summary>
        /// Opens an MP3 chosen in the dialog. On OK it clears the old values, remembers the
        /// directory, shows the file name, creates the TagLib file, then reads both tags and the
        /// album art. A cancelled dialog changes nothing. Any exception, including one from
        /// TagLib.File.Create, resets the cursor and shows "Cannot open file!".
        /// </summary>
        private void miFileOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts the dialog in the directory remembered from the last open.
                _selectMp3Dialog.InitialDirectory = _optionsManager._options.InitialMP3Directory;

                if (_selectMp3Dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Make sure to release previously loaded items
                    try { if (!string.IsNullOrEmpty(_selectedMp3FilePath)) ClearPreviousFileInfo(); }
                    catch (Exception) { }

                    // Serialize for the next InitialDirectory
                    _optionsManager._options.InitialMP3Directory = _selectMp3Dialog.InitialDirectory;
                    // Repaints the area the dialog covered before the wait cursor and the slow tag
                    // reading begin.
                    Invalidate();
                    Cursor.Current = Cursors.WaitCursor;

                    // Get selected file name
                    _selectedMp3FilePath = _selectMp3Dialog.SelectedFile;
                    
                    // Takes everything after the last backslash or slash. A path with neither gives
                    // back the whole string.
                    Regex regex = new Regex(@"[^\\/]*$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                    // For example, a path ending in "\Music\song.mp3" gives "song.mp3".
                    Match match = regex.Match(_selectedMp3FilePath);
                    //  Get the file name
                    _selectedMp3FileName = match.Value;
  
                    // Long names are cut to the header width and end in "...".
                    lblFileName.Text = FitText2Header(_selectedMp3FileName);
                    // TagLib failures jump to the catch below. The save item stays disabled until
                    // this file has opened, so the previous file cannot be saved with cleared fields.
                    miSaveFile.Enabled = false;
                    _currentFile = TagLib.File.Create(_selectedMp3FilePath);

                    // Read current tag
                    ReadId3v1();
                    // Must run before ReadAlbumArt, which reads its pictures from the _tagID3v2
                    // set here.
                    ReadId3v2();
                    ReadAlbumArt();

                    // Enable the save item
                    miSaveFile.Enabled = true;

                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception)
            {
                // Restores the cursor that the success path would have reset.
                Cursor.Current = Cursors.Default;
                SenseMessageBox.Show("Cannot open file!", "Error", SenseMessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Reads the ID3v1 tag of _currentFile into the ID3v1 editors. With no such tag it returns
        /// and leaves the editors as they were. A zero track or year is shown as an empty box,
        /// which SetId3v1Tag turns back into 0. Exceptions are reported in a message box rather
        /// than thrown.
        /// </summary>
        private void ReadId3v1()
        {
            try
            {
                _tagID3v1 =(TagLib.Id3v1.Tag) _currentFile.GetTag(TagLib.TagTypes.Id3v1);

                if (_tagID3v1 == null)
                {
                    return;
                }
                
                txtID3v1TrackNo.Text = _tagID3v1.Track == 0 ? string.Empty : Convert.ToString(_tagID3v1.Track);
                txtID3v1Title.Text = _tagID3v1.Title == null ? string.Empty : _tagID3v1.Title;
                // Only the first performer is shown; SetId3v1Tag writes the box back as a
                // single-element array.
                txtID3v1Artist.Text = (_tagID3v1.Performers == null || _tagID3v1.Performers.Length == 0) ? string.Empty : _tagID3v1.Performers[0];
                txtID3v1Album.Text = _tagID3v1.Album == null ? string.Empty : _tagID3v1.Album;
                txtID3v1Year.Text = _tagID3v1.Year == 0 ? string.Empty : Convert.ToString(_tagID3v1.Year);

                // The genre is matched by text against the combo entries. If the text matches no
                // entry, the selection stays as it was.
                if (_tagID3v1.Genres!=null)
                {
                    if (_tagID3v1.Genres.Length>0)
                    {
                        for (int i = 0; i < cboID3v1Genre.Items.Count; i++)
                            if (cboID3v1Genre.Items[i].Text == _tagID3v1.Genres[0])
								{
									cboID3v1Genre.SelectedIndex = i;
									break;
								}
                    }
                    else
                        cboID3v1Genre.SelectedIndex = 0; //None
                }
                else
                    cboID3v1Genre.SelectedIndex = 0; //None

                txtID3v1Comment.Text = _tagID3v1.Comment == null ? string.Empty : _tagID3v1.Comment;
            }
            catch (Exception)
            {
                SenseMessageBox.Show("Cannot read ID3v1 tag!", "Error", SenseMessageBoxButtons.OK);
            }
        }

        private void ReadId3v2()
        {
            try
            {
                _tagID3v2 = (TagLib.Id3v2.Tag)_currentFile.GetTag(TagLib.TagTypes.Id3v2);

                if (_tagID3v2 == null)
                {
                    return;
                }

                txtID3v2TrackNo.Text = _tagID3v2.Track == 0 ? string.Empty : Convert.ToString(_tagID3v2.Track);
                txtID3v2Title.Text = _tagID3v2.Title == null ? string.Empty : _tagID3v2.Title;
                txtID3v2Artist.Text = (_tagID3v2.Performers == null || _tagID3v2.Performers.Length == 0) ? string.Empty : _tagID3v2.Performers[0];
                txtID3v2Album.Text = _tagID3v2.Album == null ? string.Empty : _tagID3v2.Album;
                txtID3v2Year.Text = _tagID3v2.Year == 0 ? string.Empty : Convert.ToString(_tagID3v2.Year);

                // Matched by genre text as in ReadId3v1. A genre missing from the combo list
                // leaves the selection unchanged.
                if (_tagID3v2.Genres != null)
                {
                    if (_tagID3v2.Genres.Length > 0)
                    {
                        for (int i = 0; i < cboID3v2Genre.Items.Count; i++)
                            if (cboID3v2Genre.Items[i].Text == _tagID3v2.Genres[0])
                            {
                                cboID3v2Genre.SelectedIndex = i;
                                break;
                            }
                    }
                    else
                        cboID3v2Genre.SelectedIndex = 0; //None
                }
                else
                    cboID3v2Genre.SelectedIndex = 0; //None

                txtID3v2Comment.Text = _tagID3v2.Comment == null ? string.Empty : _tagID3v2.Comment;
                txtID3v2Composer.Text = (_tagID3v2.Composers == null || _tagID3v2.Composers.Length == 0) ? string.Empty : _tagID3v2.Composers[0];
                txtID3v2Copyright.Text = _tagID3v2.Copyright == null ? string.Empty : _tagID3v2.Copyright;
            }
            catch (Exception)
            {
                SenseMessageBox.Show("Cannot read ID3v2 tag!", "Error", SenseMessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Wraps the bytes in a memory stream and decodes them as a Bitmap.
        /// </summary>
        public Bitmap ByteArrayToBitmap(byte[] byteArrayIn)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Bitmap returnImage = new Bitmap(ms);
            return returnImage;
        }

        /// <summary>
        /// Formats a byte count with 1024-based units and "##.##", which drops trailing zeros. For
        /// example, 500 gives "500 Bytes", 1536 gives "1.5 KB" and 2097152 gives "2 MB". Zero or a
        /// negative count gives "0 Bytes".
        /// </summary>
        private string GetFileSizeAsString(int byteCount)
        {
            string size = "0 Bytes";
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            else if (byteCount > 0 && byteCount < 1024.0)
                size = byteCount.ToString() + " Bytes";

            return size;
        }

        /// <summary>
        /// Shows the front and back cover pictures of the ID3v2 tag: thumbnail, MIME type with
        /// resolution, and size. Other picture types are skipped. If a type occurs more than once,
        /// the last one read stays on screen. Exceptions are swallowed, so the boxes keep whatever
        /// was set before the failure.
        /// </summary>
        private void ReadAlbumArt()
        {
            if (_tagID3v2 == null)
            {
                return;
            }
            try
            {
				// Copies the pictures into a list to walk them by index.
				List<IPicture> tmpList = new List<IPicture>(_tagID3v2.Pictures);
				
                for (int n = 0; n < tmpList.Count; n++)
                {

                    TagLib.IPicture pic = tmpList[n];
					
					switch (pic.Type)
					{
						case TagLib.PictureType.FrontCover:
						{
							// The picture data is copied into a plain byte array so it can back
							// two memory streams.
							byte[] bImage = new byte[pic.Data.Count];
							pic.Data.CopyTo(bImage, 0);
							// The thumbnail builder takes over its stream, so the resolution reader
							// gets a stream of its own on the same bytes.
							MemoryStream memstream = new MemoryStream(bImage);
							// CreateThumbnail returns null if the bytes cannot be decoded.
							pbFrontCover.SetImage(CreateThumbnail(memstream, pbFrontCoverSize), "");

							// Produces, for example, "image/jpeg - 300 x 300". If the resolution
							// cannot be read, only the MIME type is shown.
							itmFrontCoverDescription.PrimaryText = pic.MimeType + GetImageResolutionFromStream(new MemoryStream(bImage));
							itmFrontCoverDescription.SecondaryText = GetFileSizeAsString(pic.Data.Count);

							memstream.Dispose();
						}
						break;

						case TagLib.PictureType.BackCover:
						{
							byte[] bImage = new byte[pic.Data.Count];
							pic.Data.CopyTo(bImage, 0);
							MemoryStream memstream = new MemoryStream(bImage);
							pbBackCover.SetImage(CreateThumbnail(memstream, pbBackCoverSize), "");

							itmBackCoverDescription.PrimaryText = pic.MimeType + GetImageResolutionFromStream(new MemoryStream(bImage));
							itmBackCoverDescription.SecondaryText = GetFileSizeAsString(pic.Data.Count);

							memstream.Dispose();
						}
						break;
					}
                }
                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cuts text to fit the header control's width and adds "..." when anything was removed.
        /// Any exception returns the string built so far.
        /// </summary>
        private string FitText2Header(string text)
        {
            string ret = text;
            try
            {
                using (Graphics g = CreateGraphics())
                {
                    SizeF textSizeF = g.MeasureString(text, headerFont);

                    if (textSizeF.Width > lblFileName.Width)
                    {
                        // Get our "continues" text
                        string continues = "...";

                        // One pixel of margin, then the width of "..." is taken off below. For
                        // example, a 240-pixel header leaves 239 minus that width.
                        float usableWidth = lblFileName.Width - 1;
                        bool replaced = false;

                        // Subtract out the width of the "continues" text
                        if (continues.Trim().Length > 0)
                            usableWidth -= g.MeasureString(continues.Trim(), headerFont).Width;

                        // If "..." alone is too wide, the text is returned uncut.
                        if (usableWidth > 0)
                        {
                            do
                            {
                                textSizeF = g.MeasureString(ret, headerFont);

                                if (textSizeF.Width > usableWidth)
                                {
                                    // Cuts in proportion to how far the text is over. For example,
                                    // a 40-character name measuring 480 pixels against 220 usable
                                    // keeps (40 × 220) / 480 = 18 characters. The integer cast
                                    // always shortens the string, so the loop ends at the latest
                                    // on an empty string.
                                    ret = ret.Substring(0, (int)((ret.Length * usableWidth) / textSizeF.Width));
                                    replaced = true;
                                }
                            } while (textSizeF.Width > usableWidth);

                            if (replaced && continues.Trim().Length > 0)
                                ret += continues.Trim();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Copies the ID3v1 editors into _tagID3v1; nothing is written to disk here. The track is
        /// checked before any field is assigned, and the year after title, artist and album are
        /// assigned. A bad value shows a message and returns early.
        /// </summary>
        private void SetId3v1Tag()
        {
            //save track
            uint index = 0;

            try
            {
                if (!string.IsNullOrEmpty(txtID3v1TrackNo.Text))
                {
                    // Convert.ToUInt16 throws on non-digits and on values above 65535, and the
                    // catch below shows the same message. For example, "0" and "300" fail the
                    // range check, "70000" overflows, and an empty box writes track 0.
                    index = Convert.ToUInt16(txtID3v1TrackNo.Text);

                    if ((index < 1) || (index > 255))
                    {
                        SenseMessageBox.Show("Invalid track #!\nAccepted values:\n1 - 255", "Error", SenseMessageBoxButtons.OK);
                        return;
                    }
                }
            }
            catch (Exception)
            {
                SenseMessageBox.Show("Invalid track #!\nAccepted values:\n1 - 255", "Error", SenseMessageBoxButtons.OK);
                return;
            } 

            // Reached only with an empty box (0) or a track from 1 to 255.
            _tagID3v1.Track = index;
            _tagID3v1.Title = txtID3v1Title.Text;
            // The artist box becomes a one-element performer array, even when it is empty.
            _tagID3v1.Performers = new string[] { txtID3v1Artist.Text };
            _tagID3v1.Album = txtID3v1Album.Text;

            //save year as uint(id3v1 ok ushort)
            index = 0;

            try
            {
                if (!string.IsNullOrEmpty(txtID3v1Year.Text))
                {
                    // An empty box writes year 0. For example, "12345" is rejected, although the
                    // box's four-character limit normally prevents it.
                    index = Convert.ToUInt16(txtID3v1Year.Text);

                    if (index > 9999)
                    {
                        SenseMessageBox.Show("Invalid year!\nAccepted values:\n0 - 9999", "Error", SenseMessageBoxButtons.OK);
                        return;
                    }
                }
            }
            catch (Exception)
            {
                SenseMessageBox.Show("Invalid year!\nAccepted values:\n0 - 9999", "Error", SenseMessageBoxButtons.OK);
                return;
            }

            _tagID3v1.Year = index;

            //save genre
            _tagID3v1.Genres = new string[] { cboID3v1Genre.SelectedItem.Text };
            _tagID3v1.Comment = txtID3v1Comment.Text;
        }

        private void SetId3v2Tag()
        {
            //save track
            uint index = 0;

            try
            {
                if (!string.IsNullOrEmpty(txtID3v2TrackNo.Text))
                {
                    // Same parsing as the ID3v1 track: bad text or an overflow goes to the catch,
                    // and an empty box writes 0.
                    index = Convert.ToUInt16(txtID3v2TrackNo.Text);

                    if ((index < 1) || (index > 255))
                    {
                        SenseMessageBox.Show("Invalid track #!\nAccepted values:\n1 - 255", "Error", SenseMessageBoxButtons.OK);
                        return;
                    }
                }
            }
            catch (Exception)
            {
                SenseMessageBox.Show("Invalid track #!\nAccepted values:\n1 - 255", "Error", SenseMessageBoxButtons.OK);
                return;
            } 

            _tagID3v2.Track = index;
            _tagID3v2.Title = txtID3v2Title.Text;
            _tagID3v2.Performers = new string[] { txtID3v2Artist.Text };
            _tagID3v2.Album = txtID3v2Album.Text;

            //save year as uint(id3v1 ok ushort)
            index = 0;
            try
            {
                if (!string.IsNullOrEmpty(txtID3v2Year.Text))
                {
                    // Empty writes 0, and anything above 9999 or not a number is rejected.
                    index = Convert.ToUInt16(txtID3v2Year.Text);

                    if (index > 9999)
                    {
                        SenseMessageBox.Show("Invalid year!\nAccepted values:\n0 - 9999", "Error", SenseMessageBoxButtons.OK);
                        return;
                    }
                }
            }
            catch (Exception)
            {
                SenseMessageBox.Show("Invalid year!\nAccepted values:\n0 - 9999", "Error", SenseMessageBoxButtons.OK);
                return;
            }
            _tagID3v2.Year = index;

            //save genre
            _tagID3v2.Genres = new string[] { cboID3v2Genre.SelectedItem.Text };
            _tagID3v2.Comment = txtID3v2Comment.Text;
            _tagID3v2.Composers = new string[] { txtID3v2Composer.Text };
            _tagID3v2.Copyright = txtID3v2Copyright.Text;
        }

		/// <summary>
		/// Removes the first picture of the given type from the ID3v2 tag. The change reaches the
		/// file only on the next save.
		/// </summary>
		private void RemoveAlbumArt(TagLib.PictureType pictureType)
		{
			if (_tagID3v2 == null)
			{
				return;
			}

			int removedItem = -1;

			// Pictures is copied into a list, edited, and then assigned back as a whole array.
			List<IPicture> tmpList = new List<IPicture>(_tagID3v2.Pictures);
			for (int i = 0; i < tmpList.Count; i++)
			{
				TagLib.IPicture pic = tmpList[i];

				if (pic.Type == pictureType)
				{
					removedItem = i;
					break;
				}
			}

			// With no picture of that type, the unchanged array is assigned back.
			if (removedItem != -1)
				tmpList.RemoveAt(removedItem);

			_tagID3v2.Pictures = tmpList.ToArray();
		}

        /// <summary>
        /// Returns " - width x height" for an image file, or an empty string on any failure, so
        /// callers can append it to a MIME type unchecked.
        /// </summary>
        private string GetImageResolutionFromFile(string fileName)
        {
            string outString = string.Empty;
            try
            {
                ImageInfo info;
                IImage image;
                IImagingFactory imagingFactory = new ImagingFactoryClass();
                imagingFactory.CreateImageFromFile(fileName, out image);
                image.GetImageInfo(out info);

                outString = " - " + Convert.ToString(info.Width) + " x " + Convert.ToString(info.Height);

                image = null;
                imagingFactory = null;
            }
            catch (Exception)
            {
            }

            return outString;
        }

        /// <summary>
        /// Same result as GetImageResolutionFromFile, read from a stream. The stream is handed to
        /// the wrapper, which is disposed here.
        /// </summary>
        private string GetImageResolutionFromStream(Stream fileStream)
        {
            string outString = string.Empty;

            try
            {

                ImageInfo info;
                IImage image;
                IImagingFactory imagingFactory = new ImagingFactoryClass();
                StreamOnFile istream = new StreamOnFile(fileStream); // takes ownership of the stream
                imagingFactory.CreateImageFromStream(istream, out image);
                image.GetImageInfo(out info);

                outString = " - " + Convert.ToString(info.Width) + " x " + Convert.ToString(info.Height);

                image = null;
                imagingFactory = null;
                istream.Dispose();
                istream = null;
            }
            catch (Exception)
            {
            }

            return outString;
        }

        /// <summary>
        /// Puts the image file in fileName into the ID3v2 tag as the given cover type. Every
        /// existing picture of that type is replaced; if there was none, a new picture is appended.
        /// Each path also refreshes the matching picture box and description, and the list is
        /// assigned back to the tag at the end.
        /// </summary>
        private void SetAlbumArt(string fileName, TagLib.PictureType pictureType)
        {
            if (_tagID3v2 == null)
            {
                return;
            }
            
            // copy original img stream
            List<TagLib.IPicture> tmpList = new List<IPicture>(_tagID3v2.Pictures);

            // These flags record whether the loop replaced something, so the append steps further
            // down run only when it did not.
            bool fcOverwrited = false;
            bool bcOverwrited = false;

            // try to overwrite first image
            for (int i = 0; i < tmpList.Count; i++)
            {
                TagLib.IPicture pic = tmpList[i];

                // front cover
                if ((pic.Type == pictureType) && (pictureType == TagLib.PictureType.FrontCover))
                {
                    // replace to item
                    TagLib.Picture newPicture = new TagLib.Picture(fileName);
                    newPicture.Type = TagLib.PictureType.FrontCover;
                    tmpList[i] = newPicture;

                    // show img on sense picture box (copy stream)
                    IBitmapImage tmpImg;
                    FileStream fs;

                    // A separate file stream is opened only to build the thumbnail. The resolution
                    // text below reopens the file by name.
                    fs = new FileStream(fileName, FileMode.Open);
                    tmpImg = CreateThumbnail(fs, pbFrontCoverSize);
                    fs.Dispose();
                    fs = null;

                    pbFrontCover.SetImage(tmpImg, fileName);

                    // For example, "image/png - 240 x 240"; the second line shows the size of the
                    // picture data.
                    itmFrontCoverDescription.PrimaryText = newPicture.MimeType + GetImageResolutionFromFile(fileName);
                    itmFrontCoverDescription.SecondaryText = GetFileSizeAsString(newPicture.Data.Count);

                    // front cover overwrited
                    fcOverwrited = true;
                }

                // back cover
                if ((pic.Type == pictureType) && (pictureType == TagLib.PictureType.BackCover))
                {
                    // replace to item
                    TagLib.Picture newPicture = new TagLib.Picture(fileName);
                    newPicture.Type = TagLib.PictureType.BackCover;
                    tmpList[i] = newPicture;

                    // show img on sense picture box (copy stream)
                    IBitmapImage tmpImg;
                    FileStream fs;

                    fs = new FileStream(fileName, FileMode.Open);
                    tmpImg = CreateThumbnail(fs, pbBackCoverSize);
                    fs.Dispose();
                    fs = null;

                    pbBackCover.SetImage(tmpImg, fileName);

                    itmBackCoverDescription.PrimaryText = newPicture.MimeType + GetImageResolutionFromFile(fileName);
                    itmBackCoverDescription.SecondaryText = GetFileSizeAsString(newPicture.Data.Count);

                    // back cover overwrited
                    bcOverwrited = true;
                }
            }

            // try to add front cover
            if ((!fcOverwrited) && (pictureType == TagLib.PictureType.FrontCover))
            {
                TagLib.Picture newPicture = new TagLib.Picture(fileName);
                newPicture.Type = TagLib.PictureType.FrontCover;

                // add new cover
                tmpList.Add(newPicture);

                // show img on sense picture box (copy stream)
                IBitmapImage tmpImg;
                FileStream fs;

                fs = new FileStream(fileName, FileMode.Open);
                tmpImg = CreateThumbnail(fs, pbFrontCoverSize);
                fs.Dispose();
                fs = null;

                pbFrontCover.SetImage(tmpImg, fileName);

                itmFrontCoverDescription.PrimaryText = newPicture.MimeType + GetImageResolutionFromFile(fileName);
                itmFrontCoverDescription.SecondaryText = GetFileSizeAsString(newPicture.Data.Count);
            }

            // try to add back cover
            if ((!bcOverwrited) && (pictureType == TagLib.PictureType.BackCover))
            {
                TagLib.Picture newPicture = new TagLib.Picture(fileName);
                newPicture.Type = TagLib.PictureType.BackCover;

                // add new cover
                tmpList.Add(newPicture);

                // show img on sense picture box (copy stream)
                IBitmapImage tmpImg;
                FileStream fs;

                fs = new FileStream(fileName, FileMode.Open);
                tmpImg = CreateThumbnail(fs, pbBackCoverSize);
                fs.Dispose();
                fs = null;

                pbBackCover.SetImage(tmpImg, fileName);

                itmBackCoverDescription.PrimaryText = newPicture.MimeType + GetImageResolutionFromFile(fileName);
                itmBackCoverDescription.SecondaryText = GetFileSizeAsString(newPicture.Data.Count);
            }

            // save it to tag
            _tagID3v2.Pictures = tmpList.ToArray();
        }

        /// <summary>
        /// Sizes the bottom-docked spacer panel to the input panel, so panelMain shrinks and the
        /// editors stay above the on-screen keyboard.
        /// </summary>
        private void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            panelSIP.Visible = inputPanel.Enabled;
            panelSIP.Height = inputPanel.Bounds.Height;
            this.ResumeLayout();
        }

        /// <summary>
        /// Writes both tags into the TagLib objects and saves the file. Each step has its own try,
        /// so a failure in one step still lets the later steps run. Any failure leads to the error
        /// message instead of the success message.
        /// </summary>
        private void miSaveFile_Click(object sender, EventArgs e)
        {
            Boolean iserror = false;

            Cursor.Current = Cursors.WaitCursor;

            try { SetId3v1Tag(); }
            catch (Exception) { iserror = true; }

            try { SetId3v2Tag(); }
            catch (Exception) { iserror = true; }

            try { _currentFile.Save(); }
            catch (Exception) { iserror = true; }

            // The cursor is reset before the message box, which waits for the user.
            Cursor.Current = Cursors.Default;

            if (iserror)
                SenseMessageBox.Show("Error saving file \n" + _selectedMp3FileName, "Error", SenseMessageBoxButtons.OK);
            else
                SenseMessageBox.Show("File saved \n" + _selectedMp3FileName, "Success", SenseMessageBoxButtons.OK);
        }

        /// <summary>
        /// Saves the remembered directories, unhooks the navigation handlers and empties the list
        /// before the form goes away.
        /// </summary>
        private void MainFormSense_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _optionsManager.SerializeOptions();

            //Release event handlers
            senseListCtrl.OnBeforeShowItemChildren -= OnBeforeShowItemChildren;
            senseListCtrl.OnShowItemChildren -= OnShowItemChildren;
            senseListCtrl.OnHideItemChildren -= OnHideItemChildren;

            senseListCtrl.Clear();
        }

        /// <summary>
        /// The list control is disposed only after the form has closed.
        /// </summary>
        private void MainFormSenseV2_Closed(object sender, EventArgs e)
        {
            senseListCtrl.Dispose();
        }

        /// <summary>
        /// The about form is created once with this form and reused on every click.
        /// </summary>
        private void miAbout_Click(object sender, EventArgs e)
        {
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// ID3v1 text fields hold 30 characters and the comment 28, so longer ID3v2 values are cut
        /// to fit. Genre is copied by index, since both combos are filled from the same genre list
        /// in the same order.
        /// </summary>
        private void OnButtonID3v2CopyToID3v1(object Sender)
        {
            // The track and year are copied as text, unchanged; SetId3v1Tag checks their ranges on
            // save.
            txtID3v1TrackNo.Text = txtID3v2TrackNo.Text;

            if (txtID3v2Title.Text.Length > 30)
                txtID3v1Title.Text = txtID3v2Title.Text.Substring(0, 30);
            else
                txtID3v1Title.Text = txtID3v2Title.Text;

            if (txtID3v2Artist.Text.Length > 30)
                txtID3v1Artist.Text = txtID3v2Artist.Text.Substring(0, 30);
            else
                txtID3v1Artist.Text = txtID3v2Artist.Text;

            if (txtID3v2Album.Text.Length > 30)
                txtID3v1Album.Text = txtID3v2Album.Text.Substring(0, 30);
            else
                txtID3v1Album.Text = txtID3v2Album.Text;

            txtID3v1Year.Text = txtID3v2Year.Text;

            // Copying by index works only because both combos were filled from the same genre list
            // in the same order.
            cboID3v1Genre.SelectedIndex = cboID3v2Genre.SelectedIndex;

            if (txtID3v2Comment.Text.Length > 28)
                txtID3v1Comment.Text = txtID3v2Comment.Text.Substring(0, 28);
            else
                txtID3v1Comment.Text = txtID3v2Comment.Text;
        }

        private void OnButtonID3v1CopyToID3v2(object Sender)
        {
            txtID3v2TrackNo.Text = txtID3v1TrackNo.Text;

            txtID3v2Title.Text = txtID3v1Title.Text;

            txtID3v2Artist.Text = txtID3v1Artist.Text;

            txtID3v2Album.Text = txtID3v1Album.Text;

            txtID3v2Year.Text = txtID3v1Year.Text;

            cboID3v2Genre.SelectedIndex = cboID3v1Genre.SelectedIndex;

            txtID3v2Comment.Text = txtID3v1Comment.Text;
        }

        /// <summary>
        /// Lets the user pick an image and sets it as the front cover in the tag and on screen. The
        /// dialog's directory is kept for the next pick, and a cancelled dialog changes nothing.
        /// </summary>
        private void OnButtonFrontCoverChange(object Sender)
        {
            _selectImageDialog.InitialDirectory = _optionsManager._options.InitialImagesDirectory;

            if (_selectImageDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Serialize for the next InitialDirectory
                _optionsManager._options.InitialImagesDirectory = _selectImageDialog.InitialDirectory;

                Invalidate();
                Cursor.Current = Cursors.WaitCursor;

                // Does nothing to the tag when the file has no ID3v2 tag.
                SetAlbumArt(_selectImageDialog.SelectedFile, TagLib.PictureType.FrontCover);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the box, removes the first front cover from the tag and resets the description.
        /// The file changes only on save.
        /// </summary>
        private void OnButtonFrontCoverRemove(object Sender)
        {
            pbFrontCover.RemoveImage();

            RemoveAlbumArt(TagLib.PictureType.FrontCover);

            itmFrontCoverDescription.PrimaryText = "No front cover available";
            itmFrontCoverDescription.SecondaryText = "";
        }

        /// <summary>
        /// Same flow as OnButtonFrontCoverChange, for the back cover.
        /// </summary>
        private void OnButtonBackCoverChange(object Sender)
        {
            _selectImageDialog.InitialDirectory = _optionsManager._options.InitialImagesDirectory;

            if (_selectImageDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Serialize for the next InitialDirectory
                _optionsManager._options.InitialImagesDirectory = _selectImageDialog.InitialDirectory;

                Invalidate();
                Cursor.Current = Cursors.WaitCursor;

                // Replaces or adds the back cover and refreshes its box and description.
                SetAlbumArt(_selectImageDialog.SelectedFile, TagLib.PictureType.BackCover);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Mirror of OnButtonFrontCoverRemove for the back cover; the file changes only on save.
        /// </summary>
        private void OnButtonBackCoverRemove(object Sender)
        {
            pbBackCover.RemoveImage();

			RemoveAlbumArt(TagLib.PictureType.BackCover);

			itmBackCoverDescription.PrimaryText = "No back cover available";
            itmBackCoverDescription.SecondaryText = "";
        }

        #endregion
    }
}
