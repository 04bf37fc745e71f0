/*
 * Carries one loaded song's file path and its name, title, performers and album as plain get/set
 * properties with no checks, so any value, null included, is stored as given.
 */
namespace MP3TagEditor.Data.MP3
{
    public class One_TagInfo {

        private string  _Path_Filename ;
        private string  _Name ;
        private string  _Title ;
        private string  _Performers ;
        private string  _Album ;


        /// <summary>
        /// The wndProgress loop reads only this path: it copies the file from here, and it records
        /// the path when the copy or the tag write throws.
        /// </summary>
        public string Path_Filename
        {
            get {
                return _Path_Filename;
            }
            set {
                _Path_Filename = value;
            }
        }
        public string Name
        {
            get {
                return _Name;
            }
            set {
                _Name = value;
            }
        }
        public string Title
        {
            get {
                return _Title;
            }
            set {
                _Title = value;
            }
        }
        public string Performers
        {
            get {
                return _Performers;
            }
            set {
                _Performers = value;
            }
        }
        public string Album
        {
            get {
                return _Album;
            }
            set {
                _Album = value;
            }
        }
    }
}
