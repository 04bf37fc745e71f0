/*
 * Runs the main form as the program's message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace MP3TagEditor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainFormSense());
        }
    }
}
