using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using StedySoft.SenseSDK;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MP3TagEditor.Tests
{
    /// <summary>
    /// Runs the handheld editor as Program starts it and uses it as a person would: menu keys,
    /// list items and buttons, and file dialogs answered by typing a path and clicking Open.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Each test gets a thread of its own, so that the Exit key's Application.Exit ends no
        /// other test's dialogs. Message boxes are answered at once and their texts kept.
        /// </summary>
        public static void Run(Action<MainFormSense> test)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    Messages.Clear();
                    SenseMessageBox.TestAnswer = (text, caption) => { Messages.Add(text); return DialogResult.OK; };
                    using (MainFormSense form = new MainFormSense())
                    {
                        form.Show();
                        test(form);
                        if (!form.IsDisposed)
                            form.Close();
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        public static void Menu(MainFormSense form, string item)
        {
            Get<MenuItem>(form, item).PerformClick();
        }

        /// <summary>
        /// Clicks the shown button whose text starts with the given text.
        /// </summary>
        public static void Click(Control root, string text)
        {
            Button button = Find<Button>(root).First(b => b.Visible && b.Text.StartsWith(text));
            button.PerformClick();
        }

        public static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in Find<T>(child))
                    yield return found;
            }
        }

        /// <summary>
        /// Opens the file through Menu > Open File.
        /// </summary>
        public static void Open(MainFormSense form, string path)
        {
            AnswerFileDialog(path);
            Menu(form, "miFileOpen");
        }

        /// <summary>
        /// The next file dialog gets the path typed into its name box, and Open.
        /// </summary>
        public static void AnswerFileDialog(string path)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open");
                if (dialog == null)
                    return;
                timer.Dispose();
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mp3tag-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// An mp3 of a few silent MPEG-1 Layer III frames (128 kbit/s, 44.1 kHz), tagged by the
        /// given action through TagLib.
        /// </summary>
        public static string Mp3(string folder, Action<TagLib.File> tag)
        {
            string path = Path.Combine(folder, "song.mp3");
            byte[] frame = new byte[417];
            frame[0] = 0xFF;
            frame[1] = 0xFB;
            frame[2] = 0x90;
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                for (int i = 0; i < 10; i++)
                    fs.Write(frame, 0, frame.Length);
            }
            using (TagLib.File file = TagLib.File.Create(path))
            {
                tag(file);
                file.Save();
            }
            return path;
        }

        public static byte[] Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static TagLib.Picture Picture(TagLib.PictureType type, int width, int height)
        {
            TagLib.Picture picture = new TagLib.Picture(new TagLib.ByteVector(Png(width, height)));
            picture.Type = type;
            picture.MimeType = "image/png";
            return picture;
        }
    }
}
