// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange): recurrence patterns and ranges of
// appointments and tasks, kept on the server as one text (PropertyNames.Recurrence):
// "Pattern=Weekly;Interval=1;DaysOfWeek=Monday,Friday;Range=Numbered;StartDate=…;NumberOfOccurrences=10".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Independentsoft.Exchange
{
    #region Enumerations
    /// <summary>Days of a recurrence; Day, Weekday and WeekendDay stand for groups of days.</summary>
    public enum DayOfWeek
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Day,
        Weekday,
        WeekendDay
    }

    public enum DayOfWeekIndex
    {
        First,
        Second,
        Third,
        Fourth,
        Last
    }

    public enum Month
    {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
    #endregion

    #region Recurrence
    /// <summary>The recurrence of an appointment.</summary>
    public class Recurrence
    {
        public RecurrencePattern Pattern { get; set; }
        public RecurrenceRange Range { get; set; }

        /// <summary>The server's text of a pattern and range ("Key=value" pairs, ';'-separated).</summary>
        internal static string ToText(RecurrencePattern p_objPattern, RecurrenceRange p_objRange)
        {
            return string.Join(";", p_objRange == null ? p_objPattern.m_strPairs : p_objPattern.m_strPairs.Concat(p_objRange.m_strPairs));
        }
    }

    /// <summary>The recurrence of a task.</summary>
    public class TaskRecurrence
    {
        internal RecurrencePattern m_objPattern;
        internal RecurrenceRange m_objRange;

        public RecurrencePattern Pattern { set { m_objPattern = value; } }
        public RecurrenceRange Range { set { m_objRange = value; } }
    }
    #endregion

    #region Patterns
    /// <summary>How often an item recurs, as "Key=value" pairs.</summary>
    public abstract class RecurrencePattern
    {
        internal readonly List<string> m_strPairs = new List<string>();

        internal RecurrencePattern(string p_strName, int p_nInterval, params string[] p_strPairs)
        {
            m_strPairs.Add("Pattern=" + p_strName);
            if (p_nInterval > 0)
                m_strPairs.Add("Interval=" + p_nInterval.ToString(CultureInfo.InvariantCulture));
            m_strPairs.AddRange(p_strPairs);
        }

        internal static string Days(IList<DayOfWeek> p_objDays)
        {
            return "DaysOfWeek=" + string.Join(",", p_objDays.Select(d => d.ToString()));
        }
    }

    public class DailyRecurrencePattern : RecurrencePattern
    {
        public DailyRecurrencePattern(int p_nInterval) : base("Daily", p_nInterval) { }
    }

    public class WeeklyRecurrencePattern : RecurrencePattern
    {
        public WeeklyRecurrencePattern(int p_nInterval, IList<DayOfWeek> p_objDays) : base("Weekly", p_nInterval, Days(p_objDays)) { }
    }

    public class AbsoluteMonthlyRecurrencePattern : RecurrencePattern
    {
        public AbsoluteMonthlyRecurrencePattern(int p_nInterval, int p_nDayOfMonth)
            : base("AbsoluteMonthly", p_nInterval, "DayOfMonth=" + p_nDayOfMonth.ToString(CultureInfo.InvariantCulture)) { }
    }

    public class RelativeMonthlyRecurrencePattern : RecurrencePattern
    {
        public RelativeMonthlyRecurrencePattern(int p_nInterval, IList<DayOfWeek> p_objDays, DayOfWeekIndex p_Index)
            : base("RelativeMonthly", p_nInterval, Days(p_objDays), "DayOfWeekIndex=" + p_Index) { }
    }

    public class AbsoluteYearlyRecurrencePattern : RecurrencePattern
    {
        public AbsoluteYearlyRecurrencePattern(Month p_Month, int p_nDayOfMonth)
            : base("AbsoluteYearly", 0, "DayOfMonth=" + p_nDayOfMonth.ToString(CultureInfo.InvariantCulture), "Month=" + p_Month) { }
    }

    public class RelativeYearlyRecurrencePattern : RecurrencePattern
    {
        public RelativeYearlyRecurrencePattern(Month p_Month, IList<DayOfWeek> p_objDays, DayOfWeekIndex p_Index)
            : base("RelativeYearly", 0, Days(p_objDays), "DayOfWeekIndex=" + p_Index, "Month=" + p_Month) { }
    }
    #endregion

    #region Ranges
    /// <summary>How long an item recurs, as "Key=value" pairs.</summary>
    public abstract class RecurrenceRange
    {
        internal readonly List<string> m_strPairs = new List<string>();

        internal RecurrenceRange(string p_strName, DateTime p_dtStart, params string[] p_strPairs)
        {
            m_strPairs.Add("Range=" + p_strName);
            m_strPairs.Add("StartDate=" + Date(p_dtStart));
            m_strPairs.AddRange(p_strPairs);
        }

        internal static string Date(DateTime p_dtValue)
        {
            return p_dtValue.ToString(ExchangeOnlineStandIn.PropertyNames.DateFormat, CultureInfo.InvariantCulture);
        }
    }

    public class NoEndRecurrenceRange : RecurrenceRange
    {
        public NoEndRecurrenceRange(DateTime p_dtStart) : base("NoEnd", p_dtStart) { }
    }

    public class NumberedRecurrenceRange : RecurrenceRange
    {
        public NumberedRecurrenceRange(DateTime p_dtStart, int p_nOccurrences)
            : base("Numbered", p_dtStart, "NumberOfOccurrences=" + p_nOccurrences.ToString(CultureInfo.InvariantCulture)) { }
    }

    public class EndDateRecurrenceRange : RecurrenceRange
    {
        public EndDateRecurrenceRange(DateTime p_dtStart, DateTime p_dtEnd) : base("EndDate", p_dtStart, "EndDate=" + Date(p_dtEnd)) { }
    }
    #endregion
}
