/*
 * Converts items from the SysMessagingItems model (distribution lists, notes, journal entries and
 * tasks) into Independentsoft EWS objects, with two helpers that map recurrence week-day strings
 * and look up a server time zone by name. Each convert method creates a fresh EWS object and
 * copies each source field that is set. Text passes through the class fields regEx and replacement
 * (or an empty string) before it is assigned. An exception does not escape: it is logged to
 * m_objLogFile with its stack trace, and the partly filled object is still returned. GetTimeZone
 * instead retries a failing server call and can block for minutes.
 */
#region  TORTEZA usings
using System;
using System.DirectoryServices;
using System.Collections.Generic;
using Logger;
using TORTEZA.SysMessagingItems;
using Folder = Independentsoft.Exchange.Folder;
using System.Collections;
using System.Windows.Forms;
#endregion


namespace TORTEZA.ExchangeEwsWriter
{
    partial class EwsEngine
    {
        #region Method to convert legacy reocurrence week days type to ews exchangeworFlags

        /// <summary>
        /// Method to convert legacy reocurrence week days type to ews exchangeworFlags
        /// </summary>
        /// <param name="p_WeekDays"></param>
        /// <param name="p_recurrence"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IList<Independentsoft.Exchange.DayOfWeek> getWeekDays(string p_WeekDays, Recurrence p_recurrence)
        {
            // The list starts empty, so an exception or an unrecognised input still returns an
            // empty list rather than null.
            IList<Independentsoft.Exchange.DayOfWeek> DayOfWeeks = new List<Independentsoft.Exchange.DayOfWeek>();
            try
            {
                // Empty tokens are dropped, so "1;;2;" gives the tokens "1" and "2". A null
                // p_WeekDays throws here; the catch below logs it and the empty list is returned.
                string[] arrDayOfWeek = p_WeekDays.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if (arrDayOfWeek != null)
                {
                    int iLen = arrDayOfWeek.Length;
                    // Only the numeric form collapses to a single value. "0;1;2;3;4;5;6" in any
                    // order becomes Day, while the same seven days written as "MON;TUE;..." fall
                    // through to the per-token loop. A duplicate such as "1;1;2;3;4;5;6" also
                    // misses this branch because "0" is absent.
                    if (arrDayOfWeek.Length == 7 && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(1))
                        && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(2))
                        && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(3))
                        && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(4))
                        && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(5))
                        && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(6))
                        && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(0)))
                    {
                        // The early return has the same effect as falling through to the final
                        // return, because this branch is the only thing added to the list.
                        DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Day);
                        return DayOfWeeks;
                    }
                    else if (arrDayOfWeek.Length == 5 && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(1))
                       && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(2))
                       && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(3))
                       && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(4))
                       && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(5)))
                    {
                        // Exactly the five tokens "1" to "5" in any order become the single
                        // Weekday value instead of five separate days.
                        DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Weekday);
                    }
                    else if (arrDayOfWeek.Length == 2 && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(0))
                   && -1 != Array.IndexOf<string>(arrDayOfWeek, Convert.ToString(6)))
                    {
                        // Exactly "0" and "6", in either order, become WeekendDay. In this
                        // numbering Sunday is 0 and Saturday is 6.
                        DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.WeekendDay);
                    }
                    else
                    {
                        // Each token is mapped on its own, so "MON;3;Friday" gives Monday,
                        // Wednesday and Friday in input order. Duplicates are kept, and any token
                        // matching no case is skipped silently.
                        for (int i = 0; i < iLen; i++)
                        {
                            // The matching is case-sensitive. "Mon" or "monday" match nothing,
                            // while "MON" and "Monday" both match.
                            switch (arrDayOfWeek[i].ToString())
                            {
                                case "1":
                                case "Monday":
                                case "MON":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Monday);
                                    break;

                                case "2":
                                case "Tuesday":
                                case "TUE":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Tuesday);
                                    break;

                                case "3":
                                case "Wednesday":
                                case "WED":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Wednesday);
                                    break;

                                case "4":
                                case "Thursday":
                                case "THU":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Thursday);
                                    break;

                                case "5":
                                case "Friday":
                                case "FRI":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Friday);
                                    break;

                                case "6":
                                case "Saturday":
                                case "SAT":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Saturday);
                                    break;

                                case "0":
                                case "Sunday":
                                case "SUN":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Sunday);
                                    break;

                                // "8" and its named aliases map to Day even when they are mixed
                                // with other days, for example "8;1" gives Day followed by Monday.
                                case "8":
                                case "AllDay":
                                case "DAY":
                                case "Everyday":
                                    DayOfWeeks.Add(Independentsoft.Exchange.DayOfWeek.Day);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("EwsEngine", "getWeekDays", "ConvertToICS  -> getBodyData() : " + Ex.Message);
                m_objLogFile.LogError("EwsEngine", "getWeekDays", " Stack Strace : " + Ex.StackTrace);
            }
            return DayOfWeeks;
        }

        #endregion

        #region Method to get TimeZone
        /// <summary>
        /// Get the Time Zone from Exchange using Name
        /// </summary>
        /// <param name="service"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Independentsoft.Exchange.TimeZoneDefinition GetTimeZone(Independentsoft.Exchange.Service service, String name)
        {
            //Remove the illegal characters from Timezone name
            name = regEx.Replace(name, replacement);
            // Trimming comes after the replacement, so characters the expression turns into spaces
            // at either end are removed too.
            name = name.Trim();
            try
            {
                // count tracks failed attempts only. A successful call that finds no match does
                // not consume a retry.
                int count = 0;
                // There are at most three attempts. Each failure of the server call, or of the
                // scan below, waits 60000 ms (one minute) first, so a server that is down blocks
                // the caller for about three minutes before null is returned.
                while (count < 3)
                {
                    try
                    {
                        // The full list of server time zones is fetched again on every call and
                        // every retry. Nothing is cached between lookups.
                        Independentsoft.Exchange.GetServerTimeZonesResponse response = service.GetServerTimeZones();
                        foreach (Independentsoft.Exchange.TimeZoneDefinition TimeZne in response.TimeZoneDefinitions)
                        {
                            // This is a substring test, and the first definition in server order
                            // wins. If the cleaned name is empty, Contains is true for the first
                            // definition. A definition whose Name is null throws here and is
                            // treated like a failed call, so it triggers a retry.
                            if (TimeZne.Name.Contains(name))
                            {
                                return TimeZne;
                            }
                        }
                        // The zone list was read but nothing matched, so retrying would give the
                        // same result. Leaving the loop returns null straight away.
                        break;
                    }
                    catch (Exception)
                    {
                        count++;
                        System.Threading.Thread.Sleep(60000);
                    }
                }
            }
            catch (Exception)
            {
            }
            // null means either no definition matched or all three attempts failed. Callers cannot
            // tell these two cases apart.
            return null;
        }
        #endregion

        #region -- Conversion of System Message Item DistListItem object to converted EWS DistributionList object --

        /// <summary>
        /// convertDistListItemToEwsContactGroup
        /// Logging Handled
        /// </summary>
        /// <param name="p_sysDistListItem"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Independentsoft.Exchange.DistributionList convertDistListItemToEwsContactGroup(DistListItem p_sysDistListItem)
        {
            // The object is created before the try, so the caller always gets a DistributionList,
            // even when conversion stops part way.
            Independentsoft.Exchange.DistributionList ewsDL = new Independentsoft.Exchange.DistributionList();
            try
            {
                #region Set ContactGroup Body
                // The display name uses the shared replacement string, while subject, members and
                // categories below replace matches with an empty string.
                if (p_sysDistListItem.DLName != null && p_sysDistListItem.DLName != "")
                    ewsDL.DisplayName = regEx.Replace(p_sysDistListItem.DLName, replacement);

                // The body is chosen by priority: HTML, then RTF, then plain text. Only the first
                // non-empty one is used. The HTML body is stored without passing through regEx.
                if (p_sysDistListItem.HTMLBody != null && p_sysDistListItem.HTMLBody != "")
                    ewsDL.Body = new Independentsoft.Exchange.Body(p_sysDistListItem.HTMLBody, Independentsoft.Exchange.BodyType.HTML);
                else if (p_sysDistListItem.RTFBody != null && p_sysDistListItem.RTFBody != "")
                {
                    // The RTF is loaded into a RichTextBox and read back, so BodyRtf receives the
                    // control's own re-serialised RTF rather than the source string. It is then
                    // encoded as UTF-8 bytes.
                    RichTextBox rtb = new RichTextBox();
                    rtb.Rtf = p_sysDistListItem.RTFBody;
                    if (!String.IsNullOrEmpty(rtb.Rtf))
                    {
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(rtb.Rtf);
                        ewsDL.BodyRtf = bytes;
                    }
                    // Dispose is skipped if assigning Rtf throws, because the exception jumps
                    // straight to the outer catch.
                    rtb.Dispose();
                }
                else
                {
                    // The plain body has regEx matches removed entirely, not replaced.
                    if (p_sysDistListItem.Body != null && p_sysDistListItem.Body != "")
                        ewsDL.Body = new Independentsoft.Exchange.Body(regEx.Replace(p_sysDistListItem.Body, ""));
                }
                #endregion
                #region Set ContactGroup Other Properties

                if (p_sysDistListItem.Subject != null && p_sysDistListItem.Subject != "")
                {
                    ewsDL.Subject = regEx.Replace(p_sysDistListItem.Subject, "");
                }

                if (p_sysDistListItem.Members != null)
                {
                    // Each entry produces exactly one member, so the member count matches the
                    // source. An entry missing either its name or its e-mail gets a fixed
                    // placeholder mailbox instead of being dropped.
                    foreach (DistListEntry dl in p_sysDistListItem.Members)
                    {
                        Independentsoft.Exchange.DistributionListMember dlMember = null;
                        if (!String.IsNullOrEmpty(dl.Name) && !String.IsNullOrEmpty(dl.EmailID))
                            dlMember = new Independentsoft.Exchange.DistributionListMember(new Independentsoft.Exchange.Mailbox(regEx.Replace(dl.EmailID, ""), regEx.Replace(dl.Name, "")));
                        else
                            dlMember = new Independentsoft.Exchange.DistributionListMember(new Independentsoft.Exchange.Mailbox("default@default.com"));
                        ewsDL.Members.Add(dlMember);
                    }
                }

                if (p_sysDistListItem.Categories != null)
                {
                    // Categories are split on ';' only. A comma-separated list such as "A,B" stays
                    // as one category, unlike journals and tasks, which also split on ','.
                    string[] categories = p_sysDistListItem.Categories.Split(new Char[] { ';' });
                    foreach (string s in categories)
                    {
                        // Empty pieces from ";;" or a trailing ';' are skipped. A piece made only
                        // of spaces passes this test and is trimmed to an empty string before it
                        // is added.
                        if (!String.IsNullOrEmpty(s))
                        {
                            string strCategoryName = s.Trim();
                            ewsDL.Categories.Add(regEx.Replace(strCategoryName, ""));
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "convertDistListItemToEwsContactGroup", ex.Message);
                m_objLogFile.LogError("EwsEngine", "convertDistListItemToEwsContactGroup", ex.StackTrace);
            }
            return ewsDL;
        }

        #endregion

        #region -- Conversion of System Message Item NoteItem object to converted EWS Note object --

        /// <summary>
        /// convertNoteItemToEwsNotes
        /// Logging Handled
        /// </summary>
        /// <param name="p_sysNoteItem"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Independentsoft.Exchange.Note convertNoteItemToEwsNotes(NoteItem p_sysNoteItem)
        {
            Independentsoft.Exchange.Note ewsNote = new Independentsoft.Exchange.Note();
            // The flag object is attached to the note at the end of the try even when none of its
            // fields were set.
            Independentsoft.Exchange.Flag ewsTaskFlag = new Independentsoft.Exchange.Flag();

            try
            {
                #region Set Note Body

                // These are three independent ifs, not an else chain, so the last non-empty one
                // wins: RTF over HTML over plain. For example, a note with all three bodies ends
                // up with the plain text extracted from the RTF.
                if (p_sysNoteItem.Body != null && p_sysNoteItem.Body != "")
                    ewsNote.Body = new Independentsoft.Exchange.Body(regEx.Replace(p_sysNoteItem.Body, ""));
                if (p_sysNoteItem.HTMLBody != null && p_sysNoteItem.HTMLBody != "")
                    ewsNote.Body = new Independentsoft.Exchange.Body(regEx.Replace(p_sysNoteItem.HTMLBody, ""), Independentsoft.Exchange.BodyType.HTML);
                if (p_sysNoteItem.RTFBody != null && p_sysNoteItem.RTFBody != "")
                {
                    // Unlike the other converters, the note keeps the RTF only as the control's
                    // extracted plain text. Formatting is lost.
                    RichTextBox rtb = new RichTextBox();
                    rtb.Rtf = p_sysNoteItem.RTFBody;
                    ewsNote.Body = new Independentsoft.Exchange.Body(rtb.Text);
                    rtb.Dispose();
                }
                #endregion

                #region Set Note Other Properties

                if (p_sysNoteItem.Subject != null && p_sysNoteItem.Subject != "")
                {
                    // Null characters are removed anywhere in the subject, not just at the end as
                    // in the task converter.
                    if (p_sysNoteItem.Subject.Contains("\0"))
                        ewsNote.Subject = p_sysNoteItem.Subject.Replace("\0", "");

                    // The ?? takes the stripped subject from the line above when it was set,
                    // otherwise the original subject, before regEx matches are removed.
                    ewsNote.Subject = regEx.Replace(ewsNote.Subject ?? p_sysNoteItem.Subject, "");
                }
                // Values 0, 1 and 2 map to Low, Normal and High. Any other value, including those
                // allowed by this guard, leaves Importance at the EWS object's default.
                if (p_sysNoteItem.Importance > -2)
                {
                    switch (p_sysNoteItem.Importance)
                    {
                        case 1:
                            ewsNote.Importance = Independentsoft.Exchange.Importance.Normal; break;
                        case 0:
                            ewsNote.Importance = Independentsoft.Exchange.Importance.Low; break;
                        case 2:
                            ewsNote.Importance = Independentsoft.Exchange.Importance.High; break;
                    }
                }
                if (p_sysNoteItem.Categories != null)
                {
                    // The note splits categories on ';' only, and it trims before checking for
                    // empty, so blank or space-only pieces are dropped.
                    string[] Sarr = p_sysNoteItem.Categories.Split(new char[] { ';' });
                    foreach (string s in Sarr)
                    {
                        string strCategoryName = s.Trim();
                        if (strCategoryName != "")
                            ewsNote.Categories.Add(regEx.Replace(strCategoryName, ""));
                    }
                }
                // Six source colour codes map to five EWS colours: both 3 and 5 become Pink. Any
                // code outside 0 to 5 leaves the default colour.
                switch (p_sysNoteItem.Color)
                {
                    case 0:
                        ewsNote.Color = Independentsoft.Exchange.NoteColor.Blue; break;
                    case 1:
                        ewsNote.Color = Independentsoft.Exchange.NoteColor.Green; break;
                    case 2:
                        ewsNote.Color = Independentsoft.Exchange.NoteColor.Yellow; break;
                    case 3:
                        ewsNote.Color = Independentsoft.Exchange.NoteColor.Pink; break;
                    case 4:
                        ewsNote.Color = Independentsoft.Exchange.NoteColor.White; break;
                    case 5:
                        ewsNote.Color = Independentsoft.Exchange.NoteColor.Pink; break;
                }
                // 1 becomes Complete and 2 becomes Flagged. Any other positive value becomes
                // Cleared, and 0 or a negative value leaves the flag status unset.
                if (p_sysNoteItem.FlagStatus > 0)
                {
                    switch (p_sysNoteItem.FlagStatus)
                    {
                        case 1:
                            ewsTaskFlag.Status = Independentsoft.Exchange.FlagStatus.Complete; break;
                        case 2:
                            ewsTaskFlag.Status = Independentsoft.Exchange.FlagStatus.Flagged; break;
                        default:
                            ewsTaskFlag.Status = Independentsoft.Exchange.FlagStatus.Cleared; break;
                    }
                }

                // DateTime.MinValue marks a missing due date, so only a real date is copied.
                if (p_sysNoteItem.FlagDueBy > DateTime.MinValue)
                    ewsTaskFlag.DueDate = p_sysNoteItem.FlagDueBy;
                ewsNote.Flag = ewsTaskFlag;
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "convertNoteItemToEwsNotes", ex.Message);
                m_objLogFile.LogError("EwsEngine", "convertNoteItemToEwsNotes", ex.StackTrace);
            }
            return ewsNote;
        }

        #endregion

        #region -- Conversion of System Message Item JournalItem object to converted EWS Journal object --

        /// <summary>
        /// convertJournalItemToEwsJournal 
        /// Logging Handled
        /// </summary>
        /// <param name="p_sysJournalItem"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Independentsoft.Exchange.Journal convertJournalItemToEwsJournal(JournalItem p_sysJournalItem)
        {
            // The Journal is created before the try and returned whatever happens, so a failure
            // part way through yields a partly filled journal.
            Independentsoft.Exchange.Journal ewsJournal = new Independentsoft.Exchange.Journal();
            Independentsoft.Exchange.Reminder ewsReminder = new Independentsoft.Exchange.Reminder();
            Independentsoft.Exchange.Flag ewsFlag = new Independentsoft.Exchange.Flag();
            try
            {
                #region Set Journal Body
                // The body uses the same HTML, then RTF, then plain priority and RTF round trip as
                // the distribution list converter.
                if (p_sysJournalItem.HTMLBody != null && p_sysJournalItem.HTMLBody != "")
                    ewsJournal.Body = new Independentsoft.Exchange.Body(p_sysJournalItem.HTMLBody, Independentsoft.Exchange.BodyType.HTML);
                else if (p_sysJournalItem.RTFBody != null && p_sysJournalItem.RTFBody != "")
                {
                    RichTextBox rtb = new RichTextBox();
                    rtb.Rtf = p_sysJournalItem.RTFBody;
                    if (!String.IsNullOrEmpty(rtb.Rtf))
                    {
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(rtb.Rtf);
                        ewsJournal.BodyRtf = bytes;
                    }
                    rtb.Dispose();
                }
                else
                {
                    if (p_sysJournalItem.Body != null && p_sysJournalItem.Body != "")
                        ewsJournal.Body = new Independentsoft.Exchange.Body(regEx.Replace(p_sysJournalItem.Body, ""));
                }
                // Type is written here and again twice below with the same value. The last write
                // also overwrites TypeDescription.
                if (p_sysJournalItem.Type != null && p_sysJournalItem.Type != "")
                    ewsJournal.Type = regEx.Replace(p_sysJournalItem.Type, replacement);
                #endregion

                #region Write Journal Other Properties
                if (p_sysJournalItem.Companies != null && p_sysJournalItem.Companies != "")
                {
                    // Companies are separated by ':' here, with empty pieces removed. The task
                    // converter instead stores its Companies string as a single entry.
                    string[] compaines = p_sysJournalItem.Companies.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in compaines)
                        ewsJournal.Companies.Add(regEx.Replace(s, replacement));
                }
                if (p_sysJournalItem.Subject != null && p_sysJournalItem.Subject != "")
                {
                    ewsJournal.Subject = p_sysJournalItem.Subject;
                    ewsJournal.Subject = regEx.Replace(ewsJournal.Subject, replacement);
                }
                // Zero passes this check, so a zero duration is copied. Only a negative value is
                // treated as missing.
                if (p_sysJournalItem.Duration >= 0)
                    ewsJournal.Duration = p_sysJournalItem.Duration;
                if (p_sysJournalItem.Start > DateTime.MinValue)
                    ewsJournal.StartTime = p_sysJournalItem.Start;
                if (p_sysJournalItem.End > DateTime.MinValue)
                    ewsJournal.EndTime = p_sysJournalItem.End;
                // Private always overwrites IsPrivate with an explicit true or false, rather than
                // leaving the default.
                if (p_sysJournalItem.Private)
                    ewsJournal.IsPrivate = true;
                else
                    ewsJournal.IsPrivate = false;
                // A minutes value is copied only when the reminder is set and the value is
                // positive, so a reminder at 0 minutes keeps the EWS default.
                if (p_sysJournalItem.ReminderSet)
                {
                    ewsJournal.ReminderIsSet = true;
                    if (p_sysJournalItem.ReminderMinutesBeforeStart > 0)
                        ewsJournal.ReminderMinutesBeforeStart = p_sysJournalItem.ReminderMinutesBeforeStart;
                }
                // This uses the same flag mapping as notes: 1 Complete, 2 Flagged, other positive
                // values Cleared, and 0 or below unset.
                if (p_sysJournalItem.FlagStatus > 0)
                {
                    switch (p_sysJournalItem.FlagStatus)
                    {
                        case 1:
                            ewsFlag.Status = Independentsoft.Exchange.FlagStatus.Complete; break;
                        case 2:
                            ewsFlag.Status = Independentsoft.Exchange.FlagStatus.Flagged; break;
                        default:
                            ewsFlag.Status = Independentsoft.Exchange.FlagStatus.Cleared; break;
                    }
                }
                if (p_sysJournalItem.FlagDueBy > DateTime.MinValue)
                    ewsFlag.DueDate = p_sysJournalItem.FlagDueBy;
                ewsJournal.Flag = ewsFlag;
                if (p_sysJournalItem.Type != null && p_sysJournalItem.Type != "")
                    ewsJournal.Type = regEx.Replace(p_sysJournalItem.Type, replacement);
                // This description is kept only when Type is empty, because the block below
                // replaces it with Type whenever Type is set. For example, Type "Phone call" with
                // description "Call" ends with the description "Phone call".
                if (p_sysJournalItem.TypeDescription != null && p_sysJournalItem.TypeDescription != "")
                    ewsJournal.TypeDescription = p_sysJournalItem.TypeDescription;
                // A string without ';' is added whole and untrimmed. An empty Contacts string
                // therefore adds one empty contact, while "A; B;" adds "A" and "B".
                if (p_sysJournalItem.Contacts != null && !p_sysJournalItem.Contacts.Contains(";"))
                    ewsJournal.Contacts.Add(p_sysJournalItem.Contacts);
                else if (p_sysJournalItem.Contacts != null)
                {
                    foreach (string strContact in p_sysJournalItem.Contacts.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (strContact.Trim() != "")
                            ewsJournal.Contacts.Add(strContact.Trim());
                    }
                }
                if (p_sysJournalItem.Type != null && p_sysJournalItem.Type != "")
                {
                    ewsJournal.Type = regEx.Replace(p_sysJournalItem.Type, replacement);
                    ewsJournal.TypeDescription = ewsJournal.Type;
                }
                if (p_sysJournalItem.Categories != null)
                {
                    // Journal categories split on both ',' and ';', so "A,B;C" gives three
                    // categories. Blank pieces are dropped after trimming.
                    char[] spleater = { ',', ';' };
                    string[] categories = p_sysJournalItem.Categories.Split(spleater);
                    foreach (string s in categories)
                    {
                        string strCategoryName = s.Trim();
                        if (strCategoryName != "")
                        {
                            strCategoryName = regEx.Replace(strCategoryName, replacement);
                            ewsJournal.Categories.Add(strCategoryName);
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "convertJournalItemToEwsJournal", ex.Message);
                m_objLogFile.LogError("EwsEngine", "convertJournalItemToEwsJournal", ex.StackTrace);
            }
            return ewsJournal;
        }

        #endregion

        #region -- Conversion of System Message Item TaskItem object to converted EWS Task object --

        /// <summary>
        /// convertTaskItemToEwsTask
        /// Logging Handled
        /// </summary>
        /// <param name="p_sysTaskItem"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Independentsoft.Exchange.Task convertTaskItemToEwsTask(TaskItem p_sysTaskItem)
        {
            // The Task is created before the try, so the caller always receives a task object,
            // even when conversion fails part way.
            Independentsoft.Exchange.Task ewsTask = new Independentsoft.Exchange.Task();
            Independentsoft.Exchange.TaskRecurrence ewsTaskRecurrence = new Independentsoft.Exchange.TaskRecurrence();
            Independentsoft.Exchange.Reminder ewsReminder = new Independentsoft.Exchange.Reminder();
            Independentsoft.Exchange.PropertyName propReminder = new Independentsoft.Exchange.PropertyName("ReminderTime", Independentsoft.Exchange.StandardPropertySet.Common, Independentsoft.Exchange.MapiPropertyType.SystemTime);
            try
            {
                #region Write Task Other Properties

                // These dates use != MinValue, while DueDate and StartDate below use > MinValue.
                // Both forms exclude only the MinValue marker.
                if (p_sysTaskItem.CommonEnd != DateTime.MinValue)
                    ewsTask.CommonEndDate = p_sysTaskItem.CommonEnd;
                if (p_sysTaskItem.CommonStart != DateTime.MinValue)
                    ewsTask.CommonStartDate = p_sysTaskItem.CommonStart;
                if (p_sysTaskItem.Companies != null && p_sysTaskItem.Companies != "")
                {
                    // Companies is stored as a single entry without splitting, so "A;B" becomes
                    // one company "A;B" after regEx replacement.
                    ewsTask.Companies.Add(regEx.Replace(p_sysTaskItem.Companies, replacement));
                }
                #endregion

                #region Set Task Body
                // The body follows the same HTML, then RTF, then plain priority and RTF round trip
                // used for distribution lists and journals.
                if (p_sysTaskItem.HTMLBody != null && p_sysTaskItem.HTMLBody != "")
                    ewsTask.Body = new Independentsoft.Exchange.Body(p_sysTaskItem.HTMLBody, Independentsoft.Exchange.BodyType.HTML);
                else if (p_sysTaskItem.RTFBody != null && p_sysTaskItem.RTFBody != "")
                {
                    RichTextBox rtb = new RichTextBox();
                    rtb.Rtf = p_sysTaskItem.RTFBody;
                    if (!String.IsNullOrEmpty(rtb.Rtf))
                    {
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(rtb.Rtf);
                        ewsTask.BodyRtf = bytes;
                    }
                    rtb.Dispose();
                }
                else
                {
                    if (p_sysTaskItem.Body != null && p_sysTaskItem.Body != "")
                        ewsTask.Body = new Independentsoft.Exchange.Body(regEx.Replace(p_sysTaskItem.Body, ""));
                }
                #endregion

                #region -- Writting Other Required properties --

                if (p_sysTaskItem.TeamTask)
                    ewsTask.IsTeamTask = true;
                else
                    ewsTask.IsTeamTask = false;
                // Priority codes -1, 0 and 1 map to Low, Normal and High. Other codes leave the
                // default priority.
                switch (p_sysTaskItem.Priority)
                {
                    case -1:
                        ewsTask.Priority = Independentsoft.Exchange.Priority.Low; break;
                    case 1:
                        ewsTask.Priority = Independentsoft.Exchange.Priority.High; break;
                    case 0:
                        ewsTask.Priority = Independentsoft.Exchange.Priority.Normal; break;
                }
                // Importance 0, 1 and 2 map to Low, Normal and High, and any other value above -2
                // (for example -1 or 3) becomes None. A value of -2 or lower leaves Importance
                // untouched.
                if (p_sysTaskItem.Importance > -2)
                {
                    switch (p_sysTaskItem.Importance)
                    {
                        case 0:
                            ewsTask.Importance = Independentsoft.Exchange.Importance.Low; break;
                        case 1:
                            ewsTask.Importance = Independentsoft.Exchange.Importance.Normal; break;
                        case 2:
                            ewsTask.Importance = Independentsoft.Exchange.Importance.High; break;
                        default:
                            ewsTask.Importance = Independentsoft.Exchange.Importance.None; break;
                    }
                }
                // Only these five source states are mapped. Any other Status value leaves the task
                // status at its default.
                switch (p_sysTaskItem.Status)
                {
                    case SysMessagingItems.Status.tsk_wantsync:
                        ewsTask.Status = Independentsoft.Exchange.TaskStatus.WaitingOnOthers;
                        break;
                    case SysMessagingItems.Status.tsk_defer:
                        ewsTask.Status = Independentsoft.Exchange.TaskStatus.Deferred;
                        break;
                    case SysMessagingItems.Status.tsk_inprogress:
                        ewsTask.Status = Independentsoft.Exchange.TaskStatus.InProgress;
                        break;
                    case SysMessagingItems.Status.tsk_completed:
                        ewsTask.Status = Independentsoft.Exchange.TaskStatus.Completed;
                        break;
                    case SysMessagingItems.Status.tsk_notstarted:
                        ewsTask.Status = Independentsoft.Exchange.TaskStatus.NotStarted;
                        break;
                }
                if (p_sysTaskItem.ReminderPlaySound)
                    ewsTask.ReminderPlaySound = true;
                else
                    ewsTask.ReminderPlaySound = false;
                if (p_sysTaskItem.ReminderSoundFile != null && p_sysTaskItem.ReminderSoundFile != "")
                    ewsTask.ReminderSoundFile = p_sysTaskItem.ReminderSoundFile;
                if (p_sysTaskItem.ReminderSet)
                    ewsTask.ReminderIsSet = true;
                else
                    ewsTask.ReminderIsSet = false;
                // The minutes value is copied whenever it is positive, even when ReminderSet is
                // false, unlike the journal converter.
                if (p_sysTaskItem.ReminderMinutesBeforeStart > 0)
                    ewsTask.ReminderMinutesBeforeStart = p_sysTaskItem.ReminderMinutesBeforeStart;
                if (p_sysTaskItem.ReminderTime != DateTime.MinValue)
                {
                    // The reminder time is written twice: as a MAPI extended property converted to
                    // UTC, and through ReminderTime with the value as given.
                    ewsTask.ExtendedProperties.Add(new Independentsoft.Exchange.ExtendedProperty(Independentsoft.Exchange.MapiPropertyTag.PR_CAL_REMINDER_NEXT_TIME, p_sysTaskItem.ReminderTime.ToUniversalTime()));
                    ewsTask.ReminderTime = p_sysTaskItem.ReminderTime;
                }
                if (p_sysTaskItem.Subject != null && p_sysTaskItem.Subject != "")
                {
                    string strSubject = p_sysTaskItem.Subject;
                    // The replacement runs first. The null check then looks at the original
                    // subject but trims only trailing null characters from the replaced text, so
                    // nulls inside the subject stay unless regEx removed them.
                    strSubject = regEx.Replace(strSubject, replacement);
                    if (p_sysTaskItem.Subject.Contains("\0"))
                        ewsTask.Subject = strSubject.TrimEnd(new char[] { '\0' });
                    else
                        ewsTask.Subject = strSubject;
                }
                if (p_sysTaskItem.DueDate > DateTime.MinValue)
                    ewsTask.DueDate = p_sysTaskItem.DueDate;
                if (p_sysTaskItem.StartDate > DateTime.MinValue)
                    ewsTask.StartDate = p_sysTaskItem.StartDate;
                // A recurrence is attached only when the item is recurring, ObjectRecurrence
                // exists and RecurrenceType is not 0. setRecurrenceForTask builds it from the
                // whole task item, replacing the empty TaskRecurrence created above.
                if (p_sysTaskItem.IsRecurring)
                {
                    if (p_sysTaskItem.ObjectRecurrence != null && p_sysTaskItem.RecurrenceType != 0)
                    {
                        ewsTaskRecurrence = setRecurrenceForTask(p_sysTaskItem);
                        ewsTask.Recurrence = ewsTaskRecurrence;
                    }
                }
                if (p_sysTaskItem.Categories != null)
                {
                    char[] spleater = { ',', ';' };
                    // Task categories split on ',' and ';' like journals. For example " A ; ,B"
                    // gives "A" and "B".
                    string[] categories = p_sysTaskItem.Categories.Split(spleater);
                    foreach (string s in categories)
                    {
                        string strCategoryName = s.Trim();
                        if (strCategoryName != "")
                        {
                            strCategoryName = regEx.Replace(strCategoryName, replacement);
                            ewsTask.Categories.Add(strCategoryName);
                        }
                    }
                }
                // A value of 0 is not copied, so a task that is 0% complete keeps the default
                // value. Positive values are cast to double before assignment.
                if (p_sysTaskItem.PercentComplete > 0)
                    ewsTask.PercentComplete = (double)p_sysTaskItem.PercentComplete;

                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "convertTaskItemToEwsTask", ex.Message);
                m_objLogFile.LogError("EwsEngine", "convertTaskItemToEwsTask", ex.StackTrace);
            }
            // Failures are reported only through the log above. The caller receives whatever
            // fields were set before the exception.
            return ewsTask;
        }
        #endregion
    }
}
