/*
 * Converts a messaging-layer AppointmentItem into an Independentsoft Exchange EWS Appointment,
 * copying body, subject, location, reminder, start and end times, time zones, busy status,
 * importance, categories, sensitivity, flag, attendees and recurrence.
 * convertCalenderItemToEwsCalender drives the conversion. For recurring items with a non-empty
 * recurrence string it calls setRecurrenceForAppointment, which picks a pattern and a range from
 * the item's RecurrenceObject using getDayOfWeek, getWeekDays and setMonthForAppointment. Most
 * text fields go through the class's shared regEx and replacement pair before they are stored.
 * Both builders catch every exception, log its message and stack trace to m_objLogFile, and return
 * whatever they had filled in so far. The recurrence builder also writes the shared fields m_days
 * and m_repeatAppintment, and setMonthForTask performs the same month mapping for a TaskItem.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;
using Logger;
using SysWriterCommon;
using System.Diagnostics;
using IndependentSoftExchange =  Independentsoft.Exchange; 


namespace TORTEZA.ExchangeEwsWriter
{
    partial class EwsEngine
    {

        #region Converions

        /// <summary>
        /// Convert AppointmentItem to Ews Appo
        /// </summary>
        /// <param name="p_sysAppointmentItem"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
           System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IndependentSoftExchange.Appointment convertCalenderItemToEwsCalender(AppointmentItem p_sysAppointmentItem)
        {
            // The result is created before the try block so that it is still returned when a later
            // step throws; the caller then receives a partly filled appointment rather than null.
            IndependentSoftExchange.Appointment objEwsCalederItem = new Independentsoft.Exchange.Appointment();
            // Starts as an empty Recurrence and is replaced by the result of
            // setRecurrenceForAppointment only for recurring items that have a recurrence string.
            IndependentSoftExchange.Recurrence objRecurrence = new Independentsoft.Exchange.Recurrence();
            // This Flag is attached at the end of the try block whether or not the source item is
            // flagged; its Status is set only for flag values above olNoFlag.
            IndependentSoftExchange.Flag objFlag = new Independentsoft.Exchange.Flag();
            // A single variable is reused for every attendee created in the optional and required
            // attendee loops.
            IndependentSoftExchange.Attendee objAttendee = null;

            try
            {
                // Set first because the start and end handling below reads IsAllDayEvent on the
                // target, not the source field, to decide whether to drop the time of day.
                objEwsCalederItem.IsAllDayEvent = p_sysAppointmentItem.AllDayEvent;

                // Body source priority is HTML, then RTF, then plain text, and only the first
                // non-empty one is used; for example, an item with both HTMLBody and Body set gets
                // only the HTML body.
                if (p_sysAppointmentItem.HTMLBody != null && p_sysAppointmentItem.HTMLBody != "" && objEwsCalederItem.Body == null)
                    objEwsCalederItem.Body = new Independentsoft.Exchange.Body(p_sysAppointmentItem.HTMLBody, Independentsoft.Exchange.BodyType.HTML);
                else if (p_sysAppointmentItem.RTFBody != null && p_sysAppointmentItem.RTFBody != "" && objEwsCalederItem.Body == null)
                {
                    // The RTF is round-tripped through a WinForms RichTextBox: assigning Rtf
                    // parses it and reading it back returns the control's own RTF, which is stored
                    // as UTF-8 bytes in BodyRtf, not in Body. RTF that the control rejects throws
                    // ArgumentException, which the outer catch logs, and every later field is then
                    // left unset.
                    RichTextBox rtf = new RichTextBox();
                    rtf.Rtf = p_sysAppointmentItem.RTFBody;
                    if (!string.IsNullOrEmpty(rtf.Rtf))
                        objEwsCalederItem.BodyRtf = System.Text.Encoding.UTF8.GetBytes(rtf.Rtf);
                    rtf.Dispose();
                }
                else
                {
                    // The plain-text body is used only when neither HTML nor RTF is present; the
                    // single-argument Body constructor leaves the body type to the library.
                    if (p_sysAppointmentItem.Body != null && p_sysAppointmentItem.Body != "")
                        objEwsCalederItem.Body = new Independentsoft.Exchange.Body(p_sysAppointmentItem.Body);
                   
                }

                // The regex cleanup applies to Body text from either the HTML or the plain path;
                // bytes placed in BodyRtf never pass through it.
                if (objEwsCalederItem.Body != null && !string.IsNullOrEmpty(objEwsCalederItem.Body.Text))
                {
                    objEwsCalederItem.Body.Text = regEx.Replace(objEwsCalederItem.Body.Text, replacement);
                }

               
                // A null or empty subject leaves Subject unset on the target.
                if (p_sysAppointmentItem.Subject != null && p_sysAppointmentItem.Subject != "")
                {
                    // TrimEnd removes only trailing NUL characters, so "Meet\0\0" becomes "Meet",
                    // while "A\0B" keeps its inner NUL.
                    if (p_sysAppointmentItem.Subject.Contains("\0"))
                       objEwsCalederItem.Subject = (p_sysAppointmentItem.Subject.TrimEnd(new char[] { '\0' }));
                    else
                        objEwsCalederItem.Subject = p_sysAppointmentItem.Subject;

                    // The regex runs after the NUL trim, so it sees the already trimmed subject.
                    objEwsCalederItem.Subject = regEx.Replace(objEwsCalederItem.Subject, replacement);
                }

                if (p_sysAppointmentItem.Location != null && p_sysAppointmentItem.Location != "")
                {
                    // The location is copied and then cleaned with the same regex. A null or empty
                    // location leaves Location unset.
                    objEwsCalederItem.Location = p_sysAppointmentItem.Location;
                    objEwsCalederItem.Location = regEx.Replace(objEwsCalederItem.Location, replacement);
                }

                // ReminderIsSet is copied even when it is false, but the other reminder fields are
                // copied only when a reminder is set.
                objEwsCalederItem.ReminderIsSet = p_sysAppointmentItem.ReminderSet;


                if (p_sysAppointmentItem.ReminderSet)
                {
                   
                        objEwsCalederItem.ReminderMinutesBeforeStart = p_sysAppointmentItem.ReminderMinutesBeforeStart;
                        objEwsCalederItem.ReminderOverrideDefault = p_sysAppointmentItem.ReminderOverrideDefault;
                        objEwsCalederItem.ReminderPlaySound = p_sysAppointmentItem.ReminderPlaySound;
                        objEwsCalederItem.ReminderSoundFile = p_sysAppointmentItem.ReminderSoundFile;
                   

                    // DateTime.MinValue and DateTime.MaxValue act as "no reminder time" markers,
                    // and either one leaves ReminderDueBy unset.
                    if (System.DateTime.MinValue != p_sysAppointmentItem.ReminderTime
                    && System.DateTime.MaxValue != p_sysAppointmentItem.ReminderTime)
                        objEwsCalederItem.ReminderDueBy = p_sysAppointmentItem.ReminderTime;
                 
                }



                // The start is copied only when it lies strictly between MinValue and MaxValue;
                // either extreme leaves StartTime unset.
                if (p_sysAppointmentItem.Start > System.DateTime.MinValue
                    && p_sysAppointmentItem.Start < System.DateTime.MaxValue)
                {
                    if (objEwsCalederItem.IsAllDayEvent)
                    {
                        // All-day starts are moved back to midnight by subtracting hours, minutes
                        // and seconds, so 14:30:15 becomes 00:00:00 on the same day. Milliseconds
                        // are not part of this TimeSpan and stay in the result. The caller's
                        // AppointmentItem.Start is overwritten with the shifted value.
                        TimeSpan timeFraction = new TimeSpan(p_sysAppointmentItem.Start.Hour, p_sysAppointmentItem.Start.Minute, p_sysAppointmentItem.Start.Second);
                        p_sysAppointmentItem.Start = p_sysAppointmentItem.Start.Subtract(timeFraction);
                        objEwsCalederItem.StartTime = p_sysAppointmentItem.Start;
                    }
                    else
                        objEwsCalederItem.StartTime = p_sysAppointmentItem.Start;

                }

                if (p_sysAppointmentItem.End > System.DateTime.MinValue
                    && p_sysAppointmentItem.End < System.DateTime.MaxValue)
                {
                    if (objEwsCalederItem.IsAllDayEvent)
                    {
                        // For all-day events the end is cut to its Date, which drops every time
                        // component including milliseconds, and the source item is not modified
                        // here.
                        objEwsCalederItem.EndTime = p_sysAppointmentItem.End.Date;
                    }
                    else
                        objEwsCalederItem.EndTime = p_sysAppointmentItem.End;
                }


                // Each time zone is resolved separately through GetTimeZone against m_services. A
                // null source zone leaves that side unset.
                if (p_sysAppointmentItem.StartTimeZone != null)
                {
                    Independentsoft.Exchange.TimeZoneDefinition timeZoneStart = GetTimeZone(m_services, p_sysAppointmentItem.StartTimeZone);
                    objEwsCalederItem.StartTimeZone = timeZoneStart;
                }

                if (p_sysAppointmentItem.EndTimeZone != null)
                {
                    Independentsoft.Exchange.TimeZoneDefinition timeZoneEnd = GetTimeZone(m_services, p_sysAppointmentItem.EndTimeZone);
                    objEwsCalederItem.EndTimeZone = timeZoneEnd;
                }

                // Values below olFree leave BusyStatus unset. Among the remaining values, the
                // literal 4 maps to WorkingElsewhere, and any value not matched by a case, such as
                // 5, falls to Tentative.
                if (p_sysAppointmentItem.BusyStatus >= (int)TORTEZA.SysMessagingItems.olBusyStatus.olFree)
                {

                    switch (p_sysAppointmentItem.BusyStatus)
                    {
                        case (int)TORTEZA.SysMessagingItems.olBusyStatus.olBusy:
                            objEwsCalederItem.BusyStatus = Independentsoft.Exchange.BusyStatus.Busy;
                            break;
                        case (int)TORTEZA.SysMessagingItems.olBusyStatus.olFree:
                            objEwsCalederItem.BusyStatus = Independentsoft.Exchange.BusyStatus.Free;
                            break;
                        case (int)TORTEZA.SysMessagingItems.olBusyStatus.olOutOfOffice:
                            objEwsCalederItem.BusyStatus = Independentsoft.Exchange.BusyStatus.OutOfOffice;
                            break;
                        case 4:
                            objEwsCalederItem.BusyStatus = Independentsoft.Exchange.BusyStatus.WorkingElsewhere;
                            break;
                        default:
                            objEwsCalederItem.BusyStatus = Independentsoft.Exchange.BusyStatus.Tentative;
                            break;
                    }
                }

                // Only values from olImportanceLow up to 2 are mapped, with 2 to High, 1 to Normal
                // and 0 to Low; 3 or more leaves Importance unset.
                if (p_sysAppointmentItem.Importance >= (int)olImportance.olImportanceLow && p_sysAppointmentItem.Importance < 3)
                {
                    switch (p_sysAppointmentItem.Importance)
                    {
                        case 2: objEwsCalederItem.Importance = Independentsoft.Exchange.Importance.High;
                            break;
                        case 1: objEwsCalederItem.Importance = Independentsoft.Exchange.Importance.Normal;
                            break;
                        case 0: objEwsCalederItem.Importance = Independentsoft.Exchange.Importance.Low;
                            break;
                        default: objEwsCalederItem.Importance = Independentsoft.Exchange.Importance.Undefined;  
                            break;
                    }
                }
                if (p_sysAppointmentItem.Categories != null)
                {
                    // Categories may be separated by semicolons or commas. Each piece is trimmed
                    // and empty pieces are dropped, so "Work; ,Home" adds "Work" and "Home" after
                    // the regex cleanup.
                    char[] delimiters = new char[] { ';', ',' };
                    string[] category = p_sysAppointmentItem.Categories.Split(delimiters);
                    foreach (string cat in category)
                    {
                        String strCat = cat.Trim();
                        if (!string.IsNullOrEmpty(strCat))
                        {
                            strCat = regEx.Replace(strCat, replacement);
                            objEwsCalederItem.Categories.Add(strCat);
                        }
                    }
                }


                // Values 0 to 3 map to Normal, Personal, Private and Confidential; any other value
                // leaves Sensitivity unset.
                switch (p_sysAppointmentItem.Sensitivity)
                {
                    case 0:
                        objEwsCalederItem.Sensitivity = Independentsoft.Exchange.Sensitivity.Normal;
                        break;
                    case 1:
                        objEwsCalederItem.Sensitivity = Independentsoft.Exchange.Sensitivity.Personal;
                        break;
                    case 2:
                        objEwsCalederItem.Sensitivity = Independentsoft.Exchange.Sensitivity.Private;
                        break;
                    case 3:
                        objEwsCalederItem.Sensitivity = Independentsoft.Exchange.Sensitivity.Confidential;
                        break;
                }

                // Only true is copied, and false leaves IsResponseRequested at whatever the new
                // Appointment carries.
                if (p_sysAppointmentItem.ResponseRequested)
                    objEwsCalederItem.IsResponseRequested = true;

                // Recurrence needs both IsRecurring and a non-empty RecurrenceString. The string
                // is stored cleaned and with every NUL removed, not just trailing ones, while the
                // structured Recurrence is built from RecurrenceObject and not from the string.
                if (p_sysAppointmentItem.IsRecurring)
                {
                    if (!string.IsNullOrEmpty(p_sysAppointmentItem.RecurrenceString))
                    {
                        objEwsCalederItem.RecurrencePattern = regEx.Replace(p_sysAppointmentItem.RecurrenceString, replacement);
                        objEwsCalederItem.RecurrencePattern = objEwsCalederItem.RecurrencePattern.Replace("\0", "");
                        objRecurrence = setRecurrenceForAppointment(p_sysAppointmentItem);

                        // The Recurrence is attached only when both parts exist.
                        // setRecurrenceForAppointment can return a null Pattern or Range for an
                        // unmatched type, an unmet range condition, or an exception it logged.
                        if (objRecurrence.Pattern != null && objRecurrence.Range != null)
                            objEwsCalederItem.Recurrence = objRecurrence;
                    }
                }

                // Only values above olNoFlag set a status: 1 gives Complete, 2 gives Marked, and
                // any other value gives NotFlagged.
                if (p_sysAppointmentItem.FlagStatus > (int)olFlagStatus.olNoFlag)
                {
                    switch (p_sysAppointmentItem.FlagStatus)
                    {
                        case 1:
                            objFlag.Status = Independentsoft.Exchange.FlagStatus.Complete;
                            break;
                        case 2:
                            objFlag.Status = Independentsoft.Exchange.FlagStatus.Marked;
                            break;
                        default:
                            objFlag.Status = Independentsoft.Exchange.FlagStatus.NotFlagged;
                            break;
                    }
                }
                // Assigned once this point is reached, so the target carries a Flag even for
                // unflagged input.
                objEwsCalederItem.Flag = objFlag;


                // Attendees are split on semicolons only, not commas. Empty entries are skipped
                // but entries are not trimmed, so "a; b" yields "a" and " b" after the regex
                // cleanup.
                if (p_sysAppointmentItem.OptionalAttendees != null)
                {
                    string[] optionalAttendee = p_sysAppointmentItem.OptionalAttendees.Split(new char[] { ';' });
                    foreach (string attendees in optionalAttendee)
                    {
                        if (!string.IsNullOrEmpty(attendees))
                        {
                            objAttendee = new IndependentSoftExchange.Attendee(regEx.Replace(attendees, replacement));
                            objEwsCalederItem.OptionalAttendees.Add(objAttendee);
                        }
                    }
                }

                if (p_sysAppointmentItem.RequiredAttendees != null)
                {
                    string[] requiredAttendee = p_sysAppointmentItem.RequiredAttendees.Split(new char[] { ';' });
                    foreach (string attendees in requiredAttendee)
                    {
                        if (!string.IsNullOrEmpty(attendees))
                        {
                            objAttendee = new IndependentSoftExchange.Attendee(regEx.Replace(attendees, replacement));
                            objEwsCalederItem.RequiredAttendees.Add(objAttendee);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the conversion at the failing step. Fields after that step
                // stay unset, and the partly filled object is still returned below.
                m_objLogFile.LogError("EwsEngine", "convertCalenderItemToEwsCalender", ex.Message);
                m_objLogFile.LogError("EwsEngine", "convertCalenderItemToEwsCalender", ex.StackTrace);
            }
            finally
            {
                // Clears only these local references; objects already attached to
                // objEwsCalederItem stay referenced by it.
                if (objAttendee != null) objAttendee = null;
                if (objRecurrence != null) objRecurrence = null;
                if (objFlag != null) objFlag = null;
            }


            return objEwsCalederItem;
        }

        #endregion

        #region Calander Recurrence

        /// <summary>
        /// Set Recurrence of Appointment
        /// </summary>
        /// <param name="p_sysAppointmentItem"></param>
        [System.Runtime.CompilerServices.MethodImpl(
           System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IndependentSoftExchange.Recurrence setRecurrenceForAppointment(AppointmentItem p_sysAppointmentItem)
        {
            // Builds a Recurrence by switching on the recurrence type. The pattern comes from
            // type-specific settings and the range from the NoEndDate, EndAfter and end-date
            // settings. A type matching none of the four cases leaves both Pattern and Range null,
            // which makes the caller skip recurrence.
            Independentsoft.Exchange.Recurrence objRecurrences = new Independentsoft.Exchange.Recurrence();
            // These start from their types' default values and are overwritten only in the
            // branches that need a month or a week ordinal.
            Independentsoft.Exchange.Month exhMonth = new Independentsoft.Exchange.Month();
            Independentsoft.Exchange.DayOfWeekIndex exhDayOfWeekIndex = new Independentsoft.Exchange.DayOfWeekIndex();
            // Collects the days of week passed to the relative monthly pattern.
            IList<Independentsoft.Exchange.DayOfWeek> weeksForOc = new List<Independentsoft.Exchange.DayOfWeek>();

            try
            {
                switch (p_sysAppointmentItem.RecurrenceObject.m_RecurrencePattern)
                {
                    case RecType.olRecursDaily:

                        // An interval of zero or less is replaced with 1, so every daily pattern
                        // repeats at least once per day.
                        if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Interval > 0)
                            objRecurrences.Pattern = new Independentsoft.Exchange.DailyRecurrencePattern(p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Interval);
                        else
                            objRecurrences.Pattern = new Independentsoft.Exchange.DailyRecurrencePattern(1);

                        // This branch is also taken when the start date is after the end date. In
                        // that case NoEndDate wins, otherwise a numbered range is built only for
                        // Occurrence above 0, so start after end, NoEndDate false and Occurrence 5
                        // gives a range of 5 occurrences.
                        if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.NoEndDate
                        || (p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate > p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate))
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.NoEndDate)
                            {
                                objRecurrences.Range = new Independentsoft.Exchange.NoEndRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate);
                            }
                            else
                            {
                                if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Occurrence > 0)
                                {
                                    objRecurrences.Range = new Independentsoft.Exchange.NumberedRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Occurrence);
                                }
                            }
                        }
                        else if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.EndAfter)
                        {
                            // Occurrence is passed here as it is, without the above-zero check
                            // used in the branch above.
                            objRecurrences.Range = new Independentsoft.Exchange.NumberedRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Occurrence);
                        }
                        else
                        {
                            // An end-date range needs an end above MinValue and a start not after
                            // the end; otherwise Range stays null and the caller attaches no
                            // recurrence.
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate > DateTime.MinValue
                                && p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate <= p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate)
                                objRecurrences.Range = new Independentsoft.Exchange.EndDateRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate);

                        }

                        break;

                    case RecType.olRecursWeekly:

                        // getWeekDays turns the stored weekday value into an EWS day list. The
                        // weekly interval is passed unchanged, without the fallback to 1 used for
                        // daily patterns.
                        IList<Independentsoft.Exchange.DayOfWeek> weeks = getWeekDays(p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.WeekDays, p_sysAppointmentItem.RecurrenceObject);
                        objRecurrences.Pattern = new Independentsoft.Exchange.WeeklyRecurrencePattern(p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Interval, weeks);

                        // Weekly range priority is NoEndDate, then EndAfter with Occurrence above
                        // 0, then an end date that passes the same checks as the daily case.
                        if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.NoEndDate)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.NoEndDate)
                                objRecurrences.Range = new Independentsoft.Exchange.NoEndRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate);

                        }
                        else if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.EndAfter)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Occurrence > 0)
                            {
                                objRecurrences.Range = new Independentsoft.Exchange.NumberedRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Occurrence);

                            }

                        }
                        else
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate > DateTime.MinValue
                                && p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate <= p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate)
                                objRecurrences.Range = new Independentsoft.Exchange.EndDateRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate);

                        }

                        break;

                    case RecType.olRecursMonthly:

                        // The absolute monthly day is parsed from a string with int.Parse. A
                        // non-numeric or null value throws, the catch logs it, and Pattern stays
                        // null.
                        if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.olRecursMonth)
                        {
                            objRecurrences.Pattern = new Independentsoft.Exchange.AbsoluteMonthlyRecurrencePattern(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Interval, (int.Parse(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.DayOfMonth)));

                        }
                        else
                        {
                            // A '.' marks a compound Week_Day: each entry is a week ordinal and a
                            // day joined by '.', and entries are joined by ';'.
                            if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Contains("."))
                            {
                                string[] objArrWeekDayWeek = null;
                                // With ';' present the string is split into entries; a lone pair
                                // such as "2.3" has no ';' and is split on '.' into ["2", "3"].
                                if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Contains(".") && p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Contains(";"))
                                    objArrWeekDayWeek = p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Split(new char[] { ';' });
                                else if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Contains(";"))
                                    objArrWeekDayWeek = p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Split(new char[] { ';' });
                                else
                                {
                                    if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Contains("."))
                                        objArrWeekDayWeek = p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day.Split(new char[] { '.' });
                                }
                                string strWeekDay = "";
                                int cnt = 0;
                                // Gathers the day parts into a ';'-joined list. Parts of "x.y"
                                // entries contribute y. Plain entries are skipped at index 0, so
                                // for ["2", "3"] the leading ordinal "2" is dropped and "3" is
                                // kept.
                                foreach (string day in objArrWeekDayWeek)
                                {
                                    string[] wk = null;
                                    if (day.Contains("."))
                                    {
                                        wk = day.Split(new char[] { '.' });
                                        strWeekDay = strWeekDay + ";" + wk[1];
                                    }
                                    else
                                    {
                                        if (cnt != 0)
                                            strWeekDay = strWeekDay + ";" + day;
                                    }
                                    cnt++;
                                }
                                // Strips the leading ';' left by the concatenation, so ";3;5" from
                                // "2.3;5" becomes "3;5".
                                strWeekDay = strWeekDay.Trim(new char[] { ';' });

                                // The ordinal comes from the part before '.' in the first entry,
                                // so for "2.3;5" the value (Weeks)2 is passed to getDayOfWeek.
                                exhDayOfWeekIndex = getDayOfWeek((Weeks)int.Parse(objArrWeekDayWeek[0].Split(new char[] { '.' })[0]));
                                // The parsed days are stored in the shared m_days field, and the
                                // loop below reads them from there.
                                m_days = getWeekDays(strWeekDay, p_sysAppointmentItem.RecurrenceObject);

                            }
                            else
                            {
                                // Non-compound strings hold the days directly, and the ordinal
                                // comes from the separate Week field.
                                m_days = getWeekDays(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day, p_sysAppointmentItem.RecurrenceObject);
                                weeks = getWeekDays(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.WeekDaysInNumber.ToString(), p_sysAppointmentItem.RecurrenceObject);
                                exhDayOfWeekIndex = getDayOfWeek((Weeks)p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week);
                            }

                            // m_repeatAppintment is set to true when at least one day was found
                            // and is left unchanged otherwise.
                            if (m_days.Count > 0)
                            {
                                foreach (Independentsoft.Exchange.DayOfWeek day in m_days)
                                {
                                    weeksForOc.Add(day);
                                    m_repeatAppintment = true;

                                }
                            }
                            // Combines the interval, the collected days and the ordinal into a
                            // relative pattern such as "every N months on the given ordinal of
                            // those days".
                            objRecurrences.Pattern = new Independentsoft.Exchange.RelativeMonthlyRecurrencePattern(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Interval,
                                 weeksForOc, exhDayOfWeekIndex);


                        }
                        // Monthly range priority is NoEndDate, then EndAfter with Occurrence above
                        // 0, then an end date above MinValue; unlike the daily and weekly cases
                        // there is no check that the start is not after the end.
                        if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.NoEndDate)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.NoEndDate)
                                objRecurrences.Range = new Independentsoft.Exchange.NoEndRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate);
                        }
                        else if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.EndAfter)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Occurrence > 0)
                            {
                                objRecurrences.Range = new Independentsoft.Exchange.NumberedRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Occurrence);
                            }
                        }
                        else
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate > DateTime.MinValue)
                                objRecurrences.Range = new Independentsoft.Exchange.EndDateRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate);
                        }


                        break;

                    case RecType.olRecursYearly:

                        // The month is mapped by setMonthForAppointment and the day of month is
                        // parsed with int.Parse; a failed parse is logged by the catch and leaves
                        // Pattern null.
                        if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.olRecursMonth)
                        {
                            exhMonth = setMonthForAppointment(p_sysAppointmentItem, exhMonth);
                            objRecurrences.Pattern = new Independentsoft.Exchange.AbsoluteYearlyRecurrencePattern(exhMonth, int.Parse(p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.DayOfMonth));
                        }
                        else
                        {
                            // The name of WeekDaysEnum is passed as a string to getWeekDays, and
                            // WeekEnum supplies the ordinal for the relative yearly pattern.
                            exhMonth = setMonthForAppointment(p_sysAppointmentItem, exhMonth);
                            weeks = getWeekDays(p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.WeekDaysEnum.ToString(), p_sysAppointmentItem.RecurrenceObject);
                            exhDayOfWeekIndex = getDayOfWeek(p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.WeekEnum);
                            objRecurrences.Pattern = new Independentsoft.Exchange.RelativeYearlyRecurrencePattern(exhMonth, weeks, exhDayOfWeekIndex);

                        }
                        // Yearly range priority is NoEndDate, then EndAfter, then EndBy. If none
                        // of them is set, a no-end range starts at RecurrenceStartDate, or at
                        // DateTime.Now when the start is MinValue.
                        if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.NoEndDate)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.NoEndDate)
                                objRecurrences.Range = new Independentsoft.Exchange.NoEndRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate);
                        }
                        else if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.EndAfter)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.Occurrence > 0)
                            {
                                objRecurrences.Range = new Independentsoft.Exchange.NumberedRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.Occurrence);
                            }
                        }
                        else if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.EndBy)
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate > DateTime.MinValue)
                                objRecurrences.Range = new Independentsoft.Exchange.EndDateRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate);
                        }
                        else
                        {
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate != DateTime.MinValue)
                                objRecurrences.Range = new Independentsoft.Exchange.NoEndRecurrenceRange(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate);
                            else
                                objRecurrences.Range = new Independentsoft.Exchange.NoEndRecurrenceRange(System.DateTime.Now);

                        }

                        break;

                }

            }
            catch (Exception ex)
            {
                // After logging, the partly built Recurrence is returned, and the caller checks
                // that both Pattern and Range are non-null before using it.
                m_objLogFile.LogError("EwsEngine", "setRecurrenceForAppointment", ex.Message);
                m_objLogFile.LogError("EwsEngine", "setRecurrenceForAppointment", ex.StackTrace);
            }

            return objRecurrences;
        }

        /// <summary>
        /// Maps a Weeks ordinal to an EWS DayOfWeekIndex, with olFifth mapped to Last. A value
        /// matching no case returns the value produced by new DayOfWeekIndex().
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
           System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private  Independentsoft.Exchange.DayOfWeekIndex getDayOfWeek(Weeks weeks)
        {
            Independentsoft.Exchange.DayOfWeekIndex weekDays = new Independentsoft.Exchange.DayOfWeekIndex();
            switch (weeks)
            {
                case Weeks.olFirst: weekDays = Independentsoft.Exchange.DayOfWeekIndex.First;
                    break;
                    
                case Weeks.olSecond: weekDays = Independentsoft.Exchange.DayOfWeekIndex.Second;
                    break;
                    
                case Weeks.olThird:  weekDays = Independentsoft.Exchange.DayOfWeekIndex.Third;
                    break;
                    
                case Weeks.olFourth:  weekDays = Independentsoft.Exchange.DayOfWeekIndex.Fourth;
                    break;
                    
                // The fifth occurrence is sent as Last.
                case Weeks.olFifth: weekDays = Independentsoft.Exchange.DayOfWeekIndex.Last;
                    break;

            }

            return weekDays;
        }

        /// <summary>
        /// Find month for appointment as per sys outlook.
        /// </summary>
        /// <param name="p_sysAppointmentItem"></param>
        /// <param name="p_month"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Independentsoft.Exchange.Month setMonthForAppointment(AppointmentItem p_sysAppointmentItem, Independentsoft.Exchange.Month p_month)
        {
            // Maps the yearly recurrence's month to an EWS Month. When no case matches, the
            // passed-in p_month is returned unchanged, so the caller's prior value acts as the
            // fallback; the method uses no instance state.
            switch (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.MonthOfYearEnum)
            {
                case Months.olApril: p_month = Independentsoft.Exchange.Month.April;
                    break;
                case Months.olAugust: p_month = Independentsoft.Exchange.Month.August;
                    break;
                case Months.olDecember: p_month = Independentsoft.Exchange.Month.December;
                    break;
                case Months.olFebruary: p_month = Independentsoft.Exchange.Month.February;
                    break;
                case Months.olJanuary: p_month = Independentsoft.Exchange.Month.January;
                    break;
                case Months.olJuly: p_month = Independentsoft.Exchange.Month.July;
                    break;
                case Months.olJune: p_month = Independentsoft.Exchange.Month.June;
                    break;
                case Months.olMarch: p_month = Independentsoft.Exchange.Month.March;
                    break;
                case Months.olMay: p_month = Independentsoft.Exchange.Month.May;
                    break;
                case Months.olNovember: p_month = Independentsoft.Exchange.Month.November;
                    break;
                case Months.olOctober: p_month = Independentsoft.Exchange.Month.October;
                    break;
                case Months.olSeptember: p_month = Independentsoft.Exchange.Month.September;
                    break;

            }

            return p_month;

        }

        /// <summary>
        /// Find Month for Task
        /// </summary>
        /// <param name="p_sysAppointmentItem"></param>
        /// <param name="p_month"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
           System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Independentsoft.Exchange.Month setMonthForTask(TaskItem p_sysAppointmentItem, Independentsoft.Exchange.Month p_month)
        {
            // Same month mapping as setMonthForAppointment, read from a TaskItem's
            // ObjectRecurrence, with the same unchanged-argument fallback.
            switch (p_sysAppointmentItem.ObjectRecurrence.YearlyRecurrence.MonthOfYearEnum)
            {
                case Months.olApril: p_month = Independentsoft.Exchange.Month.April;
                    break;
                case Months.olAugust: p_month = Independentsoft.Exchange.Month.August;
                    break;
                case Months.olDecember: p_month = Independentsoft.Exchange.Month.December;
                    break;
                case Months.olFebruary: p_month = Independentsoft.Exchange.Month.February;
                    break;
                case Months.olJanuary: p_month = Independentsoft.Exchange.Month.January;
                    break;
                case Months.olJuly: p_month = Independentsoft.Exchange.Month.July;
                    break;
                case Months.olJune: p_month = Independentsoft.Exchange.Month.June;
                    break;
                case Months.olMarch: p_month = Independentsoft.Exchange.Month.March;
                    break;
                case Months.olMay: p_month = Independentsoft.Exchange.Month.May;
                    break;
                case Months.olNovember: p_month = Independentsoft.Exchange.Month.November;
                    break;
                case Months.olOctober: p_month = Independentsoft.Exchange.Month.October;
                    break;
                case Months.olSeptember: p_month = Independentsoft.Exchange.Month.September;
                    break;

            }

            return p_month;
        }
        #endregion

    }


}
