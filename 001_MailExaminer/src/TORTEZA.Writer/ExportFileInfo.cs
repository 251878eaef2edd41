/*
 * Pairs a file name with the name it was changed to. IWriter passes one of these to
 * onExportFileNameChanged subscribers through RaiseOnFileNameChanged. Both properties store values
 * unchanged and start null.
 */
using System;

namespace TORTEZA.Writer
{
    public class ExportFileInfo
    {
        private string m_originalFileName;
        private string m_changedFileName;

        public String OriginalFileName
        {
            get
            {
                return m_originalFileName;
            }
            set
            {
                m_originalFileName = value;
            }
        }
        public String ChangedFileName
        {
            get
            {
                return m_changedFileName;
            }
            set
            {
                m_changedFileName = value;
            }
        }
    }
}
