using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A task. Priority: -1 low, 0 normal, 1 high.
    /// </summary>
    [Serializable]
    public class TaskItem : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_TASK.
        /// </summary>
        public TaskItem() : base(IPMClassType.IPC_TASK)
        {
        }

        #region object level properties
        /// <summary>Id of the task (its FolderID is the folder's).</summary>
        public TaskID Task_ID { get; set; }
        /// <summary>Recurrence of the task (with IsRecurring).</summary>
        public Recurrence ObjectRecurrence { get; set; }
        /// <summary>Status of the task.</summary>
        public Status Status { get; set; }
        /// <summary>The recurrence as written to the MAPI recurrence property.</summary>
        public string Recurrence { get; set; }
        public DateTime CommonStart { get; set; }
        public DateTime CommonEnd { get; set; }
        /// <summary>
        /// IsRecurring, ObjectRecurrence, the Recurrence string and RecurrenceType are set
        /// independently, and nothing here keeps them consistent.
        /// </summary>
        public bool IsRecurring { get; set; }
        public int RecurrenceType { get; set; }
        public string RecurrenceState { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public string ReceivedByEntryID { get; set; }
        public bool Sent { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        /// <summary>
        /// Unset dates stay DateTime.MinValue. DateCompleted is not tied to Complete or
        /// PercentComplete.
        /// </summary>
        public DateTime DateCompleted { get; set; }
        public bool Complete { get; set; }
        public bool TeamTask { get; set; }
        public bool TaskAccepted { get; set; }
        public bool TaskDeadOccur { get; set; }
        public bool TaskFCreator { get; set; }
        public bool TaskResetReminder { get; set; }
        /// <summary>
        /// Neither PercentComplete nor Priority is range-checked. Priority uses the -1/0/1 codes of
        /// the class summary.
        /// </summary>
        public int PercentComplete { get; set; }
        public int Priority { get; set; }
        public int ActualWork { get; set; }
        public int TotalWork { get; set; }
        public int Ordinal { get; set; }
        public int DelegationState { get; set; }
        public int TaskHistory { get; set; }
        public string Owner { get; set; }
        public string Role { get; set; }
        public string CardData { get; set; }
        public string SchedulePlusPriority { get; set; }
        public string StatusOnCompletionRecipients { get; set; }
        public string StatusUpdateRecipients { get; set; }
        #endregion
    }
}
