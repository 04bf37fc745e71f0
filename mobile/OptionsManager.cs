using System;
using System.IO;
using System.Xml.Serialization;

namespace MP3TagEditor
{
    /// <summary>
    /// The folders the file dialogs start in.
    /// </summary>
    public class Options
    {
        public string InitialMP3Directory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public string InitialImagesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    /// <summary>
    /// Keeps the options in an XML file beside the program, so they last between runs.
    /// </summary>
    public class OptionsManager
    {
        public Options _options = new Options();

        private readonly string _fileName = Path.Combine(Path.GetDirectoryName(typeof(OptionsManager).Assembly.Location), "Options.xml");
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(Options));

        /// <summary>
        /// Without a file the defaults stay.
        /// </summary>
        public void DeserializeFromXML()
        {
            if (!File.Exists(_fileName))
            {
                return;
            }

            using (FileStream fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
            {
                _options = (Options)_serializer.Deserialize(fs);
            }
        }

        public void SerializeOptions()
        {
            using (FileStream fs = new FileStream(_fileName, FileMode.Create))
            {
                _serializer.Serialize(fs, _options);
            }
        }
    }
}
