using System.Collections.Generic;

namespace MP3TagEditor
{
    /// <summary>
    /// One entry of a genre combo: its text and its ID3v1 genre number.
    /// </summary>
    public class GenreComboItem
    {
        public string _description;
        public int _index;

        public GenreComboItem(string description, int index)
        {
            _description = description;
            _index = index;
        }
    }

    /// <summary>
    /// The genres both combos are filled from: "None" first, then the ID3v1 genres in number
    /// order, named as TagLib names them when it reads a tag.
    /// </summary>
    public class GenreManager
    {
        public List<GenreComboItem> Genres = new List<GenreComboItem>();

        public GenreManager()
        {
            // 255 is the ID3v1 number for "no genre".
            Genres.Add(new GenreComboItem("None", 255));

            for (int i = 0; i < TagLib.Genres.Audio.Length; i++)
            {
                Genres.Add(new GenreComboItem(TagLib.Genres.Audio[i], i));
            }
        }
    }
}
