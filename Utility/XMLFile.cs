/*
 * Saves any object to an XML file and loads one back, using an XmlSerializer built for the
 * object's runtime type. Every failure comes back as false instead of an exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Utility
{
    /// <summary>
    /// XmlSerializer of the object's own type. Read leaves the object as passed when the file is
    /// missing or bad.
    /// </summary>
    public static class XMLFile
    {
        /// <summary>
        /// The object passed in only supplies the type. On success o is replaced by a newly
        /// deserialized instance, not filled in place. A null o gives false, because GetType throws
        /// inside the try.
        /// </summary>
        public static bool Read(ref object o, string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }
            try
            {
                using (var reader = new StreamReader(filePath))
                {
                    o = new XmlSerializer(o.GetType()).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static bool Write(object o, string filePath)
        {
            try
            {
                // StreamWriter replaces any existing file at the path.
                using (var writer = new StreamWriter(filePath))
                {
                    new XmlSerializer(o.GetType()).Serialize(writer, o);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
