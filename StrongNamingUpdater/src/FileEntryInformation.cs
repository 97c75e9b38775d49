/*
 * Stores a file name paired with a version string; both are freely settable.
 */
using System;

namespace StrongNamingUpdater
{
    public class FileEntryInformation
    {
        private string m_fileName;
        private string m_version;

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public string Version
        {
            get { return m_version; }
            // Any string, including null or empty, is stored as given, without validation.
            set { m_version = value; }
        }
    }
}
