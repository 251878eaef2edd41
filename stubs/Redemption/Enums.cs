// Stand-in for the enumerations of Redemption (the COM library for Outlook PST files) that the PST writer and reader use.
// Values follow Redemption's where the code depends on them; the codes of the cast-target enums are those of the
// model items (TORTEZA.SysMessagingItems), so a value survives a backup and a restore.
namespace Redemption
{
    public enum rdoItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olDistributionListItem = 7
    }

    public enum rdoDefaultFolders
    {
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13
    }

    public enum rdoAttachmentType
    {
        olByValue = 1,
        rdoByValue = 1,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    public enum rdoSaveAsType
    {
        olMSG = 3,
        olVCard = 6,
        olICal = 8
    }

    public enum rdoBodyFormat
    {
        olFormatHTML = 2,
        olFormatRichText = 3
    }

    public enum rdoMeetingStatus
    {
        olNonMeeting = 0,
        olMeeting = 1,
        olMeetingReceived = 3,
        olMeetingCanceled = 5
    }

    public enum rdoUserPropertyType
    {
        olText = 1
    }

    public enum rdoRecurrenceType
    {
        rrDaily = 0,
        rdoRecursDaily = 0,
        rrWeekly = 1,
        rdoRecursWeekly = 1,
        rrMonthly = 2,
        rdoRecursMonthly = 2,
        rrMonthNth = 3,
        rdoRecursMonthNth = 3,
        rrYearly = 5,
        rdoRecursYearly = 5,
        rrYearNth = 6,
        rdoRecursYearNth = 6
    }

    public enum rdoRecurrenceEndKind
    {
        rekEndDate = 0,
        rekOccurrences = 1,
        rekNoEndDate = 2
    }

    public enum rdoBusyStatus
    {
        olFree = 0,
        olTentative = 1,
        olBusy = 2,
        olOutOfOffice = 3
    }

    public enum rdoNetMeetingType
    {
        olNetMeeting = 0,
        olNetShow = 1,
        olExchangeConferencing = 2
    }

    public enum rdoNoteColor
    {
        olBlue = 0,
        olGreen = 1,
        olYellow = 2,
        olPink = 3,
        olWhite = 4
    }

    public enum rdoGender
    {
        olUnspecified = 0,
        olFemale = 1,
        olMale = 2
    }

    public enum rdoMailingAddress
    {
        olNone = 0,
        olHome = 1,
        olBusiness = 2,
        olOther = 3
    }

    public enum rdoFileUnderId
    {
        fuNone = 0,
        fuLastFirst = 1,
        fuFirstLast = 2,
        fuCompany = 3
    }

    public enum rdoTaskDelegationState
    {
        olTaskNotDelegated = 0,
        olTaskDelegationUnknown = 1,
        olTaskDelegationAccepted = 2,
        olTaskDelegationDeclined = 3
    }
}
