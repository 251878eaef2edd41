/*
 * Holds a calendar item's data as plain settable properties on top of GenericOutlookItem, created
 * with the appointment kind. Nothing here computes, converts or checks a value, so whoever fills
 * the item keeps the values consistent with each other. Being [Serializable], all of these
 * properties serialize with the item.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A calendar item. Recipients may hold DistListEntry objects (attendees).
    /// </summary>
    [Serializable]
    public class AppointmentItem : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_APPOINTMENT.
        /// </summary>
        public AppointmentItem() : base(IPMClassType.IPC_APPOINTMENT)
        {
        }

        #region object level properties
        /// <summary>Id of the appointment (its FolderID is the folder's).</summary>
        public AppointmentID Appointment_ID { get; set; }
        /// <summary>Recurrence of the appointment (with IsRecurring).</summary>
        public Recurrence RecurrenceObject { get; set; }
        /// <summary>
        /// Start and End are independent: setting one never moves the other, and Duration is not
        /// derived from them. Unset, each DateTime stays DateTime.MinValue.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// Plain int, 0 when unset; any agreement with Start and End must be kept by the code that
        /// fills the item.
        /// </summary>
        public int Duration { get; set; }
        public DateTime CommonStart { get; set; }
        public DateTime CommonEnd { get; set; }
        /// <summary>
        /// Not linked to RecurrenceObject by any code, so either can be set without the other and a
        /// reader should check both.
        /// </summary>
        public bool IsRecurring { get; set; }
        public int RecurrenceType { get; set; }
        public string RecurrenceState { get; set; }
        public bool ResponseRequested { get; set; }
        public int TaskMode { get; set; }
        public string Location { get; set; }
        public string NetMeetingServer { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public string ReceivedByEntryID { get; set; }
        /// <summary>
        /// These are stored separately from Start and End, and no time-zone conversion happens
        /// here, so each one must be set on its own.
        /// </summary>
        public DateTime StartUTC { get; set; }
        public DateTime EndUTC { get; set; }
        public DateTime StartInStartTimeZone { get; set; }
        public DateTime EndInEndTimeZone { get; set; }
        public DateTime ReplyTime { get; set; }
        public DateTime ClipStart { get; set; }
        public DateTime ClipEnd { get; set; }
        public bool AllDayEvent { get; set; }
        public bool IsOnlineMeeting { get; set; }
        public bool ConferenceServerAllowExternal { get; set; }
        public bool NetMeetingAutoStart { get; set; }
        public bool SendAsICal { get; set; }
        public bool AllowNewTimeProposal { get; set; }
        public bool ApptCounterProposal { get; set; }
        public bool ForceUpdateToAllAttendees { get; set; }
        public bool MeetingRequestWasSent { get; set; }
        /// <summary>
        /// The int properties keep whatever number the source supplies; the class defines no range
        /// for any of them.
        /// </summary>
        public int BusyStatus { get; set; }
        public int IntendedBusyStatus { get; set; }
        public int MeetingStatus { get; set; }
        public int NetMeetingType { get; set; }
        public int ApptAuxFlags { get; set; }
        public int ApptColor { get; set; }
        public int ApptCounterProposalDuration { get; set; }
        public int ApptProposalNum { get; set; }
        public int AutoStartWhen { get; set; }
        /// <summary>
        /// Strings stay null, not empty, when never set, so readers must expect null.
        /// </summary>
        public string StartTimeZone { get; set; }
        public string EndTimeZone { get; set; }
        public string TimeZone { get; set; }
        public string RequiredAttendees { get; set; }
        public string OptionalAttendees { get; set; }
        public string Resources { get; set; }
        public string RecurrenceString { get; set; }
        public string GlobalAppointmentID { get; set; }
        public string ConferenceServerPassword { get; set; }
        public string MeetingWorkspaceURL { get; set; }
        public string NetMeetingDocPathName { get; set; }
        public string NetMeetingOrganizerAlias { get; set; }
        public string NetShowURL { get; set; }
        public string ICSPath { get; set; }
        #endregion
    }
}
