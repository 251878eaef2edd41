using System;

namespace TORTEZA.SysMessagingItems
{
    #region Folder and item kinds

    /// <summary>
    /// Type of a folder. Spellings used by different parts for one meaning share one value,
    /// so the readers (which set it) and the writers (which switch on it) agree.
    /// </summary>
    [Serializable]
    public enum FolderType
    {
        /// <summary>
        /// Aliases share a value, so ToString on such a value may return any of its names, and a
        /// switch can list only one name per value.
        /// </summary>
        UNKNOWN = 0, OTHER = 0, None = 0,
        CALENDAR = 1, Calendar = 1, APPOINTMENT = 1, Appointment = 1, CalendarFolder = 1,
        JOURNAL = 3, Journal = 3, JournalFolder = 3,
        /// <summary>Mail folder.</summary>
        INBOX = 4, NOTE = 4, FT_NORMAL = 4, ITEM = 4, E_MAIL = 4, MAILBOX = 4, MailFolder = 4, Message = 4,
        /// <summary>Sticky-note folder.</summary>
        STICKYNOTES = 5, STICKYNOTE = 5, Note = 5, NotesFolder = 5,
        TASKS = 6, TASK = 6, Task = 6, TasksFolder = 6,
        /// <summary>
        /// Folder types match IPMClassType numbers only for 1 and 3 to 6; contacts are 7 here but 2
        /// there, and lists are 8 here but 7 there, so a plain cast between the two enums gives the
        /// wrong kind.
        /// </summary>
        CONTACTS = 7, Contacts = 7, CONTACT = 7, Contact = 7, PersonalContactsFolder = 7,
        DISTRIBUTIONLIST = 8, DISTRIBUTION_LIST = 8, DISTLIST = 8, Distribution = 8,
        MESSAGESTORE = 9,
        GALCONTACTS = 10, GALFolder = 10,
        DocumentLibrary = 11, FilesFolders = 11,
        CommonIpmFolder = 12,
        REMINDER = 13,
        NONIPMSUBTREE = 14,
        PUBLIC = 15
    }

    /// <summary>
    /// Kind of a message item (same numbers as TORTEZA.Writer.ItemType 1-7). NOTE is a mail, STICKYNOTE a note.
    /// </summary>
    [Serializable]
    public enum IPMClassType
    {
        APPOINTMENT = 1, IPC_APPOINTMENT = 1,
        CONTACT = 2, IPC_CONTACT = 2,
        JOURNAL = 3, IPC_JOURNAL = 3,
        NOTE = 4, IPC_MAIL = 4,
        STICKYNOTE = 5, IPC_NOTE = 5,
        TASK = 6, IPC_TASK = 6,
        DISTRIBUTIONLIST = 7, IPC_DISTLIST = 7,
        /// <summary>
        /// MEETING has no IPC_ alias and lies outside the 1-7 range that the summary ties to the
        /// writer's numbers.
        /// </summary>
        MEETING = 8
    }

    #endregion

    #region Recurrence

    /// <summary>Recurrence pattern kind.</summary>
    [Serializable]
    public enum RecType
    {
        /// <summary>
        /// Counts from 0, one below RecurrenceType: WEEKLY 1 corresponds to Weekly 2 there.
        /// </summary>
        DAILY = 0, rtDaily = 0, olRecursDaily = 0,
        WEEKLY = 1, rtWeekly = 1, olRecursWeekly = 1,
        MONTHLY = 2, rtMonthly = 2, olRecursMonthly = 2,
        YEARLY = 3, rtYearly = 3, olRecursYearly = 3
    }

    /// <summary>Monthly/yearly pattern: by date (absolute) or by week day (relative).</summary>
    [Serializable]
    public enum RecSubType
    {
        BYDATE = 0, EveryDay = 0, olRecursMonth = 0, Monthly_Day = 0, Yearly_Specific_Day = 0,
        BYDAY = 1
    }

    /// <summary>Months of the year.</summary>
    [Serializable]
    public enum Months
    {
        /// <summary>
        /// Numbered 1-12 like DateTime.Month, so a month number casts directly.
        /// </summary>
        olJanuary = 1, olFebruary = 2, olMarch = 3, olApril = 4, olMay = 5, olJune = 6,
        olJuly = 7, olAugust = 8, olSeptember = 9, olOctober = 10, olNovember = 11, olDecember = 12
    }

    /// <summary>Week of the month.</summary>
    [Serializable]
    public enum Weeks
    {
        First = 1, FIRST = 1, olFirst = 1,
        Second = 2, SECOND = 2, olSecond = 2,
        Third = 3, THIRD = 3, olThird = 3,
        Fourth = 4, FOURTH = 4, olFourth = 4,
        /// <summary>
        /// Last and olFifth share 5, so a fifth week and the last week cannot be told apart.
        /// </summary>
        Last = 5, LAST = 5, olFifth = 5
    }

    /// <summary>Day (or group of days) of the week.</summary>
    [Serializable]
    public enum WeekDays
    {
        /// <summary>
        /// Sunday is 1 here but 0 in System.DayOfWeek; add one when converting, e.g.
        /// DayOfWeek.Saturday 6 becomes 7.
        /// </summary>
        Sunday = 1, SUN = 1,
        Monday = 2, MON = 2,
        Tuesday = 3, TUE = 3,
        Wednesday = 4, WED = 4,
        Thursday = 5, THU = 5,
        Friday = 6, FRI = 6,
        Saturday = 7, SAT = 7,
        /// <summary>
        /// Values 8 to 10 stand for groups of days and have no DayOfWeek counterpart.
        /// </summary>
        Everyday = 8, DAY = 8,
        Weekday = 9, WKDAY = 9,
        WeekendDay = 10, WKEND = 10
    }

    /// <summary>Recurrence type of appointments and tasks (int members of the items carry these codes).</summary>
    [Serializable]
    public enum RecurrenceType
    {
        None = 0, Daily = 1, Weekly = 2, Monthy = 3, Yearly = 4
    }

    #endregion

    #region Item codes

    /// <summary>Task status.</summary>
    [Serializable]
    public enum Status
    {
        tsk_notstarted = 0, tsk_inprogress = 1, tsk_completed = 2, tsk_wantsync = 3, tsk_defer = 4
    }

    /// <summary>Busy status codes (AppointmentItem.BusyStatus).</summary>
    [Serializable]
    public enum olBusyStatus
    {
        olFree = 0, olTentative = 1, olBusy = 2, olOutOfOffice = 3
    }

    /// <summary>Importance codes (Importance).</summary>
    [Serializable]
    public enum olImportance
    {
        olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2
    }

    /// <summary>Flag status codes (FlagStatus).</summary>
    [Serializable]
    public enum olFlagStatus
    {
        olNoFlag = 0, olFlagComplete = 1, olFlagMarked = 2
    }

    #endregion

    #region Documents and metadata

    /// <summary>Type of an attachment file described by metadata.</summary>
    [Serializable]
    public enum FileType
    {
        Unknown = 0
    }

    /// <summary>Type of a document item.</summary>
    [Serializable]
    public enum DocumentType
    {
        Unknown = 0, Image = 1
    }

    /// <summary>Data types of System.Drawing.Imaging.PropertyItem.Type.</summary>
    [Serializable]
    public enum PropertyTagType
    {
        /// <summary>
        /// Values 6 and 8 have no member; casting them still succeeds, but ToString then gives the
        /// number.
        /// </summary>
        Byte = 1, ASCII = 2, Int16 = 3, Int32 = 4, Rational = 5, Undefined = 7, SLONG = 9, SRational = 10
    }

    /// <summary>Ids of EXIF property tags.</summary>
    [Serializable]
    public enum PropertyTagId
    {
        Unknown = 0
    }

    #endregion
}
