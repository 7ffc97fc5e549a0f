/*
 * Keeps Utility.sOption as XML in SearchOption.xml in the application folder.
 */
using System.IO;
using System.Xml.Serialization;

namespace LANNOTRA
{
    public class Document
    {
        static string FileName
        {
            get { return Path.Combine(Platform.GetAppPath(), "SearchOption.xml"); }
        }
        public static void LoadSearchOption()
        {
            // With no file, sOption keeps the defaults that SearchOption sets.
            if (!File.Exists(FileName))
                return;
            using (FileStream fs = File.OpenRead(FileName))
                Utility.sOption = (SearchOption)new XmlSerializer(typeof(SearchOption)).Deserialize(fs);
        }
        public static void SaveSearchOption()
        {
            // File.Create replaces any earlier file as a whole.
            using (FileStream fs = File.Create(FileName))
                new XmlSerializer(typeof(SearchOption)).Serialize(fs, Utility.sOption);
        }
    }
}
