/*
 * Loads Chinese/English string pairs from config/LanguagePack.xml in the application's startup
 * folder and passes them to Lang as one flattened list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class LanguagePackage
    {
        public string CH_String { get; set; }
        public string EN_String { get; set; }

        public void ReadLanguagePackXML()
        {
            List<LanguagePackage> lan = new List<LanguagePackage>();
            object o = lan;
            string filePath =string.Format("{0}/config/LanguagePack.xml", Application.StartupPath);
            // If the file is missing or cannot be deserialized, Read returns false and o stays the
            // empty list, so no pairs are added.
            Read(ref o, filePath);

            lan = o as List<LanguagePackage>;
            List<string> zh_enName = new List<string>();
            lan.ForEach(p => {
                zh_enName.Add(p.CH_String);
                zh_enName.Add(p.EN_String);
            });
            Lang.Add(zh_enName);
        }

        private static bool Read(ref object o, string filePath)
        {
            if (!File.Exists(filePath)) return false;
            return Read(ref o, new StreamReader(filePath));
        }

        private static bool Read(ref object o, StreamReader myReader)
        {
            try
            {
                Type myType = o.GetType();
                // The serializer is built from the runtime type of o, which here is
                // List<LanguagePackage>.
                XmlSerializer myDeserializer = new XmlSerializer(myType);
                o = myDeserializer.Deserialize(myReader);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The reader is closed whether deserialization succeeds or fails.
                myReader.Close();
            }
            return true;
        }

    }
}
