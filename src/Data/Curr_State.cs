/*
 * Holds process-wide settings as static fields: three flags that choose which tags the progress
 * windows rewrite, all on by default, and the folder that copies go to.
 */
namespace MP3TagEditor.Data
{
    public class Curr_State {

        public static bool      _Is_Change_Title ;
        public static bool      _Is_Change_Performers ;
        public static bool      _Is_Change_Album ;

        public static string    _Dest_Path ;


        static Curr_State() {
            _Is_Change_Title = true;
            _Is_Change_Performers = true;
            _Is_Change_Album = true;

            // MP3TagEditor
            _Dest_Path = "c:\\achive\\mp3\\rename\\dest";
        }
    }
}
