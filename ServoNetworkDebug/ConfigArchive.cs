using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;

namespace ServoNetworkDebug
{
    /// <summary>
    /// The configuration data: the archive ServoConfig.zip (parameter tables and groups per model and
    /// firmware) and the folder config/ beside the program.
    /// </summary>
    internal class ConfigArchive
    {
        /// <summary> Entry names of the archive, sorted ordinally. </summary>
        internal List<string> EntryFileNames;

        private readonly string _zipPath;
        private readonly string _configDir;

        internal ConfigArchive(string zipPath, string configDir)
        {
            _zipPath = zipPath;
            _configDir = configDir;
            using (var zip = ZipFile.OpenRead(zipPath))
            {
                EntryFileNames = zip.Entries.Select(e => e.FullName).ToList();
            }
            EntryFileNames.Sort(System.StringComparer.Ordinal);
        }

        internal bool Exists(string name)
        {
            return EntryFileNames.Contains(name) || File.Exists(Path.Combine(_configDir, name));
        }

        /// <summary> Reads name with XmlSerializer: from the archive if it is an entry, else from config/. </summary>
        internal T Load<T>(string name)
        {
            var serializer = new XmlSerializer(typeof(T));
            if (EntryFileNames.Contains(name))
            {
                using (var zip = ZipFile.OpenRead(_zipPath))
                using (var stream = zip.GetEntry(name).Open())
                {
                    return (T)serializer.Deserialize(stream);
                }
            }
            using (var stream = File.OpenRead(Path.Combine(_configDir, name)))
            {
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
