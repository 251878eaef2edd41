using System;
using System.IO;

namespace Office365Backup.Common
{
    /// <summary>
    /// Reads the program's XML files (XML/Writer.xml, XML/SYSReaderDLLPaths.xml). They ship as plain text.
    /// </summary>
    class FileProtection
    {
        /// <summary>
        /// Returns the XML text of the file.
        /// </summary>
        /// <param name="p_strFilePath">Full path of the XML file.</param>
        /// <returns>The file's content, or null when it cannot be read.</returns>
        internal string DecryptXMLFile(string p_strFilePath)
        {
            try
            {
                return File.ReadAllText(p_strFilePath);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("FileProtection", "DecryptXMLFile", ex);
                // Null is returned instead of an exception, so callers must check for it.
                // LoadDLLFromXML passes it to XmlDocument.LoadXml, which throws, and its catch
                // then returns false.
                return null;
            }
        }
    }
}
