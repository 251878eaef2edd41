/*
 * Creates items in an Exchange mailbox through EWS and then uploads their file and embedded-item
 * attachments, and converts a source task's recurrence settings into an EWS task recurrence.
 * saveItem calls m_services.CreateItem and retries a failed create up to three times: after a
 * one-minute wait when the server reports it is busy, or in the item type's standard folder for
 * other service errors. If an item id came back, saveItem sets the shared m_RetryCount field to 1
 * and calls addAttachments. addAttachments uploads plain file attachments directly and hands
 * embedded items to addEmbededAttachment. Both attachment methods log failures rather than
 * rethrow, and use m_RetryCount to allow at most one delayed retry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

using Logger;
using Independentsoft.Exchange;
using TORTEZA.SysMessagingItems;
using System.Diagnostics;
using System.Threading;
using Folder = Independentsoft.Exchange.Folder;

namespace TORTEZA.ExchangeEwsWriter
{
    /// <summary>
    /// Class that Handles the Communication with EWS server.
    /// </summary>
    partial class EwsEngine
    {

        #region Private Functions

        #region Tasks

        /// <summary>
        /// Method to Set TaskRecurrence
        /// </summary>
        /// <param name="p_sysTaskItem">Taskitem</param>
        /// <returns>Task recurrence </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TaskRecurrence setRecurrenceForTask(TaskItem p_sysTaskItem)
        {
            // Starts empty, and is returned as it stands if the type matches no case or an
            // exception is thrown, so the caller may get a recurrence with no Pattern or no Range.
            TaskRecurrence taskRec = new TaskRecurrence();
            // Passed into setMonthForTask as its starting value by both yearly branches; no other
            // case reads it.
            Month mon = Month.January; ;
            // Only the relative monthly and relative yearly branches overwrite this with the
            // week-of-month position from getDayOfWeek.
            DayOfWeekIndex day = DayOfWeekIndex.First;
            try
            {
                // RecurrenceType is an int compared with the casted enum values. Each case first
                // sets Pattern, then Range. A value matching none of the four cases leaves taskRec
                // empty.
                switch (p_sysTaskItem.RecurrenceType)
                {
                    case (int)RecurrenceType.Daily:
                        {
                            // The daily pattern takes only the interval; for example, an interval
                            // of 2 means every second day.
                            taskRec.Pattern = new DailyRecurrencePattern(p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Interval);
                            // Range choice, repeated in every case: with NoEndDate set, a positive
                            // Occurrence gives a count-limited range and zero or less gives an
                            // open range; otherwise an end-date range is used.
                            if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.NoEndDate)
                            {
                                // Example: NoEndDate true with Occurrence 10 gives a range of ten
                                // occurrences from RecurrenceStartDate, while Occurrence 0 gives a
                                // range with no end.
                                if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence > 0)
                                {
                                    taskRec.Range = new NumberedRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                                  p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence);
                                }
                                else
                                    taskRec.Range = new NoEndRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate);

                            }
                            else
                            {
                                // An end date still at DateTime.MinValue counts as unset, and
                                // Range is then left unassigned.
                                if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate > DateTime.MinValue)
                                    taskRec.Range = new EndDateRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                               p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate);
                            }
                            break;
                        }
                    // The weekly case uses the same range rules as the daily case but reads
                    // Interval, NoEndDate and Occurrence from WeeklyRecurrence.
                    case (int)RecurrenceType.Weekly:
                        {
                            // getWeekDays receives the weekday value together with the whole
                            // recurrence object and returns the list of EWS weekdays that the
                            // pattern needs.
                            IList<Independentsoft.Exchange.DayOfWeek> listOfWeekDays = getWeekDays(p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.WeekDays,
                                                                                                   p_sysTaskItem.ObjectRecurrence);


                            // The weekly pattern combines the interval with the weekday list, for
                            // example every 1 week on the days returned above.
                            taskRec.Pattern = new WeeklyRecurrencePattern(p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Interval,
                                                                          listOfWeekDays);
                            if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.NoEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence > 0)
                                {
                                    taskRec.Range = new NumberedRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                                p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence);
                                }
                                else
                                    taskRec.Range = new NoEndRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate);

                            }
                            else
                            {
                                if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate > DateTime.MinValue)
                                    taskRec.Range = new EndDateRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                               p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate);
                            }
                            break;
                        }
                    // The monthly case reads MonthlyRecurrence and chooses between a fixed day of
                    // the month and a relative weekday-in-week form.
                    case (int)RecurrenceType.Monthy:
                        {
                            // Monthly_Day means a fixed day number; any other subtype falls
                            // through to the relative weekday pattern.
                            if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.RecSubType == RecSubType.Monthly_Day)
                            {
                                // DayOfMonth is a string parsed with int.Parse. Text that is not a
                                // number throws here, the catch below logs it, and taskRec is
                                // returned with no Pattern and no Range.
                                taskRec.Pattern = new AbsoluteMonthlyRecurrencePattern(p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Interval,
                                                                                        int.Parse(
                                                                                                  p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.
                                                                                                      DayOfMonth));
                            }
                            else
                            {
                                // The relative form reads the weekdays from Week_Day, which is a
                                // separate field from the fixed day number used above.
                                IList<Independentsoft.Exchange.DayOfWeek> listOfWeekDays = getWeekDays(
                                    p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Week_Day,
                                    p_sysTaskItem.ObjectRecurrence);

                                // The stored Week number is cast to Weeks and mapped by
                                // getDayOfWeek to the EWS position of the week in the month.
                                day = getDayOfWeek((Weeks)p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Week);

                                // The result is, for example, every 1 month on the weekday
                                // returned by getWeekDays in the week position held in day.
                                taskRec.Pattern = new RelativeMonthlyRecurrencePattern(
                                    p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Interval, listOfWeekDays, day);

                            }
                            // Same range selection as the other cases, with the occurrence count
                            // taken from MonthlyRecurrence.
                            if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.NoEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence > 0)
                                {
                                    taskRec.Range = new NumberedRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                               p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence);
                                }
                                else
                                    taskRec.Range = new NoEndRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate);

                            }
                            else
                            {
                                if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate > DateTime.MinValue)
                                    taskRec.Range = new EndDateRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                               p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate);
                            }
                            break;
                        }
                    // The yearly case picks either a fixed month and day or a month with a
                    // relative weekday, both through setMonthForTask.
                    case (int)RecurrenceType.Yearly:
                        {
                            // Yearly_Specific_Day means a fixed date each year; any other subtype
                            // builds the relative yearly pattern.
                            if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.RecSubType ==
                                RecSubType.Yearly_Specific_Day)
                            {
                                // The month comes from setMonthForTask, which receives the task
                                // and the January starting value in mon.
                                mon = setMonthForTask(p_sysTaskItem, mon);

                                // As in the monthly case, DayOfMonth is parsed with int.Parse. A
                                // non-numeric value ends up in the catch with no Pattern set.
                                taskRec.Pattern = new AbsoluteYearlyRecurrencePattern(mon,
                                                                                      int.Parse(
                                                                                          p_sysTaskItem.ObjectRecurrence.
                                                                                              YearlyRecurrence.DayOfMonth));
                            }
                            else
                            {
                                mon = setMonthForTask(p_sysTaskItem, mon);

                                

                                // WeekDaysEnum is turned into its string form with
                                // Convert.ToString so that getWeekDays can take the same
                                // string-style input as the other cases.
                                IList<Independentsoft.Exchange.DayOfWeek> listOfWeekDays = getWeekDays(Convert.ToString(p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.WeekDaysEnum),
                                                                                                       p_sysTaskItem.ObjectRecurrence);

                                // Unlike the monthly branch, the yearly week position is already a
                                // Weeks value (WeekEnum), so it needs no cast.
                                day = getDayOfWeek(p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.WeekEnum);

                                // The relative yearly pattern has no interval argument; it
                                // combines the month, the weekday list and the week position.
                                taskRec.Pattern = new RelativeYearlyRecurrencePattern(mon, listOfWeekDays, day);

                            }
                            // Same range selection once more, with the occurrence count taken from
                            // YearlyRecurrence.
                            if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.NoEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.Occurrence > 0)
                                {
                                    taskRec.Range = new NumberedRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                                p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.Occurrence);
                                }
                                else
                                    taskRec.Range = new NoEndRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate);

                            }
                            else
                            {
                                if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate > DateTime.MinValue)
                                    taskRec.Range = new EndDateRecurrenceRange(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate,
                                                                               p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so callers get whatever was assigned before
                // the failure and are not told that an error occurred.
                m_objLogFile.LogError("EwsEngine", "setRecurrenceForTask", ex.Message);
                m_objLogFile.LogError("EwsEngine", "setRecurrenceForTask", ex.StackTrace);
            }
            // The object is returned even when an exception was thrown, so it may be only partly
            // filled in.
            return taskRec;
        }

        #endregion

        #region save Items

        /// <summary>
        /// Method that create an item in a specified folder.
        /// </summary>
        /// <param name="genericItem">Item to be created</param>
        /// <param name="p_currentFolderId">folder Id in which the item to be created</param>
        /// <returns>True or false indicating success or failure</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveItem(Item genericItem, FolderId p_currentFolderId, GenericMessageItem f_genMsgItem)
        {
            // Creates genericItem in p_currentFolderId and returns true when the item, and any
            // attachments handed to addAttachments, were processed without an outer exception.
            // objGeneric is the same reference as genericItem.
            Item objGeneric = genericItem;
            Folder objMainFolder = null;
            Folder objNewFolder = null;
            ContactsFolder contactFolder = null;
            ItemId ewsItemId = new ItemId();
            Response response = null;
            // reTry means the item was saved. It is set only after a successful create and is the
            // value the method returns.
            bool reTry = false;

            try
            {
                try
                {
                // The loop header has no increment. Only the two catch blocks advance i, so a
                // success ends the loop through break, and three failed rounds end it once i
                // reaches 3.
                for (int i = 0; i < 3; )
                {
                    try
                    {
                        // A round that failed but then succeeded inside its catch leaves reTry
                        // true with i at least 1. The next round then stops here instead of
                        // creating the item a second time.
                        if (reTry && i > 0)
                        {
                            break;
                        }

                        // This is the normal path: create the item in the requested folder, mark
                        // success and leave the loop.
                        ewsItemId = m_services.CreateItem(objGeneric, p_currentFolderId);
                        reTry = true;
                        break;
                    }
                    catch (ServiceRequestException serviceRequestException)
                    {
                        // Each service failure uses up one of the three rounds. For example, three
                        // schema-validation failures in a row take i from 0 to 3 and end the loop
                        // with reTry false.
                        i++;
                        m_objLogFile.LogError("EwsEngine", "Save Item", genericItem.Subject);
                        // A busy-server response is recognised only by this exact message text, so
                        // a different wording from the server falls into the generic branch below.
                        if (serviceRequestException.Message.Contains("The server cannot service this request right now. Try again later."))
                        {
                            // The method waits one minute on the calling thread before the single
                            // inline retry.
                            Thread.Sleep(60000);                            
                            try
                            {
                                // This inline retry targets the same folder. If it fails, the
                                // error is swallowed, reTry stays false, and the next loop round
                                // tries again. Example: busy, then inline success, sets reTry to
                                // true, and the next round breaks, which makes two CreateItem
                                // calls in total.
                                ewsItemId = m_services.CreateItem(objGeneric, p_currentFolderId);
                                reTry = true;
                                m_objLogFile.LogError("EwsEngine", "Save Item", "=====SUCESS");
                            }
                            catch (Exception ex)
                            {
                                  
                            }                            
                        }
                        else if (serviceRequestException.Message.Contains("The request failed schema validation"))
                        {
                            // Schema failures log the fault string and the request body but change
                            // nothing, so the next round sends the same request again.
                            m_objLogFile.LogError("EwsEngine", "Save Item", "Service Exception : ");
                            m_objLogFile.LogError("EwsEngine", "Save Item", serviceRequestException.FaultString);
                            m_objLogFile.LogError("EwsEngine", "Save Item", serviceRequestException.RequestBody);
                        }
                        else
                        {
                            // For any other service error, the item is created again in the
                            // mailbox's standard folder for its type instead of p_currentFolderId.
                            m_objLogFile.LogError("EwsEngine", "Save Item", serviceRequestException.Message);
                            try
                            {
                                string strItemType = genericItem.GetType().ToString();
                                // The branch is picked by the full runtime type name of the EWS
                                // item. Contacts and distribution lists share the Contacts folder,
                                // and a type not listed here is not re-created.
                                switch (genericItem.GetType().ToString())
                                {
                                    case "Independentsoft.Exchange.Task":
                                        // Each GetFolder call is a separate server request made to
                                        // look up the standard folder id before the create.
                                        ewsItemId = m_services.CreateItem(objGeneric, m_services.GetFolder(StandardFolder.Tasks).FolderId);
                                        break;
                                    case "Independentsoft.Exchange.Contact":
                                    case "Independentsoft.Exchange.DistributionList":
                                        ewsItemId = m_services.CreateItem(objGeneric, m_services.GetFolder(StandardFolder.Contacts).FolderId);
                                        break;
                                    case "Independentsoft.Exchange.Journal":
                                        ewsItemId = m_services.CreateItem(objGeneric, m_services.GetFolder(StandardFolder.Journal).FolderId);
                                        break;
                                    case "Independentsoft.Exchange.Note":
                                        ewsItemId = m_services.CreateItem(objGeneric, m_services.GetFolder(StandardFolder.Notes).FolderId);
                                        break;
                                    case "Independentsoft.Exchange.Appointment":

                                        ewsItemId = m_services.CreateItem(objGeneric, m_services.GetFolder(StandardFolder.Calendar).FolderId);
                                        break;
                                }

                                // Success of the fallback is judged only by a non-null Id on
                                // ewsItemId; if so, the next round sees reTry true and breaks.
                                if (ewsItemId.Id != null)
                                {
                                    reTry = true;
                                    m_objLogFile.LogError("Success in second try", "", "");
                                }

                    }
                            catch (Exception ex)
                            {
                                // A failed fallback clears reTry, so the loop keeps going until i
                                // reaches 3.
                                reTry = false;
                                m_objLogFile.LogError("EwsEngine", "Save Item", ex.Message);
                            }
                        }
                    }
                    catch (Exception serviceRequestException)
                    {
                        // Errors that are not ServiceRequestException are logged with the subject
                        // and also use up one round, with no wait and no change of folder.
                        i++;
                        m_objLogFile.LogError("EwsEngine", "Save Item", genericItem.Subject);
                        m_objLogFile.LogError("EwsEngine", "Save Item", "Failed Item :" + serviceRequestException.Message);
                    }

                }
                
                // Attachments are added only when an item id was obtained, whether from the first
                // folder or from the standard-folder fallback.
                if (f_genMsgItem.Attachments != null && ewsItemId.Id != null)
                {
                    // m_RetryCount is shared with the attachment methods; setting it to 1 allows
                    // one delayed retry there.
                    m_RetryCount = 1;
                    addAttachments(f_genMsgItem, ewsItemId);
                    // addAttachments logs its own failures instead of throwing, so this reports
                    // success even if some attachments were not uploaded.
                    reTry = true;
                }
                }
                catch (Exception exception)
                {
                    // Only errors from the attachment step or from outside the retry loop reach
                    // here, and they make the method return false.
                    reTry = false;
                    m_objLogFile.LogError("EwsEngine", "Save Item", exception.Message);
                    m_objLogFile.LogError("EwsEngine", "Save Item", exception.StackTrace);
                }
                // This return is inside the try, so the finally block below still runs before
                // control goes back to the caller.
                return reTry;
            }
            finally
            {
                // These assignments only clear this method's own local references; the caller's
                // item object is not changed.
                if (objGeneric != null)
                    objGeneric = null;

                if (objMainFolder != null)
                    objMainFolder = null;

                if (objNewFolder != null)
                    objNewFolder = null;
             
                if (response != null)
                    response = null;
            }
            

        }

        #endregion

        #region Attachments Functionalities

        /// <summary>
        /// Method to attach a file attachemnt
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addAttachments(GenericMessageItem f_genMsgItem, ItemId f_ItemId)
        {
            // Uploads every attachment of f_genMsgItem to the already created item f_ItemId.
            // Embedded items are handed to addEmbededAttachment. Each plain file is wrapped in an
            // EWS FileAttachment and created on the item.
            Independentsoft.Exchange.FileAttachment fileAttachment = null;
            try
            {

                // The list is walked in order, and each file attachment is a separate
                // CreateAttachment request to the server.
                foreach (TORTEZA.SysMessagingItems.Attachment attachment in f_genMsgItem.Attachments)
                {
                    string dummy = attachment.FileName;
                    // Plain file attachments are handled here. Embedded items go to the else
                    // branch.
                    if (attachment != null && (attachment.IsEmbeded == false))
                    {
                        try
                        {
                            // An attachment with no byte content is skipped without logging.
                            if (attachment.AsArray == null)
                                continue;
                            // The EWS attachment is built from the raw bytes and keeps the source
                            // file name.
                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);

                            // The contact-photo flag is copied over, so a contact item can show
                            // the file as its picture.
                            if((attachment.AttachmentContactPhoto))
                                fileAttachment.IsContactPhoto = true;
                            // A content id is set only when it is non-empty, so attachments with
                            // an empty or null id are sent without one.
                            if (attachment.ContentID != null && attachment.ContentID != "")
                                fileAttachment.ContentId = attachment.ContentID;

                                // The returned attachment id is not used further; the call matters
                                // only for its effect on the server.
                                AttachmentId IDAttachment = m_services.CreateAttachment(fileAttachment, f_ItemId);
                        }
                        catch (Exception exception)
                        {
                            // A failure on one file is logged and the loop goes on to the next
                            // attachment, so one bad file does not stop the rest.
                            m_objLogFile.LogError("EwsEngine", "AddAttachments", exception.Message);
                            m_objLogFile.LogError("EwsEngine", "AddAttachments", exception.StackTrace);
                        }
                    }
                    else
                    {
                        // m_RetryCount is reset to 1 before each embedded attachment, so every one
                        // of them gets its own single retry allowance in addEmbededAttachment.
                        m_RetryCount = 1;
                        // null is passed as ID, which addEmbededAttachment keeps as its initial id
                        // to tell whether the embedded item attachment was already created when it
                        // failed.
                        addEmbededAttachment(f_ItemId, attachment, null);
                    }
                }
            }
            catch (Exception genericException)
            {
                // Only errors that escape the per-file handler reach here, since
                // addEmbededAttachment also logs its own errors instead of throwing.
                m_objLogFile.LogError("EwsEngine", "AddAttachments", genericException.Message);
                m_objLogFile.LogError("EwsEngine", "AddAttachments", genericException.StackTrace);
                // As in saveItem, a busy server is detected by matching the message text.
                if ((genericException.Message.Contains("The server cannot service this request right now. Try again later.")))
                {
                    // The one-minute wait happens even when m_RetryCount no longer allows a retry.
                    Thread.Sleep(60000);
                    // The shared counter allows one retry. A retry that fails again sees 2 here
                    // and stops. An embedded attachment processed in between resets the counter to
                    // 1, though.
                    if (m_RetryCount == 1)
                    {
                         
                        try
                        {
                            // The counter is raised before the recursive call so that the nested
                            // call cannot retry again.
                            m_RetryCount += 1;
                            m_objLogFile.LogError("EwsEngine", "AddAttachments", "==========TRYING AGAIN=========");
                            // The retry walks the whole attachment list again from the first
                            // entry, including attachments that had already been uploaded before
                            // the failure.
                            addAttachments(f_genMsgItem, f_ItemId);
                        }
                        catch(Exception ex)
                        {
                              
                        }                                                
                    }                  
                }
                }
            }

        /// <summary>
        ///  Method to add message type attachment or embedded attachments 
        /// </summary>
        /// <param name="p_ItemId">current Item id</param>
        /// <param name="p_attachment">attachment to add</param>
        /// <param name="ID">Attatchment Id</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addEmbededAttachment(ItemId p_ItemId, TORTEZA.SysMessagingItems.Attachment p_attachment, AttachmentId ID)
        {
            // Attaches an embedded item to p_ItemId. The item is converted to its EWS type,
            // wrapped in an ItemAttachment and created on the parent, and its own attachments are
            // then uploaded under the new attachment's id. A non-embedded attachment is instead
            // uploaded as a file under ID.
            Independentsoft.Exchange.FileAttachment fileAttachment = null;
            Independentsoft.Exchange.ItemAttachment itemAttachment = null;
            // This keeps the ID passed in (null from addAttachments). Comparing it with ID in the
            // catch shows whether the item attachment had been created before the error.
            AttachmentId initialId = ID;
            try
            {
                // Embedded items are converted by type; anything else is uploaded as a plain file
                // in the else branch.
                if (p_attachment.IsEmbeded)
                {
                    // The match uses the lowercased full runtime type name of EmbeddedMessage. A
                    // type that is not listed matches no case, so nothing is uploaded and no error
                    // is logged.
                    switch (p_attachment.EmbeddedMessage.GetType().ToString().ToLower())
                    {
                        case "torteza.sysmessagingitems.contactitem":
                        {

                            // The contact case follows the pattern used by most cases: convert,
                            // wrap, name if needed, create, then upload nested attachments.
                            ContactItem msgContatItem = (ContactItem)p_attachment.EmbeddedMessage;
                            // convertContactItemToEwsContact builds the EWS contact. Its
                            // Attachments property only decides below whether nested attachments
                            // are uploaded.
                            Contact ewsContact = convertContactItemToEwsContact(msgContatItem);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsContact);
                            // An item attachment without a name gets the text "No Name" instead.
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }

                            // ID now holds the server id of the new item attachment. From here on,
                            // a failure no longer matches initialId, so the catch does not retry.
                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            // Nested files are uploaded only when both the converted EWS item and
                            // the source item report an attachment collection.
                            if (ewsContact.Attachments != null)
                            {
                                if (msgContatItem.Attachments != null)
                                {
                                    // The source collection is untyped, so each entry is cast to
                                    // the source Attachment type.
                                    foreach (object objAttach in msgContatItem.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            // As in addAttachments, entries with no bytes are
                                            // skipped.
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            // Unlike addAttachments, this checks the content id
                                            // only for null, so an empty string is still assigned.
                                            if (attachment.ContentID != null)
                                                fileAttachment.ContentId = attachment.ContentID;
                                            if (attachment.AttachmentContactPhoto)
                                                fileAttachment.IsContactPhoto = true;
                                                // The file is created under the embedded item
                                                // attachment, addressed by the string form of ID,
                                                // not under the parent item.
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());
                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }

                            break;
                        }
                        // The appointment case repeats the contact steps using
                        // convertCalenderItemToEwsCalender.
                        case "torteza.sysmessagingitems.appointmentitem":
                        {
                            AppointmentItem msgCalenderItem = (AppointmentItem)p_attachment.EmbeddedMessage;
                            Appointment ewsCalender = convertCalenderItemToEwsCalender(msgCalenderItem);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsCalender);
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }

                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            if (ewsCalender.Attachments != null)
                            {
                                if (msgCalenderItem.Attachments != null)
                                {
                                    foreach (object objAttach in msgCalenderItem.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            if (attachment.ContentID != null)
                                                fileAttachment.ContentId = attachment.ContentID;
                                            if (attachment.AttachmentContactPhoto) 
                                                fileAttachment.IsContactPhoto = true;
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());
                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }

                            break;
                        }
                        // The note case follows the same steps, with convertNoteItemToEwsNotes
                        // producing the EWS note.
                        case "torteza.sysmessagingitems.noteitem":
                        {
                            NoteItem msgNotes = (NoteItem)p_attachment.EmbeddedMessage;
                            // The variable name is reused from the calendar case, but it holds a
                            // Note.
                            Note ewsCalender = convertNoteItemToEwsNotes(msgNotes);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsCalender);
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }
                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            if (ewsCalender.Attachments != null)
                            {
                                if (msgNotes.Attachments != null)
                                {
                                    foreach (object objAttach in msgNotes.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            if (attachment.ContentID != null)
                                                fileAttachment.ContentId = attachment.ContentID;
                                            if (attachment.AttachmentContactPhoto) 
                                                fileAttachment.IsContactPhoto = true;
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());
                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }

                            break;
                        }
                        // The journal case follows the same steps, using
                        // convertJournalItemToEwsJournal.
                        case "torteza.sysmessagingitems.journalitem":
                        {
                            JournalItem msgJournal = (JournalItem)p_attachment.EmbeddedMessage;
                            Journal ewsJournal = convertJournalItemToEwsJournal(msgJournal);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsJournal);
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }
                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            if (ewsJournal.Attachments != null)
                            {
                                if (msgJournal.Attachments != null)
                                {
                                    foreach (object objAttach in msgJournal.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            if (attachment.ContentID != null)
                                                fileAttachment.ContentId = attachment.ContentID;
                                            if (attachment.AttachmentContactPhoto) 
                                                fileAttachment.IsContactPhoto = true;
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());
                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }
                            break;
                        }
                        // The task case follows the same steps. The TaskItem local reuses the name
                        // of the journal variable.
                        case "torteza.sysmessagingitems.taskitem":
                        {
                            TaskItem msgJournal = (TaskItem)p_attachment.EmbeddedMessage;
                            Task ewsTask = convertTaskItemToEwsTask(msgJournal);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsTask);
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }
                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            if (ewsTask.Attachments != null)
                            {
                                if (msgJournal.Attachments != null)
                                {
                                    foreach (object objAttach in msgJournal.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            if (attachment.ContentID != null)
                                                fileAttachment.ContentId = attachment.ContentID;
                                            if (attachment.AttachmentContactPhoto) fileAttachment.IsContactPhoto = true;
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());
                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }
                            break;
                        }
                        // The mail case differs from the cases above: it adds an attachments flag,
                        // decides on nested uploads from the source mail alone, and does not copy
                        // the contact-photo flag.
                        case "torteza.sysmessagingitems.mail":
                        {
                            Mail msgMail = (Mail)p_attachment.EmbeddedMessage;
                            Message ewsMail = convertGenericMessageToMessage(msgMail);
                            // HasAttachments is added to the converted message before it is
                            // wrapped, so the attachment that gets stored carries the flag.
                            ewsMail.MessageFlags.Add(MessageFlag.HasAttachments);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsMail);
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }

                            // As in the other cases, ID switches to the new item attachment's id,
                            // and any later failure is therefore not retried.
                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            // Here, and in the distribution list case, the same source collection
                            // is tested twice, and the converted item's Attachments is not
                            // checked.
                            if (msgMail.Attachments != null)
                            {
                                if (msgMail.Attachments != null)
                                {
                                    foreach (object objAttach in msgMail.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            // The content id is copied without any check, so null
                                            // or empty values are passed through as they are.
                                            fileAttachment.ContentId = attachment.ContentID;
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());
                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }
                            break;
                        }
                        // The distribution list case converts with
                        // convertDistListItemToEwsContactGroup. It uploads nested files the same
                        // way as the mail case, without the contact-photo flag.
                        case "torteza.sysmessagingitems.distlistitem":
                        {
                            DistListItem msgDistList = (DistListItem)p_attachment.EmbeddedMessage;
                            DistributionList ewsDit = convertDistListItemToEwsContactGroup(msgDistList);
                            itemAttachment = new Independentsoft.Exchange.ItemAttachment(ewsDit);
                            if (itemAttachment.Name == null)
                            {
                                itemAttachment.Name = "No Name";
                            }

                            ID = m_services.CreateAttachment(itemAttachment, p_ItemId);

                            if (msgDistList.Attachments != null)
                            {
                                if (msgDistList.Attachments != null)
                                {
                                    foreach (object objAttach in msgDistList.Attachments)
                                    {
                                        TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)objAttach;
                                        string dummy = attachment.FileName;
                                        if (attachment != null && (attachment.IsEmbeded == false))
                                        {
                                            if (attachment.AsArray == null)
                                                continue;
                                            fileAttachment = new Independentsoft.Exchange.FileAttachment(attachment.AsArray, attachment.FileName);
                                            // As in the mail case, the content id is assigned
                                            // whatever its value.
                                            fileAttachment.ContentId = attachment.ContentID;
                                                m_services.CreateAttachment(fileAttachment, ID.ToString());

                                        }
                                        else
                                            addAttachment(ID, attachment);
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // A non-embedded attachment is uploaded as a file from its bytes and file
                    // name.
                    fileAttachment = new Independentsoft.Exchange.FileAttachment(p_attachment.AsArray, p_attachment.FileName);
                    fileAttachment.ContentId = p_attachment.ContentID;
                    // The file is attached under ID's string form, so this path needs a non-null
                    // ID, which is an existing attachment id supplied by the caller.
                    m_services.CreateAttachment(fileAttachment, ID.ToString());

                }
            }
            catch (Exception e)
            {
                // All errors end here and are logged rather than rethrown, so addAttachments
                // continues with its next attachment.
                m_objLogFile.LogError("EwsEngine", "addEmbededAttachment", e.Message);
                m_objLogFile.LogError("EwsEngine", "addEmbededAttachment", e.StackTrace);
                StackTrace stackTrace = new StackTrace(e, true);
                StackFrame stackFrame = stackTrace.GetFrame(0);
                int intLine = stackFrame.GetFileLineNumber();

                // Only the busy-server message leads to a retry; every other error is just logged.
                if (e.Message.Contains("The server cannot service this request right now. Try again later."))
                {
                    // The one-minute wait happens on every busy error, even when the checks below
                    // then skip the retry.
                    Thread.Sleep(60000);
                    // A retry happens only once per reset of m_RetryCount, and only if ID still
                    // equals its initial value. For example, called with null, a busy error on the
                    // first CreateAttachment leaves ID null and allows one retry, but a busy error
                    // on a nested file after ID was assigned does not.
                    if (m_RetryCount == 1 && ID == initialId)
                    {
                        
                        try
                        {
                            m_RetryCount += 1;
                            m_objLogFile.LogError("EwsEngine", "addEmbededAttachment", "==========TRYING AGAIN=========");
                            // The retry repeats the whole embedded upload with the same ID.
                            // m_RetryCount is now 2, so a second failure is not retried.
                            addEmbededAttachment(p_ItemId, p_attachment, ID);
                        }
                        catch (Exception ex)
                        {
                              
                        }                                               
                    }
                }
            }
        }

        #endregion

        #endregion

    }
}
