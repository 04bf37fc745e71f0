/*
 * Builds the About dialog in code: a centred label fills the fixed-size window above an OK button
 * docked to its bottom. The button carries DialogResult.OK and is the accept button, so clicking
 * it or pressing Enter closes the dialog with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MP3TagEditor
{
    /// <summary>
    /// Names the program; OK closes it.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Label lblName = new Label();
            lblName.Text = "Mp3 Tag Editor";
            lblName.TextAlign = ContentAlignment.MiddleCenter;
            lblName.Dock = DockStyle.Fill;

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Bottom;

            Controls.Add(lblName);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            ClientSize = new Size(200, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
        }
    }
}
