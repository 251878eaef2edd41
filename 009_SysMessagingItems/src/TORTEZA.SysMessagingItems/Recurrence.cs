using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The recurrence of an appointment (AppointmentItem.RecurrenceObject) or a task (TaskItem.ObjectRecurrence):
    /// the kind in RecurrencePattern and the matching pattern object.
    /// </summary>
    [Serializable]
    public class Recurrence
    {
        #region patterns
        /// <summary>
        /// Members every pattern has.
        /// </summary>
        [Serializable]
        public abstract class RecurrencePatternBase
        {
            /// <summary>Every n-th day/week/month/year.</summary>
            public int Interval { get; set; }
            /// <summary>Number of occurrences (with EndAfter).</summary>
            public int Occurrence { get; set; }
            /// <summary>The recurrence has no end.</summary>
            public bool NoEndDate { get; set; }
            /// <summary>The recurrence ends after Occurrence times.</summary>
            public bool EndAfter { get; set; }
            /// <summary>The recurrence ends by RecurrenceEndDate.</summary>
            public bool EndBy { get; set; }
            /// <summary>A task regenerates after completion.</summary>
            public bool RegenerateNewTask { get; set; }
        }

        /// <summary>Daily pattern.</summary>
        [Serializable]
        public class DailyRecurrencePattern : RecurrencePatternBase
        {
            /// <summary>Every working day instead of every Interval days.</summary>
            public bool EveryWeekDay { get; set; }
        }

        /// <summary>Weekly pattern.</summary>
        [Serializable]
        public class WeeklyRecurrencePattern : RecurrencePatternBase
        {
            /// <summary>Days as a bit mask (Sunday = 1, Monday = 2, ... Saturday = 64).</summary>
            public int WeekDaysInNumber { get; set; }
            /// <summary>Days, ";"-separated ("0"-"6" or day names).</summary>
            public string WeekDays { get; set; }
        }

        /// <summary>Monthly pattern.</summary>
        [Serializable]
        public class MonthlyRecurrencePattern : RecurrencePatternBase
        {
            /// <summary>By date or by week day.</summary>
            public RecSubType RecSubType { get; set; }
            /// <summary>Day of the month (by date).</summary>
            public string DayOfMonth { get; set; }
            /// <summary>Week of the month, 1-5 (by week day).</summary>
            public int Week { get; set; }
            /// <summary>Week day (by week day).</summary>
            public int WeekDaysInNumber { get; set; }
            /// <summary>Week day names (by week day).</summary>
            public string Week_Day { get; set; }
        }

        /// <summary>Yearly pattern.</summary>
        [Serializable]
        public class YearlyRecurrencePattern : RecurrencePatternBase
        {
            /// <summary>By date or by week day.</summary>
            public RecSubType RecSubType { get; set; }
            /// <summary>Day of the month (by date).</summary>
            public string DayOfMonth { get; set; }
            /// <summary>Month of the year.</summary>
            public Months MonthOfYearEnum { get; set; }
            /// <summary>Week of the month (by week day).</summary>
            public Weeks WeekEnum { get; set; }
            /// <summary>Week day (by week day).</summary>
            public WeekDays WeekDaysEnum { get; set; }
        }
        #endregion

        #region object level properties
        /// <summary>Kind of the recurrence; RecurrencePattern is the same datum.</summary>
        public RecType m_RecurrencePattern;
        /// <summary>Kind of the recurrence.</summary>
        public RecType RecurrencePattern
        {
            // The property and the public field are one storage, so a write through either shows
            // in both.
            get { return m_RecurrencePattern; }
            set { m_RecurrencePattern = value; }
        }
        /// <summary>First day of the recurrence.</summary>
        public DateTime RecurrenceStartDate { get; set; }
        /// <summary>Last day of the recurrence.</summary>
        public DateTime RecurrenceEndDate { get; set; }
        /// <summary>Daily pattern.</summary>
        public DailyRecurrencePattern DailyRecurrence { get; set; }
        /// <summary>Weekly pattern.</summary>
        public WeeklyRecurrencePattern WeeklyRecurrence { get; set; }
        /// <summary>Monthly pattern.</summary>
        public MonthlyRecurrencePattern MonthlyRecurrence { get; set; }
        /// <summary>Yearly pattern.</summary>
        public YearlyRecurrencePattern YearlyRecurrence { get; set; }
        #endregion

        /// <summary>
        /// Creates a recurrence with empty patterns.
        /// </summary>
        public Recurrence()
        {
            // All four patterns exist from the start, so none is null unless a setter replaces it.
            // Their counts start at 0, and NoEndDate, EndAfter and EndBy start at false. Nothing
            // here keeps exactly one of these flags set.
            DailyRecurrence = new DailyRecurrencePattern();
            // In the weekly bit mask, Monday and Friday give 2 + 32 = 34. WeekDays is a separate
            // string and is not kept in step with the mask.
            WeeklyRecurrence = new WeeklyRecurrencePattern();
            // Week starts at 0 here, below its documented 1-5 range, until it is set.
            MonthlyRecurrence = new MonthlyRecurrencePattern();
            // The yearly enums start at their zero values.
            YearlyRecurrence = new YearlyRecurrencePattern();
        }
    }
}
