/*
 * Drives the tag editor's main form through whole user tasks and checks what it shows, which
 * messages it gives and what it writes to the MP3 file, read back with TagLib. Each test sets up
 * its files, acts through menus, list clicks and field texts, and then asserts on named items of
 * the form. Tagged builds the usual song, with different ID3v1 and ID3v2 values so each field
 * shows which tag it came from. Two tests run the form twice or wait on a dialog with a timer,
 * where order matters.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using StedySoft.SenseSDK;
using TagLib;
using Xunit;
using File = TagLib.File;

namespace MP3TagEditor.Tests
{
    public class MainFormSenseTests
    {
        private static string Text(MainFormSense form, string item)
        {
            return Ui.Get<SensePanelTextboxItem>(form, item).Text;
        }

        private static void SetText(MainFormSense form, string item, string text)
        {
            Ui.Get<SensePanelTextboxItem>(form, item).Text = text;
        }

        /// <summary>
        /// Draws the item as the list does, into a red surface it shares with the items above.
        /// </summary>
        private static Bitmap Render(SensePictureBox box)
        {
            // The surface is 300 by 300 and the item's rectangle starts at y = 50, so rows 0 to 49
            // stand for the items above, and any pixel there that is not red was painted outside
            // the item.
            Bitmap surface = new Bitmap(300, 300);
            using (Graphics g = Graphics.FromImage(surface))
            {
                g.Clear(Color.Red);
                box.ClientRectangle = new Rectangle(0, 50, 300, 250);
                box.OnRender(g);
            }
            return surface;
        }

        private static string Tagged(string folder)
        {
            // Every field differs between the two tags. The ID3v2 title is longer than the 30
            // characters an ID3v1 title holds, ID3v2 has two performers, and there are two covers
            // of different sizes, 8 x 6 front and 4 x 2 back.
            return Ui.Mp3(folder, f =>
            {
                Tag v1 = f.GetTag(TagTypes.Id3v1, true);
                v1.Track = 3;
                v1.Title = "Old Title";
                v1.Performers = new[] { "Old Artist" };
                v1.Album = "Old Album";
                v1.Year = 1999;
                v1.Genres = new[] { "Rock" };
                v1.Comment = "Old comment";
                Tag v2 = f.GetTag(TagTypes.Id3v2, true);
                v2.Track = 4;
                v2.Title = "A title longer than thirty characters";
                v2.Performers = new[] { "Artist Two", "Second" };
                v2.Album = "Album Two";
                v2.Year = 2001;
                v2.Genres = new[] { "Jazz" };
                v2.Comment = "Comment two";
                v2.Composers = new[] { "Composer" };
                v2.Copyright = "(c) Someone";
                v2.Pictures = new IPicture[] { Ui.Picture(PictureType.FrontCover, 8, 6), Ui.Picture(PictureType.BackCover, 4, 2) };
            });
        }

        [Fact]
        public void OpenFile_ShowsNameTagsAndCovers()
        {
            Ui.Run(form =>
            {
                Ui.Open(form, Tagged(Ui.NewFolder()));

                Assert.Empty(Ui.Messages);
                Assert.Equal("song.mp3", Ui.Get<SenseHeaderControl>(form, "lblFileName").Text);
                // The ID3v1 fields must show the ID3v1 values although an ID3v2 tag with other
                // values is present too.
                Assert.Equal(new[] { "3", "Old Title", "Old Artist", "Old Album", "1999", "Old comment" },
                    new[] { "txtID3v1TrackNo", "txtID3v1Title", "txtID3v1Artist", "txtID3v1Album", "txtID3v1Year", "txtID3v1Comment" }.Select(i => Text(form, i)));
                Assert.Equal("Rock", Ui.Get<SensePanelComboItem>(form, "cboID3v1Genre").SelectedItem.Text);
                // Only the first of the two ID3v2 performers shows, and the ID3v2 title is shown
                // whole, all 37 characters.
                Assert.Equal(new[] { "4", "A title longer than thirty characters", "Artist Two", "Album Two", "2001", "Comment two", "Composer", "(c) Someone" },
                    new[] { "txtID3v2TrackNo", "txtID3v2Title", "txtID3v2Artist", "txtID3v2Album", "txtID3v2Year", "txtID3v2Comment", "txtID3v2Composer", "txtID3v2Copyright" }.Select(i => Text(form, i)));
                Assert.Equal("Jazz", Ui.Get<SensePanelComboItem>(form, "cboID3v2Genre").SelectedItem.Text);

                Assert.True(Ui.Get<SensePictureBox>(form, "pbFrontCover").HasImage);
                // The primary line is the picture's MIME type, then width x height; the secondary
                // line is the picture's length, expected here in Bytes.
                Assert.Equal("image/png - 8 x 6", Ui.Get<SensePanelItem>(form, "itmFrontCoverDescription").PrimaryText);
                Assert.Equal(Ui.Png(8, 6).Length + " Bytes", Ui.Get<SensePanelItem>(form, "itmFrontCoverDescription").SecondaryText);
                Assert.Equal("image/png - 4 x 2", Ui.Get<SensePanelItem>(form, "itmBackCoverDescription").PrimaryText);
            });
        }

        [Fact]
        public void OpenFile_ThatIsNoMp3_SaysItCannotOpen()
        {
            Ui.Run(form =>
            {
                string folder = Ui.NewFolder();
                string path = Path.Combine(folder, "broken.mp3");
                System.IO.File.WriteAllText(path, "not audio");
                // A valid file is opened first, so the failed open has to turn off the save menu
                // that the good file turned on; the single expected message also shows that the
                // first open gave none.
                Ui.Open(form, Tagged(folder));

                Ui.Open(form, path);

                Assert.Equal(new[] { "Cannot open file!" }, Ui.Messages);
                Assert.False(Ui.Get<System.Windows.Forms.MenuItem>(form, "miSaveFile").Enabled);
            });
        }

        [Fact]
        public void Panels_DoNotOpenBeforeAFileIsOpen()
        {
            Ui.Run(form =>
            {
                // With no file open, the ID3v1 level must not open: a message shows, the left key
                // still reads Exit and no text box exists yet.
                Ui.Click(form, "ID3v1");

                Assert.Equal(new[] { "No file selected" }, Ui.Messages);
                Assert.Equal("Exit", Ui.Get<System.Windows.Forms.MenuItem>(form, "menuExit").Text);
                Assert.Empty(Ui.Find<System.Windows.Forms.TextBox>(form));
            });
        }

        [Fact]
        public void SaveFile_WritesBothTags()
        {
            Ui.Run(form =>
            {
                string path = Tagged(Ui.NewFolder());
                Ui.Open(form, path);
                SetText(form, "txtID3v1Title", "New Title");
                SetText(form, "txtID3v1Year", "2020");
                // Index 1 is the first TagLib genre, because entry 0 of the combo is None; hence
                // Genres.Audio[0] below.
                Ui.Get<SensePanelComboItem>(form, "cboID3v1Genre").SelectedIndex = 1;
                SetText(form, "txtID3v2Artist", "New Artist");
                SetText(form, "txtID3v2Composer", "New Composer");

                Ui.Menu(form, "miSaveFile");

                Assert.Equal(new[] { "File saved \nsong.mp3" }, Ui.Messages);
                using (File file = File.Create(path))
                {
                    Tag v1 = file.GetTag(TagTypes.Id3v1);
                    Assert.Equal("New Title", v1.Title);
                    Assert.Equal(2020u, v1.Year);
                    Assert.Equal(Genres.Audio[0], v1.FirstGenre);
                    // Fields not edited keep their old values, and both covers survive the save.
                    Assert.Equal("Old comment", v1.Comment);
                    Tag v2 = file.GetTag(TagTypes.Id3v2);
                    Assert.Equal(new[] { "New Artist" }, v2.Performers);
                    Assert.Equal(new[] { "New Composer" }, v2.Composers);
                    Assert.Equal("(c) Someone", v2.Copyright);
                    Assert.Equal(2, v2.Pictures.Length);
                }
            });
        }

        [Fact]
        public void Copy_CopiesTheFieldsAcrossAndCutsToId3v1()
        {
            Ui.Run(form =>
            {
                Ui.Open(form, Tagged(Ui.NewFolder()));

                Ui.Click(form, "ID3v2");
                Ui.Click(form, "Copy to ID3v1");

                // ID3v1 keeps only the first 30 characters of the 37-character ID3v2 title, and
                // only the first performer.
                Assert.Equal("A title longer than thirty cha", Text(form, "txtID3v1Title"));
                Assert.Equal("Artist Two", Text(form, "txtID3v1Artist"));
                Assert.Equal("4", Text(form, "txtID3v1TrackNo"));
                Assert.Equal("Jazz", Ui.Get<SensePanelComboItem>(form, "cboID3v1Genre").SelectedItem.Text);

                SetText(form, "txtID3v1Album", "Short Album");
                // menuExit acts as Back here: it returns to the top level so the ID3v1 level can
                // be opened and the edited album copied the other way.
                Ui.Menu(form, "menuExit");
                Ui.Click(form, "ID3v1");
                Ui.Click(form, "Copy to ID3v2");

                Assert.Equal("Short Album", Text(form, "txtID3v2Album"));
                // The title copied back is the 30-character cut, not the original long one.
                Assert.Equal(Text(form, "txtID3v1Title"), Text(form, "txtID3v2Title"));
            });
        }

        [Fact]
        public void Covers_ChangeRemoveAndSave()
        {
            Ui.Run(form =>
            {
                string folder = Ui.NewFolder();
                // This song has only an ID3v2 title and no pictures, so the later checks see just
                // the cover added here.
                string path = Ui.Mp3(folder, f => f.GetTag(TagTypes.Id3v2, true).Title = "T");
                string image = Path.Combine(folder, "cover.png");
                System.IO.File.WriteAllBytes(image, Ui.Png(20, 10));
                Ui.Open(form, path);

                Ui.Click(form, "AlbumArt - Back Cover");
                Ui.AnswerFileDialog(image);
                Ui.Click(form, "Change");

                SensePictureBox box = Ui.Get<SensePictureBox>(form, "pbBackCover");
                Assert.True(box.HasImage);
                Assert.Equal("image/png - 20 x 10", Ui.Get<SensePanelItem>(form, "itmBackCoverDescription").PrimaryText);
                // Drawn once at the first size and again after the width changes, so the second
                // render has to follow the new size; the point (100, 100) lies inside the box and
                // must not be plain gray.
                Render(box);
                box.Width = 200;
                Assert.NotEqual(Color.Gray.ToArgb(), Render(box).GetPixel(100, 100).ToArgb());
                // Back to the top level first, where the main menu is enabled again (as
                // BackAndExit_LeftKey checks), then save.
                Ui.Menu(form, "menuExit");
                Ui.Menu(form, "miSaveFile");
                using (File file = File.Create(path))
                {
                    Assert.Equal(PictureType.BackCover, file.Tag.Pictures.Single().Type);
                    // The cover is stored with exactly the bytes of the chosen image file.
                    Assert.Equal(System.IO.File.ReadAllBytes(image), file.Tag.Pictures.Single().Data.Data);
                }

                Ui.Click(form, "AlbumArt - Back Cover");
                Ui.Click(form, "Remove");

                Assert.False(box.HasImage);
                // After removal, the pixel at (0, 0), above the box's rectangle, must keep the
                // surface's red.
                Assert.Equal(Color.Red.ToArgb(), Render(box).GetPixel(0, 0).ToArgb());
                Assert.Equal("No back cover available", Ui.Get<SensePanelItem>(form, "itmBackCoverDescription").PrimaryText);
                Ui.Menu(form, "miSaveFile");
                using (File file = File.Create(path))
                {
                    Assert.Empty(file.Tag.Pictures);
                }
            });
        }

        [Fact]
        public void About_ShowsTheProgramName()
        {
            Ui.Run(form =>
            {
                string shown = null;
                // The timer is set up before the menu call and clicks OK on the About dialog
                // itself once the dialog is visible, because the assertion after the call reads
                // what the timer saw. The timer disposes itself on that first sight, so it acts
                // only once.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    AboutForm about = System.Windows.Forms.Application.OpenForms.OfType<AboutForm>().FirstOrDefault();
                    if (about == null || !about.Visible)
                        return;
                    timer.Dispose();
                    shown = string.Join("|", Ui.Find<System.Windows.Forms.Label>(about).Select(l => l.Text));
                    Ui.Click(about, "OK");
                };
                timer.Start();

                Ui.Menu(form, "miAbout");

                Assert.Equal("Mp3 Tag Editor", shown);
            });
        }

        [Fact]
        public void BackAndExit_LeftKey()
        {
            Ui.Run(form =>
            {
                Ui.Open(form, Tagged(Ui.NewFolder()));
                System.Windows.Forms.MenuItem left = Ui.Get<System.Windows.Forms.MenuItem>(form, "menuExit");

                Ui.Click(form, "ID3v1");
                // Inside a level the left key reads Back and the main menu is off. At the top
                // level it reads Exit again and the list shows the cover items, and Exit there
                // closes the form.
                Assert.Equal("Back", left.Text);
                Assert.False(Ui.Get<System.Windows.Forms.MenuItem>(form, "menuMain").Enabled);

                Ui.Menu(form, "menuExit");
                Assert.Equal("Exit", left.Text);
                Assert.True(Ui.Get<System.Windows.Forms.MenuItem>(form, "menuMain").Enabled);
                Assert.Contains(Ui.Find<System.Windows.Forms.Button>(form), b => b.Text.StartsWith("AlbumArt"));

                Ui.Menu(form, "menuExit");
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void Folders_OfTheLastPicksAreRememberedBetweenRuns()
        {
            // The folders are made outside both runs, so the second run can compare its options
            // with the folders picked in the first.
            string songs = Ui.NewFolder();
            string images = Ui.NewFolder();
            Ui.Run(form =>
            {
                string image = Path.Combine(images, "front.png");
                System.IO.File.WriteAllBytes(image, Ui.Png(2, 2));
                Ui.Open(form, Ui.Mp3(songs, f => f.GetTag(TagTypes.Id3v2, true).Title = "T"));
                Ui.Click(form, "AlbumArt - Front Cover");
                Ui.AnswerFileDialog(image);
                Ui.Click(form, "Change");
            });

            Ui.Run(form =>
            {
                // _optionsManager is read by its field name. The starting folders must be those of
                // the song and image picked in the first run, which only options kept between runs
                // can carry.
                Options options = Ui.Get<OptionsManager>(form, "_optionsManager")._options;
                Assert.Equal(songs, options.InitialMP3Directory);
                Assert.Equal(images, options.InitialImagesDirectory);
            });
        }
        [Fact]
        public void SaveFile_ChecksTrackAndYear()
        {
            Ui.Run(form =>
            {
                string path = Tagged(Ui.NewFolder());
                Ui.Open(form, path);
                // 256 is just above the ID3v1 track range of 1 to 255, and 10000 just above the
                // year range of 0 to 9999.
                SetText(form, "txtID3v1TrackNo", "256");
                SetText(form, "txtID3v1Title", "Not written");
                SetText(form, "txtID3v2Title", "Written");
                SetText(form, "txtID3v2Year", "10000");
                SetText(form, "txtID3v2Comment", "Not written");

                // The first save uses 256 and the second "x"; each one gives the track message and
                // the year message and still reports the file as saved.
                Ui.Menu(form, "miSaveFile");
                SetText(form, "txtID3v1TrackNo", "x");
                Ui.Menu(form, "miSaveFile");

                string track = "Invalid track #!\nAccepted values:\n1 - 255";
                string year = "Invalid year!\nAccepted values:\n0 - 9999";
                Assert.Equal(new[] { track, year, "File saved \nsong.mp3", track, year, "File saved \nsong.mp3" }, Ui.Messages);
                // Expected result: the bad ID3v1 track leaves the whole ID3v1 tag unwritten, while
                // in ID3v2 the new title is written but the bad year and the new comment are not.
                using (File file = File.Create(path))
                {
                    Assert.Equal("Old Title", file.GetTag(TagTypes.Id3v1).Title);
                    Assert.Equal("Written", file.GetTag(TagTypes.Id3v2).Title);
                    Assert.Equal(2001u, file.GetTag(TagTypes.Id3v2).Year);
                    Assert.Equal("Comment two", file.GetTag(TagTypes.Id3v2).Comment);
                }
            });
        }

        [Fact]
        public void Genre_NoneOrUnknownSelectsNone()
        {
            Ui.Run(form =>
            {
                // A tagged file is opened first, so the combos showed Rock and Jazz before. The
                // new file's unknown genre must reset both to None rather than leave the old
                // choices.
                Ui.Open(form, Tagged(Ui.NewFolder()));
                string path = Ui.Mp3(Ui.NewFolder(), f => f.GetTag(TagTypes.Id3v2, true).Genres = new[] { "Not a genre" });

                Ui.Open(form, path);

                Assert.Equal("None", Ui.Get<SensePanelComboItem>(form, "cboID3v1Genre").SelectedItem.Text);
                Assert.Equal("None", Ui.Get<SensePanelComboItem>(form, "cboID3v2Genre").SelectedItem.Text);
                Ui.Menu(form, "miSaveFile");
                using (File file = File.Create(path))
                {
                    // None, number 255, writes no ID3v1 genre at all.
                    Assert.Null(file.GetTag(TagTypes.Id3v1).FirstGenre);
                }
            });
        }

        [Fact]
        public void FileSize_InUnitsOf1024()
        {
            Ui.Run(form =>
            {
                // 1023 is the largest count given in Bytes. 1536 / 1024 = 1.5 KB, and 1048576 =
                // 1024 x 1024 gives 1 MB with no decimals.
                Assert.Equal(new[] { "0 Bytes", "1023 Bytes", "1.5 KB", "1 MB" },
                    new[] { 0, 1023, 1536, 1048576 }.Select(n => (string)Ui.Call(form, "GetFileSizeAsString", n)));
            });
        }
    }
}
