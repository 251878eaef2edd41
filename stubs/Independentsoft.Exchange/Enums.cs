// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): the enumerations part 006 uses.
// Spellings that mean the same value share it (HTML = Html, NotSet = Undefined = None, Marked = Flagged, Cleared = NotFlagged).
namespace Independentsoft.Exchange
{
    public enum BodyType
    {
        Text,
        Html,
        HTML = Html
    }

    public enum Importance
    {
        None,
        Low,
        Normal,
        High,
        NotSet = None,
        Undefined = None
    }

    /// <summary>None and Normal both mean an item of normal sensitivity.</summary>
    public enum Sensitivity
    {
        None,
        Normal,
        Personal,
        Private,
        Confidential
    }

    public enum FlagStatus
    {
        NotFlagged,
        Flagged,
        Complete,
        Marked = Flagged,
        Cleared = NotFlagged
    }

    public enum FlagIcon
    {
        None,
        Purple,
        Orange,
        Green,
        Yellow,
        Blue,
        Red
    }

    /// <summary>Message flags; 11 is the value the writer adds to every restored mail (m_ReadMessageFlag): the message is read.</summary>
    public enum MessageFlag
    {
        HasAttachments = 4,
        Read = 11
    }

    /// <summary>Values as the model's ContactItem.Gender codes (0 unspecified, 1 female, 2 male).</summary>
    public enum Gender
    {
        NotSpecified = 0,
        Female = 1,
        Male = 2
    }

    /// <summary>Free/busy status; stored under its EWS name (LegacyFreeBusyStatus; OutOfOffice as OOF).</summary>
    public enum BusyStatus
    {
        Free,
        Tentative,
        Busy,
        OutOfOffice,
        WorkingElsewhere
    }

    public enum NoteColor
    {
        Blue,
        Green,
        Pink,
        Yellow,
        White
    }

    public enum Priority
    {
        Low,
        Normal,
        High
    }

    public enum TaskStatus
    {
        NotStarted,
        InProgress,
        Completed,
        WaitingOnOthers,
        Deferred
    }

    public enum StandardPropertySet
    {
        Common
    }

    public enum MapiPropertyType
    {
        SystemTime
    }
}
