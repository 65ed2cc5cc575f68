using System;
using System.Net;
using System.Reflection;
using System.Xml;

namespace VOA
{
    /// <summary>
    /// Compares the version of a program file with the one that the update manifest names for it.
    /// </summary>
    class SoftUpdate
    {
        private string loadFile;
        private string softName;

        public SoftUpdate(string file, string softName)
        {
            this.loadFile = file;
            this.softName = softName;
        }

        /// <summary>
        /// True when the manifest at the setting UpdateUrl names softName with a version newer than
        /// loadFile's; throws when the manifest cannot be read.
        /// </summary>
        public bool IsUpdate
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                using (WebClient client = new WebClient())
                {
                    doc.LoadXml(client.DownloadString(Properties.Settings.Default.UpdateUrl));
                }

                foreach (XmlElement soft in doc.GetElementsByTagName("soft"))
                {
                    if (soft.GetAttribute("name") == softName)
                    {
                        Version newVersion = new Version(soft.GetAttribute("version"));
                        return newVersion > AssemblyName.GetAssemblyName(loadFile).Version;
                    }
                }
                return false;
            }
        }
    }
}
