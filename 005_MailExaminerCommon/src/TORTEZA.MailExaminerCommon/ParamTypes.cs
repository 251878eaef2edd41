using System;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// What a reader is run for.
    /// </summary>
    [Serializable]
    public enum Mode
    {
        /// <summary>
        /// The values are explicit. As these are [Serializable] types, stored values map back by
        /// number, so keep the existing numbers when adding members.
        /// </summary>
        ObjectAndEmlFile = 0,
        FileSelection = 1,
        EXPORT = 2,
        MIGRATE = 3
    }

    /// <summary>
    /// How a reader scans its source.
    /// </summary>
    [Serializable]
    public enum ScanType
    {
        NormalScanning = 0,
        Scan_All = 1
    }

    /// <summary>
    /// The item kinds a reader hands on.
    /// </summary>
    [Serializable]
    public class CheckItemType
    {
        public bool bChkAll;
        public bool bCkhMail;
        public bool bCkhCalendar;
        public bool bCkhContact;
        public bool bCkhDistList;
        public bool bCkhJournal;
        public bool bCkhTask;
        public bool bCkhNote;
    }

    /// <summary>
    /// The date filters and item kinds of a reading.
    /// </summary>
    [Serializable]
    public class FilterOption
    {
        public bool bIsEmailFilter;
        public bool bIsCalFilter;
        public bool bIsTaskFilter;
        /// <summary>
        /// The default constructor leaves both dates at DateTime.MinValue and ObjChkItemType null.
        /// Callers must set them before the filter is read.
        /// </summary>
        public DateTime ObjDateMailFrom;
        public DateTime ObjDateMailTo;
        public CheckItemType ObjChkItemType;

        public FilterOption()
        {
        }
    }

    /// <summary>
    /// Attachment filter of a reading (no option is used).
    /// </summary>
    [Serializable]
    public class AttachFilterOptions
    {
    }

    /// <summary>
    /// Parameters handed back with a download error.
    /// </summary>
    [Serializable]
    public class POCParam
    {
    }

    /// <summary>
    /// Exchange server version of a cloud reading.
    /// </summary>
    [Serializable]
    public enum ExchangeVersion
    {
        /// <summary>
        /// The members run in server release order. Keep the numbers, since they may be stored with
        /// a reader's state.
        /// </summary>
        Exchange2010 = 0,
        Exchange2010_SP1 = 1,
        Exchange2010_SP2 = 2,
        Exchange2013 = 3
    }
}

namespace TORTEZA.FilterValues
{
}

namespace MailExaminer
{
}
