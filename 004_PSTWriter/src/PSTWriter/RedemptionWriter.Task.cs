/*
 * Copies one task message from the project's own message model into a new Redemption task item
 * inside a PST folder and saves it. SaveTaskItemToPST finds or creates the target folder, creates
 * an empty task item, copies the scalar properties and the message body, writes attachments
 * through temporary files, and then builds the recurrence pattern. setWeekDayValue and
 * setInstanceValue turn the model's week-day and week-instance enums into the numbers that the
 * yearly recurrence branch needs. Saving retries while DiskFullContinue stays true and a disk-full
 * error keeps occurring. The folder and item COM objects are released in a finally block whatever
 * the outcome.
 */
using System;

using System.Runtime.InteropServices;
using PSTWriter;
using System.IO;

using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using TORTEZA.SysMessagingItems;
using SysMessagingItems = TORTEZA.SysMessagingItems;
using System.Diagnostics;

using Redemption;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        #region Private Data Member

        #endregion

        #region Task-Item
        /// <summary>
        /// Saves one task into the PST folder named by FolderPath and returns true only when the
        /// final Save call succeeds. f_messageItem must really be a TaskItem, because the cast
        /// below throws otherwise. That exception, like any error in finding the folder or creating
        /// the item, is caught by the outermost catch, logged, and returns false. NoInlining keeps
        /// the method out of its callers, so it shows up as its own frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveTaskItemToPST(SysMessagingItems.GenericMessageItem f_messageItem, string FolderPath)
        {
            // This label is used in every log entry the method writes. It is the string shown
            // here, not the method's name.
            const string FUNCTION = "createTaskItem";
            RDOFolder rdoFolder = null;
            SysMessagingItems.TaskItem objTaskMessage = null;
            RDOTaskItem objRDOTaskMessage = null;
            RDORecurrencePattern objPattern = null;
            // Set only when a plain-text body was copied. The HTML and RTF branches check it, so a
            // plain body always takes priority over them.
            bool blnAnyBodyAvailable = false;
            // Starts out false. It becomes true only inside the save retry loop, so any path that
            // never reaches a successful Save returns false.
            bool blnSaveSucceeded = false;
            try
            {
                try
                {
                    // Returns the existing folder or a newly created one. The reference is
                    // released in the finally block, so it must not be stored beyond this call.
                    rdoFolder = CreateFolderIfNotPresent(FolderPath);
                    objTaskMessage = (TaskItem)f_messageItem;
                    // Adds a new, empty task item to the folder. Every property below is set on
                    // this object before the single Save call.
                    objRDOTaskMessage = (RDOTaskItem)rdoFolder.Items.Add(rdoItemType.olTaskItem);

                    // Errors from copying properties, attachments or recurrence are caught by the
                    // matching catch, logged, and then execution still falls through to the save
                    // loop. A partly filled item can therefore still be saved.
                    try
                    {
                        // Apply base properties
                        objRDOTaskMessage.ActualWork = objTaskMessage.ActualWork;
                        objRDOTaskMessage.AlternateRecipientAllowed = objTaskMessage.AlternateRecipientAllowed;
                        objRDOTaskMessage.AutoForwarded = objTaskMessage.AutoForwarded;
                        objRDOTaskMessage.BCC = objTaskMessage.BCC;
                        objRDOTaskMessage.BillingInformation = objTaskMessage.BillingInformation;
                        // A plain-text body wins. When it is present, the HTML and RTF branches
                        // further down are skipped because blnAnyBodyAvailable is true.
                        if (!string.IsNullOrEmpty(objTaskMessage.Body))
                        {
                            objRDOTaskMessage.Body = objTaskMessage.Body;
                            objRDOTaskMessage.BodyFormat = 1;
                            blnAnyBodyAvailable = true;
                        }
                        objRDOTaskMessage.CardData = objTaskMessage.CardData;
                        // Categories are copied inside their own try block. A failure here is only
                        // logged as information, and the copying of the remaining properties goes
                        // on.
                        try
                        {
                            objRDOTaskMessage.Categories = objTaskMessage.Categories;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogInformation(ex.Message);
                            m_objLogFile.LogInformation(ex.StackTrace);
                        }
                        objRDOTaskMessage.CC = objTaskMessage.CC;
                        objRDOTaskMessage.Companies = objTaskMessage.Companies;
                        objRDOTaskMessage.Complete = objTaskMessage.Complete;
                        objRDOTaskMessage.ConversationTopic = objTaskMessage.ConversationTopic;
                        // Each date property is copied only when it is neither DateTime.MinValue
                        // nor DateTime.MaxValue. Those two values mean "unset" in the source, and
                        // skipping them leaves the new item's own default in place. The same guard
                        // is used for every date below.
                        if (objTaskMessage.DateCompleted != DateTime.MinValue && objTaskMessage.DateCompleted != DateTime.MaxValue) objRDOTaskMessage.DateCompleted = objTaskMessage.DateCompleted;
                        if (objTaskMessage.DeferredDeliveryTime != DateTime.MinValue && objTaskMessage.DeferredDeliveryTime != DateTime.MaxValue) objRDOTaskMessage.DeferredDeliveryTime = objTaskMessage.DeferredDeliveryTime;
                        // Converts the source delegation value straight to rdoTaskDelegationState
                        // by casting, so both sides must use the same numbering.
                        objRDOTaskMessage.DelegationState = (rdoTaskDelegationState)objTaskMessage.DelegationState;
                        objRDOTaskMessage.DeleteAfterSubmit = objTaskMessage.DeleteAfterSubmit;
                        objRDOTaskMessage.DownloadPictures = objTaskMessage.DownloadPictures;
                        if (objTaskMessage.ExpiryTime != DateTime.MinValue && objTaskMessage.ExpiryTime != DateTime.MaxValue) objRDOTaskMessage.ExpiryTime = objTaskMessage.ExpiryTime;
                        if (objTaskMessage.FlagDueBy != DateTime.MinValue && objTaskMessage.FlagDueBy != DateTime.MaxValue) objRDOTaskMessage.FlagDueBy = objTaskMessage.FlagDueBy;
                        objRDOTaskMessage.FlagIcon = objTaskMessage.FlagIcon;
                        objRDOTaskMessage.FlagRequest = objTaskMessage.FlagRequest;
                        objRDOTaskMessage.FlagStatus = objTaskMessage.FlagStatus;
                        objRDOTaskMessage.HidePaperClip = objTaskMessage.HidePaperClip;
                        // HTML is used only when there is no plain body. The RTF branch below does
                        // not check whether HTML was already applied. If both are present, both
                        // are written and BodyFormat ends at the RTF value because that assignment
                        // comes last.
                        if (!string.IsNullOrEmpty(objTaskMessage.HTMLBody) && !blnAnyBodyAvailable)
                        {
                            objRDOTaskMessage.HTMLBody = objTaskMessage.HTMLBody;
                            objRDOTaskMessage.BodyFormat = 2;
                        }
                        objRDOTaskMessage.Importance = objTaskMessage.Importance;
                        objRDOTaskMessage.InternetCodepage = objTaskMessage.InternetCodepage;
                        // The message class is always forced to the task class, whatever the
                        // source item carried.
                        objRDOTaskMessage.MessageClass = "IPM.Task";
                        // Mileage is copied only when it is not null, so a null in the source
                        // leaves the item's default unchanged.
                        if (!(objTaskMessage.Mileage == null)) objRDOTaskMessage.Mileage = objTaskMessage.Mileage;
                        objRDOTaskMessage.NoAging = objTaskMessage.NoAging;
                        objRDOTaskMessage.Ordinal = objTaskMessage.Ordinal;
                        objRDOTaskMessage.OriginatorDeliveryReportRequested = objTaskMessage.OriginatorDeliveryReportRequested;
                        objRDOTaskMessage.Owner = objTaskMessage.Owner;
                        objRDOTaskMessage.PercentComplete = objTaskMessage.PercentComplete;
                        objRDOTaskMessage.ReadReceiptRequested = objTaskMessage.ReadReceiptRequested;
                        objRDOTaskMessage.ReceivedByEntryID = objTaskMessage.ReceivedByEntryID;
                        objRDOTaskMessage.ReceivedByName = objTaskMessage.ReceivedByName;
                        objRDOTaskMessage.ReceivedOnBehalfOfEntryID = objTaskMessage.ReceivedOnBehalfOfEntryID;
                        objRDOTaskMessage.ReceivedOnBehalfOfName = objTaskMessage.ReceivedOnBehalfOfName;
                        if (objTaskMessage.ReceivedTime != DateTime.MinValue && objTaskMessage.ReceivedTime != DateTime.MaxValue) objRDOTaskMessage.ReceivedTime = objTaskMessage.ReceivedTime;
                        objRDOTaskMessage.RecipientReassignmentProhibited = objTaskMessage.RecipientReassignmentProhibited;
                        objRDOTaskMessage.ReminderOverrideDefault = objTaskMessage.ReminderOverrideDefault;
                        // The reminder sound, the reminder flag and the reminder time are copied
                        // only when the source has a reminder set. Otherwise the new item keeps
                        // its default reminder state.
                        if (objTaskMessage.ReminderSet)
                        {
                            objRDOTaskMessage.ReminderPlaySound = objTaskMessage.ReminderPlaySound;
                            objRDOTaskMessage.ReminderSet = objTaskMessage.ReminderSet;
                            objRDOTaskMessage.ReminderSoundFile = objTaskMessage.ReminderSoundFile;
                            if (objTaskMessage.ReminderTime != DateTime.MinValue && objTaskMessage.ReminderTime != DateTime.MaxValue) objRDOTaskMessage.ReminderTime = objTaskMessage.ReminderTime;
                        }
                        objRDOTaskMessage.Role = objTaskMessage.Role;
                        // This is the last body fallback. It is reached with a non-empty RTF body
                        // only when no plain body was applied.
                        if (!string.IsNullOrEmpty(objTaskMessage.RTFBody) && !blnAnyBodyAvailable)
                        {
                            objRDOTaskMessage.RTFBody = objTaskMessage.RTFBody;
                            objRDOTaskMessage.BodyFormat = 3;
                        }
                        objRDOTaskMessage.SchedulePlusPriority = objTaskMessage.SchedulePlusPriority;
                        objRDOTaskMessage.SenderEmailAddress = objTaskMessage.SenderEmailAddress;
                        objRDOTaskMessage.SenderEmailType = objTaskMessage.SenderEmailType;
                        objRDOTaskMessage.SenderEntryID = objTaskMessage.SenderEntryID;
                        objRDOTaskMessage.SenderName = objTaskMessage.SenderName;
                        objRDOTaskMessage.Sensitivity = objTaskMessage.Sensitivity;
                        objRDOTaskMessage.Sent = objTaskMessage.Sent;
                        if (objTaskMessage.SentOn != DateTime.MinValue && objTaskMessage.SentOn != DateTime.MaxValue) objRDOTaskMessage.SentOn = objTaskMessage.SentOn;
                        objRDOTaskMessage.SentOnBehalfOfEmailAddress = objTaskMessage.SentOnBehalfOfEmailAddress;
                        objRDOTaskMessage.SentOnBehalfOfEmailType = objTaskMessage.SentOnBehalfOfEmailType;
                        objRDOTaskMessage.SentOnBehalfOfEntryID = objTaskMessage.SentOnBehalfOfEntryID;
                        objRDOTaskMessage.SentOnBehalfOfName = objTaskMessage.SentOnBehalfOfName;
                        if (objTaskMessage.StartDate != DateTime.MinValue && objTaskMessage.StartDate != DateTime.MaxValue) objRDOTaskMessage.StartDate = objTaskMessage.StartDate;
                        if (objTaskMessage.DueDate != DateTime.MinValue && objTaskMessage.DueDate != DateTime.MaxValue) objRDOTaskMessage.DueDate = objTaskMessage.DueDate;
                        objRDOTaskMessage.Status = objTaskMessage.Status;
                        objRDOTaskMessage.StatusOnCompletionRecipients = objTaskMessage.StatusOnCompletionRecipients;
                        objRDOTaskMessage.StatusUpdateRecipients = objTaskMessage.StatusUpdateRecipients;
                        objRDOTaskMessage.TeamTask = objTaskMessage.TeamTask;
                        objRDOTaskMessage.TotalWork = objTaskMessage.TotalWork;
                        objRDOTaskMessage.Subject = objTaskMessage.Subject;
                        objRDOTaskMessage.To = objTaskMessage.To;
                        objRDOTaskMessage.UnRead = objTaskMessage.UnRead;
                        objRDOTaskMessage.VotingOptions = objTaskMessage.VotingOptions;
                        objRDOTaskMessage.VotingResponse = objTaskMessage.VotingResponse;

                        // Add Attachment
                        if (objTaskMessage.Attachments != null)
                        {
                            // Attachments are processed by index. A failure on one attachment is
                            // logged and the loop moves on to the next, so one bad attachment does
                            // not stop the others.
                            if (objTaskMessage.Attachments.Count > 0)
                            {
                                // This variable is reused on every pass. The finally block
                                // releases it and resets it to null, so no COM reference carries
                                // over to the next attachment.
                                RDOAttachment objAttachment = null;
                                for (int intCount = 0; intCount < objTaskMessage.Attachments.Count; intCount++)
                                {
                                    try
                                    {
                                        // Add Attachment
                                        SysMessagingItems.Attachment objTaskAttachment = (SysMessagingItems.Attachment)objTaskMessage.Attachments[intCount];
                                        // A null entry is skipped and produces no attachment.
                                        if (!(objTaskAttachment == null))
                                        {
                                            // File attachments and OLE objects go through a
                                            // temporary file on disk. Embedded items that are not
                                            // OLE objects take the other branch and are handled by
                                            // MapToRDOEmbeddedAttachmentObject.
                                            if (!objTaskAttachment.IsEmbeded || objTaskAttachment.IsOLEObject)
                                            {
                                                // The temporary file is created directly under
                                                // m_strTempFolderPath.
                                                string strFilePath = m_strTempFolderPath;
                                                // Removes NUL, carriage-return and line-feed
                                                // characters from the source file name. The source
                                                // attachment object itself is changed here, and this
                                                // cleaned name is also passed to Attachments.Add
                                                // further down.
                                                objTaskAttachment.FileName = objTaskAttachment.FileName.Replace("\0", "");
                                                objTaskAttachment.FileName = objTaskAttachment.FileName.Replace("\r", "");
                                                objTaskAttachment.FileName = objTaskAttachment.FileName.Replace("\n", "");
                                                string strFileName = string.Empty;
                                                // The file name comes from the first non-empty value
                                                // in this order: the cleaned FileName, then
                                                // DisplayName, then "Sys_Recovered" followed by the
                                                // extension, and finally a bare "Sys_Recovered". For
                                                // example, an empty FileName with DisplayName
                                                // "notes.txt" gives "notes.txt", and only an
                                                // extension of ".pdf" gives "Sys_Recovered.pdf".
                                                if (!string.IsNullOrEmpty(objTaskAttachment.FileName))
                                                    strFileName = objTaskAttachment.FileName;
                                                else if (!string.IsNullOrEmpty(objTaskAttachment.DisplayName))
                                                    strFileName = objTaskAttachment.DisplayName;
                                                else if (!string.IsNullOrEmpty(objTaskAttachment.Extension))
                                                    strFileName = "Sys_Recovered" + objTaskAttachment.Extension;
                                                else
                                                    strFileName = "Sys_Recovered";

                                                // The chosen name is passed through
                                                // removeInvalidChar before it is used in the path.
                                                strFileName = removeInvalidChar(strFileName);

                                                // All three branches give the same result: the
                                                // temporary folder, the directory separator, and the
                                                // chosen file name.
                                                if (!string.IsNullOrEmpty(objTaskAttachment.FileName))
                                                    strFilePath = strFilePath + Path.DirectorySeparatorChar + strFileName;
                                                else if (!string.IsNullOrEmpty(objTaskAttachment.DisplayName))
                                                    strFilePath = strFilePath + Path.DirectorySeparatorChar + strFileName;
                                                else
                                                    strFilePath = strFilePath + Path.DirectorySeparatorChar + strFileName;
                                                // The attachment's bytes are written to disk in
                                                // full, overwriting any earlier file with the same
                                                // name, because Attachments.Add reads its content
                                                // from a path.
                                                byte[] bytBinary = objTaskAttachment.AsArray;
                                                File.WriteAllBytes(strFilePath, bytBinary);
                                                // A by-value attachment is placed at the loop index.
                                                // An OLE attachment uses the source's own Position
                                                // value. In both cases the display name is the
                                                // cleaned FileName, which can be empty even when the
                                                // disk file used a fallback name.
                                                if (!objTaskAttachment.IsOLEObject)
                                                    objAttachment = objRDOTaskMessage.Attachments.Add(strFilePath, rdoAttachmentType.olByValue, intCount, objTaskAttachment.FileName);
                                                else if (objTaskAttachment.IsOLEObject)
                                                    objAttachment = objRDOTaskMessage.Attachments.Add(strFilePath, rdoAttachmentType.olOLE, objTaskAttachment.Position, objTaskAttachment.FileName);
                                                // The temporary file is deleted right after it is
                                                // attached. If Add throws first, the file stays on
                                                // disk, because this line is not inside the finally
                                                // block.
                                                if (File.Exists(strFilePath))
                                                    File.Delete(strFilePath);
                                            }
                                            else if (objTaskAttachment.IsEmbeded)
                                            {
                                                // The helper takes the parent item as an object by
                                                // ref. The local variable is cleared right after the
                                                // call.
                                                object Parent = (object)objRDOTaskMessage;
                                                // The type key tells the helper that the parent is a
                                                // task item. objAttachment is passed by ref, so the
                                                // helper may set it, and the Save call below and the
                                                // release in the finally block then act on whatever
                                                // the helper returned.
                                                MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.taskitem", ref Parent, ref objAttachment, objTaskAttachment);
                                                Parent = null;
                                            }
                                        }
                                        objTaskAttachment = null;
                                        // Every attachment is saved on its own before the parent
                                        // item is saved. Any exception here is caught and logged
                                        // by the catch below.
                                        objAttachment.Save();
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is logged and the loop continues with the next
                                        // attachment index.
                                        m_objLogFile.LogError("RedemptionWriter", FUNCTION, "While adding attachment :: ", ex);
                                    }
                                    finally // releasing if we have any object in them
                                    {
                                        // Runs on every pass, success or failure, so each
                                        // attachment's COM reference is released before the next
                                        // one is created.
                                        if (!(objAttachment == null))
                                        {
                                            Marshal.ReleaseComObject(objAttachment);
                                            objAttachment = null;
                                        }
                                    }
                                }
                            }
                        }

                        // Adding recurrence
                        if (objTaskMessage.IsRecurring)
                        {
                            // A non-empty RecurrenceState takes priority. It is written as-is into
                            // a named property in the else branch, and the structured
                            // ObjectRecurrence is then ignored completely.
                            if (string.IsNullOrEmpty(objTaskMessage.RecurrenceState))
                            {
                                // The pattern object is requested even when ObjectRecurrence is
                                // null. In that case it is left at its defaults.
                                objPattern = objRDOTaskMessage.GetRecurrencePattern();
                                Recurrence objRecurrence = objTaskMessage.ObjectRecurrence;

                                if (!(objTaskMessage.ObjectRecurrence == null))
                                {
                                    // Exactly one branch runs, based on the pattern kind. A kind
                                    // not listed here leaves the pattern untouched.
                                    switch (objTaskMessage.ObjectRecurrence.RecurrencePattern)
                                    {
                                        case RecType.DAILY:
                                            {
                                                if (objRecurrence.DailyRecurrence != null)
                                                {
                                                    objPattern.RecurrenceType = rdoRecurrenceType.rdoRecursDaily;
                                                    if (objRecurrence.DailyRecurrence.Interval > 0)
                                                        objPattern.Interval = objRecurrence.DailyRecurrence.Interval;
                                                    // The occurrence count is applied only when EndAfter
                                                    // is set and the count is between 1 and 999. For
                                                    // example, an Occurrence of 10 with EndAfter true
                                                    // gives 10 occurrences, while 0, or 1000 and above,
                                                    // leaves the pattern's default count.
                                                    if (objRecurrence.DailyRecurrence.Occurrence < 1000 && objRecurrence.DailyRecurrence.Occurrence > 0 && objRecurrence.DailyRecurrence.EndAfter)
                                                        objPattern.Occurrences = objRecurrence.DailyRecurrence.Occurrence;
                                                    if (objRecurrence.DailyRecurrence.RegenerateNewTask)
                                                        objPattern.REgenerate = true;
                                                    // The start date is applied only when it differs
                                                    // from the two sentinel dates parsed here, which the
                                                    // source uses to mean "no date". The same check
                                                    // guards every PatternStartDate and PatternEndDate
                                                    // below.
                                                    if (objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                        objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                                    // 62 is the weekday mask. It is the sum of the
                                                    // Monday to Friday bits that setWeekDayValue uses: 2
                                                    // + 4 + 8 + 16 + 32.
                                                    if (objRecurrence.DailyRecurrence.EveryWeekDay)
                                                        objPattern.DayOfWeekMask = 62;
                                                    // NoEndDate is copied as-is. If EndBy is also set,
                                                    // the end-by settings that follow are applied after
                                                    // it.
                                                    objPattern.NoEndDate = objRecurrence.DailyRecurrence.NoEndDate;
                                                    // Setting the end kind or end date can throw. The
                                                    // empty catch drops that error so that the rest of
                                                    // the recurrence and the save still go ahead.
                                                    try
                                                    {
                                                        if (objRecurrence.DailyRecurrence.EndBy)
                                                        {
                                                            objPattern.PatternEndKind = rdoRecurrenceEndKind.rekEndDate;
                                                            if (objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                break;
                                            }
                                        case RecType.WEEKLY:
                                            {
                                                // A weekly pattern is set only when WeeklyRecurrence
                                                // is present. Otherwise the pattern keeps its
                                                // default type.
                                                if (objTaskMessage.ObjectRecurrence.WeeklyRecurrence != null)
                                                {
                                                    objPattern.RecurrenceType = rdoRecurrenceType.rdoRecursWeekly;
                                                    if (objRecurrence.WeeklyRecurrence.Interval > 0)
                                                        objPattern.Interval = objRecurrence.WeeklyRecurrence.Interval;
                                                    if (objRecurrence.WeeklyRecurrence.Occurrence < 1000 && objRecurrence.WeeklyRecurrence.Occurrence > 0 && objRecurrence.WeeklyRecurrence.EndAfter)
                                                        objPattern.Occurrences = objRecurrence.WeeklyRecurrence.Occurrence;
                                                    if (objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                        objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                                    if (objRecurrence.WeeklyRecurrence.RegenerateNewTask)
                                                        objPattern.REgenerate = true;
                                                    objPattern.NoEndDate = objRecurrence.WeeklyRecurrence.NoEndDate;
                                                    // The day mask is accepted only from 1 to 127, the
                                                    // range the seven one-bit day values can cover. For
                                                    // example, Monday and Wednesday give 2 + 8 = 10.
                                                    if (objRecurrence.WeeklyRecurrence.WeekDaysInNumber > 0 && objRecurrence.WeeklyRecurrence.WeekDaysInNumber < 128)
                                                        objPattern.DayOfWeekMask = objRecurrence.WeeklyRecurrence.WeekDaysInNumber;
                                                    try
                                                    {
                                                        if (objRecurrence.WeeklyRecurrence.EndBy)
                                                        {
                                                            objPattern.PatternEndKind = rdoRecurrenceEndKind.rekEndDate;
                                                            if (objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                break;
                                            }
                                        case RecType.MONTHLY:
                                            {
                                                if (objTaskMessage.ObjectRecurrence.MonthlyRecurrence != null)
                                                {
                                                    // BYDAY selects the "nth weekday of the month" type
                                                    // and BYDATE selects the fixed-date monthly type.
                                                    // Any other subtype leaves the recurrence type
                                                    // unset.
                                                    if (objRecurrence.MonthlyRecurrence.RecSubType == RecSubType.BYDAY)
                                                        objPattern.RecurrenceType = rdoRecurrenceType.rdoRecursMonthNth;
                                                    else if (objRecurrence.MonthlyRecurrence.RecSubType == RecSubType.BYDATE)
                                                        objPattern.RecurrenceType = rdoRecurrenceType.rdoRecursMonthly;
                                                    if (objRecurrence.MonthlyRecurrence.Interval > 0)
                                                        objPattern.Interval = objRecurrence.MonthlyRecurrence.Interval;
                                                    if (objRecurrence.MonthlyRecurrence.Occurrence < 1000 && objRecurrence.MonthlyRecurrence.Occurrence > 0 && objRecurrence.MonthlyRecurrence.EndAfter)
                                                        objPattern.Occurrences = objRecurrence.MonthlyRecurrence.Occurrence;
                                                    if (objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                        objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                                    // Same mask range check as in the weekly branch:
                                                    // only values from 1 to 127 are applied.
                                                    if (objRecurrence.MonthlyRecurrence.WeekDaysInNumber > 0 && objRecurrence.MonthlyRecurrence.WeekDaysInNumber < 128)
                                                        objPattern.DayOfWeekMask = objRecurrence.MonthlyRecurrence.WeekDaysInNumber;
                                                    // Only week numbers 1 to 5 are applied to Instance.
                                                    // setInstanceValue uses the same 1 to 5 range, with
                                                    // 5 standing for LAST.
                                                    if (objRecurrence.MonthlyRecurrence.Week > 0 && objRecurrence.MonthlyRecurrence.Week < 6)
                                                        objPattern.Instance = objRecurrence.MonthlyRecurrence.Week;
                                                    if (objRecurrence.MonthlyRecurrence.RegenerateNewTask)
                                                        objPattern.REgenerate = true;
                                                    objPattern.NoEndDate = objRecurrence.MonthlyRecurrence.NoEndDate;
                                                    try
                                                    {
                                                        if (objRecurrence.MonthlyRecurrence.EndBy)
                                                        {
                                                            objPattern.PatternEndKind = rdoRecurrenceEndKind.rekEndDate;
                                                            if (objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                break;
                                            }
                                        case RecType.YEARLY:
                                            {
                                                if (objTaskMessage.ObjectRecurrence.YearlyRecurrence != null)
                                                {
                                                    // These values start at 0. If the enum given to a
                                                    // helper matches none of its cases, the value stays
                                                    // 0.
                                                    int intWeeks = 0;
                                                    int intWeekDays = 0;
                                                    if (objRecurrence.YearlyRecurrence.RecSubType == RecSubType.BYDAY)
                                                        objPattern.RecurrenceType = rdoRecurrenceType.rdoRecursYearNth;
                                                    else if (objRecurrence.YearlyRecurrence.RecSubType == RecSubType.BYDATE)
                                                        objPattern.RecurrenceType = rdoRecurrenceType.rdoRecursYearly; ;
                                                    if (objRecurrence.YearlyRecurrence.Occurrence < 1000 && objRecurrence.YearlyRecurrence.Occurrence > 0 && objRecurrence.YearlyRecurrence.EndAfter)
                                                        objPattern.Occurrences = objRecurrence.YearlyRecurrence.Occurrence;
                                                    if (objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                        objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                                    objPattern.NoEndDate = objRecurrence.YearlyRecurrence.NoEndDate;
                                                    if (objRecurrence.YearlyRecurrence.RegenerateNewTask)
                                                        objPattern.REgenerate = true;
                                                    if (objRecurrence.YearlyRecurrence.Interval > 0)
                                                        objPattern.Interval = objRecurrence.YearlyRecurrence.Interval;
                                                    // DayOfMonth is stored as text and parsed with
                                                    // int.Parse. Text that is not a number throws, and
                                                    // the outer property catch then logs it before the
                                                    // save.
                                                    if (!string.IsNullOrEmpty(objRecurrence.YearlyRecurrence.DayOfMonth))
                                                        objPattern.DayOfMonth = int.Parse(objRecurrence.YearlyRecurrence.DayOfMonth);
                                                    // Converts the week enum to 1 to 5. For example,
                                                    // THIRD gives 3, which passes the check and becomes
                                                    // Instance. An unmatched value stays 0 and is
                                                    // skipped.
                                                    setInstanceValue(ref intWeeks, objRecurrence.YearlyRecurrence.WeekEnum);
                                                    if (intWeeks > 0 && intWeeks < 6)
                                                        objPattern.Instance = intWeeks;
                                                    // Converts the single week-day enum to its mask
                                                    // value. For example, WKEND gives 65, which is
                                                    // Sunday 1 plus Saturday 64.
                                                    setWeekDayValue(ref intWeekDays, objRecurrence.YearlyRecurrence.WeekDaysEnum);
                                                    // Unlike the weekly and monthly branches, this
                                                    // assignment has no range check, so an unmatched
                                                    // enum writes a mask of 0.
                                                    objPattern.DayOfWeekMask = intWeekDays;
                                                    try
                                                    {
                                                        if (objRecurrence.YearlyRecurrence.EndBy)
                                                        {
                                                            objPattern.PatternEndKind = rdoRecurrenceEndKind.rekEndDate;
                                                            if (objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && objRecurrence.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                break;
                                            }
                                    }
                                }
                            }
                            else
                            {
                                // Any error while writing the raw recurrence state is dropped
                                // silently, and the save still goes ahead.
                                try
                                {
                                    // The stored recurrence state is written unchanged into the
                                    // named MAPI property given by this schema path, instead of
                                    // building a pattern.
                                    if (!string.IsNullOrEmpty(objTaskMessage.RecurrenceState))
                                        objRDOTaskMessage.set_Fields("http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81160102", objTaskMessage.RecurrenceState);

                                }
                                catch (Exception ex)
                                { }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the first failure in the property, attachment or recurrence steps.
                        // Copying stops at that point, but the item is still saved.
                        m_objLogFile.LogError("RedemptionWriter", FUNCTION, " Exception :" + ex);
                    }
                    // The save is tried again after each disk-full error for as long as
                    // DiskFullContinue is true. If DiskFullContinue is already false on entry,
                    // Save is never called and the method returns false.
                    while (DiskFullContinue)
                    {
                        try
                        {
                            // This is the only place where blnSaveSucceeded becomes true. The
                            // break leaves the retry loop right away.
                            objRDOTaskMessage.Save();
                            blnSaveSucceeded = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            //When Disk is Full
                            if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                            {
                                // The drive-full event is raised and the loop is not broken, so
                                // Save runs again if DiskFullContinue is still true afterwards.
                                RaiseOnExportDriveFull();
                            }
                            else
                            {
                                // Any error other than disk-full is logged and ends the loop with
                                // a failed result.
                                m_objLogFile.LogError("RedemptionWriter", FUNCTION, ex);
                                blnSaveSucceeded = false;
                                break;

                            }
                            // Only reached after a disk-full error. The result stays false until a
                            // later attempt succeeds.
                            blnSaveSucceeded = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from outside the property block, such as the folder lookup,
                    // the cast or Items.Add. A disk-full message raises the same event as the save
                    // loop, but nothing is retried here.
                    if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                    {
                        RaiseOnExportDriveFull();
                    }
                    blnSaveSucceeded = false;
                    m_objLogFile.LogError("RedemptionWriter", FUNCTION, " Exception :" + ex);
                }
            }
            finally
            {
                // Runs on every path. It releases the folder first and then the item, so neither
                // COM reference outlives this call.
                if (!(rdoFolder == null))
                {
                    Marshal.ReleaseComObject(rdoFolder);
                    rdoFolder = null;
                }
                if (!(objRDOTaskMessage == null))
                {
                    Marshal.ReleaseComObject(objRDOTaskMessage);
                    objRDOTaskMessage = null;
                }
                objTaskMessage = null;
            }
            // Returns true only after a successful Save.
            return blnSaveSucceeded;
        }


        /// <summary>
        /// Sets p_WeekDayValue to the one-bit mask for a single day, from Sunday 1 doubling up to
        /// Saturday 64, or to a combined mask for the grouped values. An enum value with no
        /// matching case leaves the caller's value unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setWeekDayValue(ref int p_WeekDayValue, SysMessagingItems.WeekDays p_WeekDay)
        {
            try
            {
                switch (p_WeekDay)
                {
                    case WeekDays.SUN:
                        {
                            p_WeekDayValue = 1;
                            break;
                        }
                    case WeekDays.MON:
                        {
                            p_WeekDayValue = 2;
                            break;
                        }
                    case WeekDays.TUE:
                        {
                            p_WeekDayValue = 4;
                            break;
                        }
                    case WeekDays.WED:
                        {
                            p_WeekDayValue = 8;
                            break;
                        }
                    case WeekDays.THU:
                        {
                            p_WeekDayValue = 16;
                            break;
                        }
                    case WeekDays.FRI:
                        {
                            p_WeekDayValue = 32;
                            break;
                        }
                    case WeekDays.SAT:
                        {
                            p_WeekDayValue = 64;
                            break;
                        }
                    // Weekdays are Monday to Friday: 2 + 4 + 8 + 16 + 32 = 62.
                    case WeekDays.WKDAY:
                        {
                            p_WeekDayValue = 62;
                            break;
                        }
                    // The weekend is Sunday plus Saturday: 1 + 64 = 65.
                    case WeekDays.WKEND:
                        {
                            p_WeekDayValue = 65;
                            break;
                        }
                    // Every day is all seven bits set: 1 + 2 + 4 + 8 + 16 + 32 + 64 = 127.
                    case WeekDays.DAY:
                        {
                            p_WeekDayValue = 127;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", "setWeekDayValue", ex);
            }
        }

        /// <summary>
        /// Sets p_intInstanceValue to the week's position in the month, from 1 to 4, with LAST
        /// mapped to 5. An enum value with no matching case leaves the caller's value unchanged, so
        /// a caller that starts from 0 can detect it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setInstanceValue(ref int p_intInstanceValue, SysMessagingItems.Weeks p_Week)
        {
            try
            {
                switch (p_Week)
                {
                    case Weeks.FIRST:
                        {
                            p_intInstanceValue = 1;
                            break;
                        }
                    case Weeks.FOURTH:
                        {
                            p_intInstanceValue = 4;
                            break;
                        }
                    // LAST maps to 5, the highest value the caller's 1 to 5 Instance check allows.
                    case Weeks.LAST:
                        {
                            p_intInstanceValue = 5;
                            break;
                        }
                    case Weeks.SECOND:
                        {
                            p_intInstanceValue = 2;
                            break;
                        }
                    case Weeks.THIRD:
                        {
                            p_intInstanceValue = 3;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", "setInstanceValue", ex);
            }
        }
        #endregion
    }
}
