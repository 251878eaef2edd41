/*
 * Copies a source appointment onto a new appointment created in a Redemption folder, one field at
 * a time, then adds its attachments and recurrence and saves it. Property copying, each attachment
 * and each recurrence step sit in separate try blocks, so a failing value is logged and the later
 * steps still run. Plain-file and OLE attachments are written to a temporary file under
 * m_strTempFolderPath, which AddItem sets, and added from that file; embedded items are handed to
 * MapToRDOEmbeddedAttachmentObject. Recurrence is written either as raw named properties taken
 * from RecurrenceState or as an RDO recurrence pattern built from RecurrenceObject. Every save
 * goes through a retry loop that reacts to a disk-full MAPI error using m_blnDiskFull,
 * m_PauseCurrentOperation and DiskFullContinue, and the returned flag reports whether a Save call
 * succeeded.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using Redemption;
using TORTEZA;
using TORTEZA.SysMessagingItems;
using TORTEZA.Logger;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Returns true only when one of the Save calls further down completes; a failure anywhere
        /// else is logged and gives false. The finally block releases both the new item and the
        /// folder passed in with Marshal.ReleaseComObject, so the caller's RDOFolder reference must
        /// not be used after this call. Attachments that are files or OLE objects need
        /// m_strTempFolderPath to have been set by AddItem first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool setProperties(AppointmentItem p_AppointmentItem, RDOFolder p_RdoFolder)
        {
            string strMethodName = "setProperties";
            RDOAppointmentItem objRdoAppointmentItem = null;
            RDORecurrencePattern objPattern = null;
            RDOFolder objRdoFolder = null;
            AppointmentItem objAppointmentItem = null;
            Recurrence objRecurrence = null;
            // Becomes true only inside a save loop, right after Save returns without throwing;
            // every other path leaves it false.
            bool blnSaved = false;

            try
            {
                objRdoFolder = p_RdoFolder;
                objAppointmentItem = p_AppointmentItem;
                // Items.Add creates the appointment in the target folder, but nothing is persisted
                // until Save runs at the end of whichever recurrence branch is taken. If an
                // exception escapes to the outer catch before that, the method returns false.
                objRdoAppointmentItem = (RDOAppointmentItem)objRdoFolder.Items.Add(rdoItemType.olAppointmentItem);
                 
                // The first setter that throws ends this whole block: every later assignment in it
                // is skipped and the error is logged. Attachments, recurrence and the save still
                // run afterwards, so a partly filled item can still be saved and reported as
                // success.
                try
                {
                    // The message class is set to the fixed appointment class whatever the source
                    // item carries.
                    objRdoAppointmentItem.MessageClass = ("IPM.Appointment");
                    objRdoAppointmentItem.AlternateRecipientAllowed = objAppointmentItem.AlternateRecipientAllowed;
                    objRdoAppointmentItem.AutoForwarded = objAppointmentItem.AutoForwarded;
                    objRdoAppointmentItem.BCC = objAppointmentItem.BCC;
                    objRdoAppointmentItem.BillingInformation = objAppointmentItem.BillingInformation;
                    // Body, HTMLBody and RTFBody are each assigned only when the source value is
                    // not null; a null body leaves the new item's value untouched instead of
                    // writing null.
                    if (null != objAppointmentItem.Body)
                        objRdoAppointmentItem.Body = objAppointmentItem.Body;
                    objRdoAppointmentItem.BodyFormat = (objAppointmentItem.BodyFormat);
                    // The cast carries the raw numeric value across, so source BusyStatus values
                    // must share their numbering with rdoBusyStatus. MeetingStatus and
                    // NetMeetingType below rely on the same one-to-one numbering.
                    objRdoAppointmentItem.BusyStatus = ((rdoBusyStatus)objAppointmentItem.BusyStatus);
                    // Categories has its own try, so a failure here is logged with its own message
                    // and the rest of the copying carries on.
                    try
                    {
                        objRdoAppointmentItem.Categories = objAppointmentItem.Categories;
                    }
                    catch (Exception oExp)
                    {
                        m_objLogFile.LogError("RedemptionWriter", strMethodName, "error in setting categories", oExp);
                    }
                    objRdoAppointmentItem.CC = objAppointmentItem.CC;
                    objRdoAppointmentItem.Companies = objAppointmentItem.Companies;
                    objRdoAppointmentItem.ConferenceServerAllowExternal = (objAppointmentItem.ConferenceServerAllowExternal);
                    objRdoAppointmentItem.ConferenceServerPassword = (objAppointmentItem.ConferenceServerPassword);
                    objRdoAppointmentItem.ConversationTopic = (objAppointmentItem.ConversationTopic);
                    // DateTime.MinValue and DateTime.MaxValue both count as "not set": such a
                    // value is skipped and the target keeps its default. Every date copied below,
                    // and the recurrence start and end dates, use the same guard.
                    if ((objAppointmentItem.DeferredDeliveryTime != DateTime.MaxValue) &&
                         (objAppointmentItem.DeferredDeliveryTime != DateTime.MinValue))
                        objRdoAppointmentItem.DeferredDeliveryTime = (objAppointmentItem.DeferredDeliveryTime);
                    objRdoAppointmentItem.DeleteAfterSubmit = (objAppointmentItem.DeleteAfterSubmit);
                    objRdoAppointmentItem.DownloadPictures = (objAppointmentItem.DownloadPictures);
                    if ((objAppointmentItem.EndInEndTimeZone != DateTime.MinValue) &&
                         (objAppointmentItem.EndInEndTimeZone != DateTime.MaxValue))
                        objRdoAppointmentItem.EndInEndTimeZone = (objAppointmentItem.EndInEndTimeZone);
                    if ((objAppointmentItem.EndUTC != DateTime.MinValue) &&
                       (objAppointmentItem.EndUTC != DateTime.MaxValue))
                        objRdoAppointmentItem.EndUTC = (objAppointmentItem.EndUTC);
                    if ((objAppointmentItem.FlagDueBy != DateTime.MinValue) &&
                       (objAppointmentItem.FlagDueBy != DateTime.MaxValue))
                        objRdoAppointmentItem.FlagDueBy = (objAppointmentItem.FlagDueBy);
                    objRdoAppointmentItem.FlagIcon = (objAppointmentItem.FlagIcon);
                    objRdoAppointmentItem.FlagRequest = objAppointmentItem.FlagRequest;
                    objRdoAppointmentItem.FlagStatus = ((int)objAppointmentItem.FlagStatus);
                    objRdoAppointmentItem.GlobalAppointmentID = (objAppointmentItem.GlobalAppointmentID);
                    objRdoAppointmentItem.HidePaperClip = (objAppointmentItem.HidePaperClip);
                    if (null != objAppointmentItem.HTMLBody)
                        objRdoAppointmentItem.HTMLBody = (objAppointmentItem.HTMLBody);
                    // Only 0, 1 and 2 are copied; a source Importance of -1 or 3 leaves the new
                    // item's default importance.
                    if (objAppointmentItem.Importance >= 0 && objAppointmentItem.Importance <= 2)
                        objRdoAppointmentItem.Importance = objAppointmentItem.Importance;
                    objRdoAppointmentItem.InternetCodepage = (objAppointmentItem.InternetCodepage);
                    objRdoAppointmentItem.IsOnlineMeeting = (objAppointmentItem.IsOnlineMeeting);
                    objRdoAppointmentItem.Location = (objAppointmentItem.Location);
                    objRdoAppointmentItem.MeetingStatus = ((rdoMeetingStatus)(objAppointmentItem.MeetingStatus));
                    objRdoAppointmentItem.MeetingWorkspaceURL = (objAppointmentItem.MeetingWorkspaceURL);
                    objRdoAppointmentItem.Mileage = (objAppointmentItem.Mileage);
                    objRdoAppointmentItem.NetMeetingAutoStart = (objAppointmentItem.NetMeetingAutoStart);
                    objRdoAppointmentItem.NetMeetingDocPathName = (objAppointmentItem.NetMeetingDocPathName);
                    objRdoAppointmentItem.NetMeetingOrganizerAlias = (objAppointmentItem.NetMeetingOrganizerAlias);
                    objRdoAppointmentItem.NetMeetingServer = (objAppointmentItem.NetMeetingServer);
                    objRdoAppointmentItem.NetMeetingType = ((rdoNetMeetingType)(objAppointmentItem.NetMeetingType));
                    objRdoAppointmentItem.NetShowURL = (objAppointmentItem.NetShowURL);
                    objRdoAppointmentItem.NoAging = (objAppointmentItem.NoAging);
                    objRdoAppointmentItem.OptionalAttendees = (objAppointmentItem.OptionalAttendees);
                    objRdoAppointmentItem.OriginatorDeliveryReportRequested = (objAppointmentItem.OriginatorDeliveryReportRequested);
                    objRdoAppointmentItem.ReadReceiptRequested = (objAppointmentItem.ReadReceiptRequested);
                    objRdoAppointmentItem.ReceivedByEntryID = (objAppointmentItem.ReceivedByEntryID);
                    objRdoAppointmentItem.ReceivedByName = (objAppointmentItem.ReceivedByName);
                    objRdoAppointmentItem.ReceivedOnBehalfOfEntryID = (objAppointmentItem.ReceivedOnBehalfOfEntryID);
                    objRdoAppointmentItem.ReceivedOnBehalfOfName = (objAppointmentItem.ReceivedOnBehalfOfName);
                    if ((objAppointmentItem.ReceivedTime != DateTime.MinValue) &&
                       (objAppointmentItem.ReceivedTime != DateTime.MaxValue))
                        objRdoAppointmentItem.ReceivedTime = ((objAppointmentItem.ReceivedTime));
                    objRdoAppointmentItem.RecipientReassignmentProhibited = (objAppointmentItem.RecipientReassignmentProhibited);
                    // The reminder fields are copied only when the source has ReminderSet true.
                    // When it is false none of them is written, not even ReminderSet itself.
                    if (objAppointmentItem.ReminderSet)
                    {
                        objRdoAppointmentItem.ReminderMinutesBeforeStart = (objAppointmentItem.ReminderMinutesBeforeStart);
                        objRdoAppointmentItem.ReminderOverrideDefault = (objAppointmentItem.ReminderOverrideDefault);
                        objRdoAppointmentItem.ReminderPlaySound = (objAppointmentItem.ReminderPlaySound);
                        objRdoAppointmentItem.ReminderSet = (objAppointmentItem.ReminderSet);
                        objRdoAppointmentItem.ReminderSoundFile = (objAppointmentItem.ReminderSoundFile);
                        if ((objAppointmentItem.ReminderTime != DateTime.MinValue) &&
                       (objAppointmentItem.ReminderTime != DateTime.MaxValue))
                            objRdoAppointmentItem.ReminderTime = (objAppointmentItem.ReminderTime);
                    }
                    if ((objAppointmentItem.ReplyTime != DateTime.MinValue) &&
                      (objAppointmentItem.ReplyTime != DateTime.MaxValue))
                        objRdoAppointmentItem.ReplyTime = (objAppointmentItem.ReplyTime);
                    objRdoAppointmentItem.RequiredAttendees = (objAppointmentItem.RequiredAttendees);
                    objRdoAppointmentItem.Resources = (objAppointmentItem.Resources);
                    objRdoAppointmentItem.ResponseRequested = (objAppointmentItem.ResponseRequested);
                    if (null != objAppointmentItem.RTFBody)
                        objRdoAppointmentItem.RTFBody = (objAppointmentItem.RTFBody);
                    objRdoAppointmentItem.SendAsICal = (objAppointmentItem.SendAsICal);
                    objRdoAppointmentItem.SenderEmailAddress = (objAppointmentItem.SenderEmailAddress);
                    objRdoAppointmentItem.SenderEmailType = (objAppointmentItem.SenderEmailType);
                    objRdoAppointmentItem.SenderEntryID = (objAppointmentItem.SenderEntryID);
                    objRdoAppointmentItem.SenderName = (objAppointmentItem.SenderName);
                    objRdoAppointmentItem.Sensitivity = (objAppointmentItem.Sensitivity);
                    if ((objAppointmentItem.SentOn != DateTime.MinValue) &&
                       (objAppointmentItem.SentOn != DateTime.MaxValue))
                        objRdoAppointmentItem.SentOn = (objAppointmentItem.SentOn);
                    objRdoAppointmentItem.SentOnBehalfOfEmailAddress = (objAppointmentItem.SentOnBehalfOfEmailAddress);
                    objRdoAppointmentItem.SentOnBehalfOfEmailType = (objAppointmentItem.SentOnBehalfOfEmailType);
                    objRdoAppointmentItem.SentOnBehalfOfEntryID = (objAppointmentItem.SentOnBehalfOfEntryID);
                    objRdoAppointmentItem.SentOnBehalfOfName = (objAppointmentItem.SentOnBehalfOfName);
                    if ((objAppointmentItem.StartInStartTimeZone != DateTime.MinValue) &&
                      (objAppointmentItem.StartInStartTimeZone != DateTime.MaxValue))
                        objRdoAppointmentItem.StartInStartTimeZone = (objAppointmentItem.StartInStartTimeZone);
                    if ((objAppointmentItem.StartUTC != DateTime.MinValue) &&
                      (objAppointmentItem.StartUTC != DateTime.MaxValue))
                        objRdoAppointmentItem.StartUTC = (objAppointmentItem.StartUTC);
                    // Start and End are written after the UTC and time-zone variants, and Duration
                    // and AllDayEvent after them, so these later assignments are the last values
                    // written to the item's timing.
                    if ((objAppointmentItem.Start != DateTime.MinValue) &&
                     (objAppointmentItem.Start != DateTime.MaxValue))
                        objRdoAppointmentItem.Start = (objAppointmentItem.Start);
                    if ((objAppointmentItem.End != DateTime.MinValue) &&
                  (objAppointmentItem.End != DateTime.MaxValue))
                        objRdoAppointmentItem.End = (objAppointmentItem.End);
                    objRdoAppointmentItem.Duration = (objAppointmentItem.Duration);
                    objRdoAppointmentItem.AllDayEvent = (objAppointmentItem.AllDayEvent);
                    objRdoAppointmentItem.Subject = (objAppointmentItem.Subject);
                    objRdoAppointmentItem.To = (objAppointmentItem.To);
                    objRdoAppointmentItem.UnRead = (objAppointmentItem.UnRead);
                    objRdoAppointmentItem.VotingOptions = (objAppointmentItem.VotingOptions);
                    objRdoAppointmentItem.VotingResponse = (objAppointmentItem.VotingResponse);
                }
                catch (Exception oExp)
                { m_objLogFile.LogError("RedemptionWriter", strMethodName, string.Concat(" Exception : in Propert assigning", oExp)); }
               
                // Attachments is read again on each pass, so the count and indexes come straight
                // from the source item. Each attachment has its own try: a failure is logged and
                // the loop moves on to the next index.
                if ((null != objAppointmentItem.Attachments) && (objAppointmentItem.Attachments.Count > 0))
                {
                    // objRDOAttachment keeps its value across iterations and is released once
                    // after the loop. objRDOAttachments is fetched inside each iteration and
                    // released in that iteration's finally block.
                    RDOAttachment objRDOAttachment = null;
                    RDOAttachments objRDOAttachments = null;
                    for (int nIterator = 0; nIterator < objAppointmentItem.Attachments.Count; nIterator++)
                    {
                        try
                        {
                            TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)objAppointmentItem.Attachments[nIterator];
                            if (null != objAttachment)
                            {
                                // Anything not embedded, and any OLE object even when it is also
                                // marked embedded, is written to disk and added from that file.
                                // Only embedded non-OLE attachments go to
                                // MapToRDOEmbeddedAttachmentObject.
                                if ((false == objAttachment.IsEmbeded) || (true == objAttachment.IsOLEObject))
                                {
                                    string strDocName = m_strTempFolderPath;

                                    if (null != objAttachment.FileName)
                                    {
                                        {
                                            // The null, carriage return and line feed characters
                                            // are removed from the source attachment's own
                                            // FileName property. The cleaned value is also the
                                            // name later passed to Attachments.Add.
                                            objAttachment.FileName = objAttachment.FileName.Replace("\0", "");
                                            //This will remove Carriage Return and New Line  
                                            objAttachment.FileName = objAttachment.FileName.Replace("\r", "");
                                            objAttachment.FileName = objAttachment.FileName.Replace("\n", "");
                                        }
                                    }
                                    // The temp file name comes from FileName, else DisplayName,
                                    // else "Sys_Recovered" followed by Extension, else the bare
                                    // "Sys_Recovered". For example, with FileName and DisplayName
                                    // empty and an Extension of ".pdf", the name is
                                    // "Sys_Recovered.pdf".
                                    string strFileName = string.Empty;
                                    if (!string.IsNullOrEmpty(objAttachment.FileName))
                                        strFileName = objAttachment.FileName;
                                    else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                        strFileName = objAttachment.DisplayName;
                                    else if (!string.IsNullOrEmpty(objAttachment.Extension))
                                        strFileName = "Sys_Recovered" + objAttachment.Extension;
                                    else
                                        strFileName = "Sys_Recovered";
                                    strFileName = removeInvalidChar(strFileName);
                                    // All three branches build the same path: temp folder,
                                    // separator, then the name returned by removeInvalidChar. Two
                                    // attachments that resolve to the same name reuse one path,
                                    // but each file is written, added and deleted within its own
                                    // iteration before the next one is written.
                                    if (!string.IsNullOrEmpty(objAttachment.FileName))
                                        strDocName = strDocName + System.IO.Path.DirectorySeparatorChar + strFileName;
                                    else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                        strDocName = strDocName + System.IO.Path.DirectorySeparatorChar + strFileName;
                                    else
                                        strDocName = strDocName + System.IO.Path.DirectorySeparatorChar + strFileName;

                                    // The attachment bytes from AsArray are written in full to the
                                    // temp path; File.WriteAllBytes replaces any file already
                                    // there.
                                    byte[] aryAsAttachment = objAttachment.AsArray;
                                    {
                                        File.WriteAllBytes(strDocName, aryAsAttachment);
                                        objRDOAttachments = objRdoAppointmentItem.Attachments;

                                        // By-value attachments are placed at the loop index
                                        // nIterator, while OLE attachments use the source
                                        // Position. Both are given objAttachment.FileName, which
                                        // can be empty, and not the fallback name used for the
                                        // temp file.
                                        if (false == objAttachment.IsOLEObject)
                                            objRDOAttachment = objRDOAttachments.Add(strDocName, rdoAttachmentType.olByValue, nIterator, objAttachment.FileName);
                                        else if (true == objAttachment.IsOLEObject)
                                            objRDOAttachment = objRDOAttachments.Add(strDocName, rdoAttachmentType.olOLE, objAttachment.Position, objAttachment.FileName);
                                        // The attachment is saved first, and the temp file is
                                        // deleted only after Add and Save have both returned. If
                                        // either call throws, the catch below runs instead and the
                                        // delete is skipped.
                                        objRDOAttachment.Save();

                                        if (File.Exists(strDocName) == true)
                                            File.Delete(strDocName);
                                    }
                                }
                                else if (objAttachment.IsEmbeded == true)
                                {
                                    // The appointment goes through an object variable because
                                    // MapToRDOEmbeddedAttachmentObject takes it by ref as object.
                                    // objRDOAttachment is also passed by ref, so whatever that
                                    // call assigns is the reference released after the loop.
                                    object objTemp = objRdoAppointmentItem;
                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.appointmentitem", ref objTemp, ref objRDOAttachment, objAttachment);
                                    objTemp = null;
                                }
                            }
                            objAttachment = null;
                        }
                        catch (Exception oExp)
                        { 
                            m_objLogFile.LogError("RedemptionWriter", strMethodName, "While adding attachment :: ", oExp); 
                        }
                        finally
                        {
                            // Releasing the collection in finally drops this iteration's reference
                            // whether the attachment succeeded or threw; the next iteration
                            // fetches the collection again.
                            if (null != objRDOAttachments)
                            {
                                Marshal.ReleaseComObject(objRDOAttachments);
                                objRDOAttachments = null;
                            }
                        }
                    }
                    if (null != objRDOAttachment)
                    {
                        Marshal.ReleaseComObject(objRDOAttachment);
                        objRDOAttachment = null;
                    }
                }
                
                #region Recurrence

                // Non-recurring items skip to the final else and are saved there. For a recurring
                // item the sources are tried in order: a non-null RecurrenceState selects raw
                // named properties, otherwise a RecurrenceObject selects an RDO pattern, otherwise
                // the item is saved without recurrence data.
                if (objAppointmentItem.IsRecurring)
                {
                    // An empty but non-null RecurrenceState still enters this branch. The state
                    // write is then skipped, but the RecurrenceType block, RecurrenceString and
                    // the save still run, and RecurrenceObject is ignored.
                    if ((objAppointmentItem != null) && (null != objAppointmentItem.RecurrenceState))
                    {
                        try
                        {
                            // The type is written only when RecurrenceType is positive. Each write
                            // is paired with a boolean true on the same second tag. A failure is
                            // logged and the next step still runs.
                            if (objAppointmentItem.RecurrenceType > 0)
                            {
                                objRdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82310003", objAppointmentItem.RecurrenceType);
                                objRdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8223000B", true);
                            }
                        }                   

                        catch (Exception oExp)
                        {
                            m_objLogFile.LogInformation("Error in setting recurrence type");
                            m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                        }


                        try
                        {
                            // RecurrenceState is passed to set_Fields as the same string value,
                            // with no conversion in this code; an empty string skips both writes.
                            if (!string.IsNullOrEmpty(objAppointmentItem.RecurrenceState))
                            {
                                objRdoAppointmentItem.set_Fields ("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82160102", objAppointmentItem.RecurrenceState);
                                objRdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8223000B", true);
                            }
                        }
                        catch (Exception oExp)
                        {
                            m_objLogFile.LogInformation("Error in setting recurrence state");
                            m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                        }
                        // RecurrenceString is written outside any inner try. If it throws, control
                        // jumps to the outer catch, the save below never runs, and the method
                        // returns false.
                        if(!string.IsNullOrEmpty(objAppointmentItem.RecurrenceString))
                         objRdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8232001F", objAppointmentItem.RecurrenceString);
                     
                        // If m_blnDiskFull is already true, Save is never tried and blnSaved stays
                        // false. When the error message contains MAPI_E_NOT_ENOUGH_DISK,
                        // RaiseOnExportDriveFull is called; if m_blnDiskFull is then set and
                        // m_PauseCurrentOperation is true, DiskFullContinue is cleared and the
                        // loop ends. Otherwise, after a 100 ms sleep, continue returns to the loop
                        // test, so Save is retried only if m_blnDiskFull was cleared in the
                        // meantime. Any other error is logged and ends the loop with false.
                        while (m_blnDiskFull != true)
                        {
                            try
                            {
                                objRdoAppointmentItem.Save();
                                blnSaved = true;
                                break;
                            }
                            catch (Exception oExp)
                            {
                                if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                {
                                    RaiseOnExportDriveFull();
                                    if (m_blnDiskFull == true)
                                    {
                                        if (m_PauseCurrentOperation == true)
                                        {
                                            DiskFullContinue = false;
                                            break;
                                        }
                                        System.Threading.Thread.Sleep(100);
                                        m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                        continue;
                                    }
                                }
                                m_objLogFile.LogError("RedemptionWriter", strMethodName,oExp); 
                                blnSaved = false;
                                break;
                            }
                        }
                    }
                    else if(null != objAppointmentItem.RecurrenceObject)
                    {
                        // The pattern object is fetched once before the switch, each case sets its
                        // fields, and the item's Save persists them. It is released after the
                        // switch, and only in this branch.
                        objPattern = objRdoAppointmentItem.GetRecurrencePattern();
                        objRecurrence = objAppointmentItem.RecurrenceObject;
                       
                        // Only the four listed RecurrencePattern values lead to a Save. Any other
                        // value falls through the switch without saving, so blnSaved stays false.
                        switch(objAppointmentItem.RecurrenceObject.RecurrencePattern)
                        {
                            case RecType.rtDaily:
                                try
                                {
                                    // A null DailyRecurrence sets nothing, but the save below
                                    // still runs. Errors while setting the pattern are swallowed
                                    // without logging, and the save runs anyway.
                                    if (null != objRecurrence.DailyRecurrence)
                                    {
                                        objPattern.RecurrenceType = rdoRecurrenceType.rrDaily;
                                        // Interval is copied only when positive, and Occurrences
                                        // only from 1 to 999. A value of 0 or 1000 leaves the
                                        // pattern's current setting.
                                        if (objRecurrence.DailyRecurrence.Interval > 0)
                                            objPattern.Interval = objRecurrence.DailyRecurrence.Interval;
                                        if (objRecurrence.DailyRecurrence.Occurrence > 0 && objRecurrence.DailyRecurrence.Occurrence < 1000)
                                            objPattern.Occurrences = objRecurrence.DailyRecurrence.Occurrence;
                                        if ((objRecurrence.RecurrenceStartDate != DateTime.MinValue) &&
                                            (objRecurrence.RecurrenceStartDate != DateTime.MaxValue))
                                            objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                        // The end mode is chosen by the first true flag in the
                                        // order EndBy, NoEndDate, EndAfter. If none is true, the
                                        // pattern keeps whatever end kind it already had.
                                        if (objRecurrence.DailyRecurrence.EndBy == true)
                                        {
                                            if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                             (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                            {
                                                if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                                (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                                {
                                                    // When the end equals the start to the tick, one
                                                    // millisecond is added so the end falls after the
                                                    // start. For example, a start and end both at
                                                    // midnight produce an end of midnight plus 1 ms.
                                                    if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                        objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                    else
                                                        objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }
                                        else if (objRecurrence.DailyRecurrence.NoEndDate == true)
                                        {
                                            objPattern.PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                                        }
                                        else if (objRecurrence.DailyRecurrence.EndAfter == true)
                                        {
                                            // EndAfter only switches the end kind; the occurrence
                                            // count comes from the Occurrences value set above,
                                            // and only when it was within 1 to 999.
                                            objPattern.PatternEndKind = rdoRecurrenceEndKind.rekOccurrences;
                                        }
                                        if (objRecurrence.DailyRecurrence.EveryWeekDay == true)
                                        {
                                            // 62 is 2+4+8+16+32, the same Monday-to-Friday mask
                                            // the yearly case uses for Weekday. It replaces
                                            // whatever mask the pattern had.
                                            objPattern.DayOfWeekMask = 62;
                                        }
                                    }
                                }
                                catch (Exception oExp)
                                {
                                }
                                // This is the same save loop as in the first branch, but it sleeps
                                // 500 ms. It runs even when setting the pattern threw.
                                while (m_blnDiskFull != true)
                                {
                                    try
                                    {
                                        objRdoAppointmentItem.Save();
                                        blnSaved = true;
                                        break;
                                    }
                                    catch (Exception oExp)
                                    {
                                        if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                        {
                                            RaiseOnExportDriveFull();
                                            if (m_blnDiskFull == true)
                                            {
                                                if (m_PauseCurrentOperation == true)
                                                {
                                                    DiskFullContinue = false;
                                                    break;
                                                }
                                                System.Threading.Thread.Sleep(500);
                                                m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                                continue;
                                            }
                                        }
                                        m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                                        blnSaved = false;
                                        break;
                                    }
                                }
                                break;

                            // Unlike the daily case, the setters here have no local try. An
                            // exception goes to the outer catch, skips the save, and the method
                            // returns false; a null WeeklyRecurrence still reaches the save below.
                            case RecType.rtWeekly:

                                if (null != objAppointmentItem.RecurrenceObject.WeeklyRecurrence)
                                {
                                    objPattern.RecurrenceType = rdoRecurrenceType.rrWeekly;

                                    if (objRecurrence.WeeklyRecurrence.Interval > 0)
                                        objPattern.Interval = objRecurrence.WeeklyRecurrence.Interval;
                                    if (objRecurrence.WeeklyRecurrence.Occurrence > 0 && objRecurrence.WeeklyRecurrence.Occurrence < 1000)
                                        objPattern.Occurrences = (objRecurrence.WeeklyRecurrence.Occurrence);
                                    if ((objRecurrence.RecurrenceStartDate != DateTime.MinValue) &&
                                        (objRecurrence.RecurrenceStartDate != DateTime.MaxValue))
                                        objPattern.PatternStartDate = (objRecurrence.RecurrenceStartDate);
                                    // Any valid RecurrenceEndDate is applied here before the
                                    // end-mode flags are examined. EndBy then writes the same
                                    // value again, while NoEndDate or EndAfter set PatternEndKind
                                    // after it.
                                    if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                        (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                    {
                                        if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                            objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                        else
                                            objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                    }

                                    if (objRecurrence.WeeklyRecurrence.EndBy == true)
                                    {
                                        if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                            (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                        {
                                            if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                            else
                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                        }
                                    }
                                    else if (objRecurrence.WeeklyRecurrence.NoEndDate == true)
                                    {
                                        objPattern.PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                                    }
                                    else if (objRecurrence.WeeklyRecurrence.EndAfter == true)
                                    {
                                        objPattern.PatternEndKind = rdoRecurrenceEndKind.rekOccurrences;
                                    }
                                    // When WeekDaysInNumber is in 1 to 127, it is used directly as
                                    // the bit mask. That range covers the seven day bits the
                                    // yearly case maps, from Sunday 1 to Saturday 64; 0, or 128
                                    // and above, leaves the mask unchanged.
                                    if (objRecurrence.WeeklyRecurrence.WeekDaysInNumber > 0 && objRecurrence.WeeklyRecurrence.WeekDaysInNumber < 128)
                                        objPattern.DayOfWeekMask = objRecurrence.WeeklyRecurrence.WeekDaysInNumber;
                                }
                                // The weekly save loop sits outside the null check, so the item is
                                // saved whether or not WeeklyRecurrence was present.
                                while (m_blnDiskFull != true)
                                {
                                    try
                                    {
                                        objRdoAppointmentItem.Save();
                                        blnSaved = true;
                                        break;
                                    }
                                    catch (Exception oExp)
                                    {
                                        if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                        {
                                            RaiseOnExportDriveFull();
                                            if (m_blnDiskFull == true)
                                            {
                                                if (m_PauseCurrentOperation == true)
                                                {
                                                    DiskFullContinue = false;
                                                    break;
                                                }
                                                System.Threading.Thread.Sleep(500);
                                                m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                                continue;
                                            }
                                        }
                                        m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                                        blnSaved = false;
                                        break;
                                    }
                                }
                                break;

                            case RecType.rtMonthly:
                                // If MonthlyRecurrence is null, nothing in this case runs, the
                                // save included, so the method returns false. The daily and weekly
                                // cases save even when their sub-object is null.
                                if (null != objAppointmentItem.RecurrenceObject.MonthlyRecurrence)
                                {
                                    // RecSubType EveryDay selects a fixed day of the month
                                    // (rrMonthly). Any other subtype takes the relative form,
                                    // rrMonthNth, built from the Instance and day-mask values set
                                    // below.
                                    if (objRecurrence.MonthlyRecurrence.RecSubType == RecSubType.EveryDay)
                                    {
                                        objPattern.RecurrenceType = rdoRecurrenceType.rrMonthly;
                                        // In this subtype, DayOfMonth, Interval and Occurrences
                                        // are copied without the range checks used elsewhere.
                                        // Because there is no local try, a conversion or setter
                                        // failure reaches the outer catch and the item is not
                                        // saved.
                                        objPattern.DayOfMonth = Convert.ToInt32(objRecurrence.MonthlyRecurrence.DayOfMonth);
                                        objPattern.Interval = objRecurrence.MonthlyRecurrence.Interval;
                                        objPattern.Occurrences = objRecurrence.MonthlyRecurrence.Occurrence;
                                        if ((objRecurrence.RecurrenceStartDate != DateTime.MinValue) &&
                                            (objRecurrence.RecurrenceStartDate != DateTime.MaxValue))
                                            objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                        // Only NoEndDate is consulted here, not EndBy or EndAfter.
                                        // False applies a valid end date (with the same 1 ms bump
                                        // when it equals the start); true sets the pattern's
                                        // NoEndDate.
                                        if (objRecurrence.MonthlyRecurrence.NoEndDate == false)
                                        {
                                            if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                                (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                            {
                                                if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                    objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                else
                                                    objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                            }
                                        }
                                        else
                                        {
                                            objPattern.NoEndDate = true;
                                        }
                                        // The save loop is inside the EveryDay branch, so it runs
                                        // only for a fixed-day monthly pattern.
                                        while (m_blnDiskFull != true)
                                        {
                                            try
                                            {
                                                objRdoAppointmentItem.Save();
                                                blnSaved = true;
                                                break;
                                            }
                                            catch (Exception oExp)
                                            {
                                                if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                                {
                                                    RaiseOnExportDriveFull();
                                                    if (m_blnDiskFull == true)
                                                    {
                                                        if (m_PauseCurrentOperation == true)
                                                        {
                                                            DiskFullContinue = false;
                                                            break;
                                                        }
                                                        System.Threading.Thread.Sleep(500);
                                                        m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                                        continue;
                                                    }
                                                }
                                                m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                                                blnSaved = false;
                                                break;
                                            }
                                        }
                                    }
                                    else//relative date
                                    {
                                        // Everything in the relative form, the save loop included,
                                        // is wrapped in a try that logs failures with a separate
                                        // "(relative)" message and returns false.
                                        try
                                        {
                                            objPattern.RecurrenceType = rdoRecurrenceType.rrMonthNth;

                                            if (objRecurrence.MonthlyRecurrence.Interval > 0)
                                                objPattern.Interval = objRecurrence.MonthlyRecurrence.Interval;
                                            if (objRecurrence.MonthlyRecurrence.Occurrence > 0 && objRecurrence.MonthlyRecurrence.Occurrence < 1000)
                                                objPattern.Occurrences = objRecurrence.MonthlyRecurrence.Occurrence;
                                            if ((objRecurrence.RecurrenceStartDate != DateTime.MinValue) &&
                                                (objRecurrence.RecurrenceStartDate != DateTime.MaxValue))
                                                objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;

                                            if (objRecurrence.MonthlyRecurrence.EndBy == true)
                                            {
                                                if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                                    (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                                {
                                                    if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                        objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                    else
                                                        objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                }
                                            }
                                            else if (objRecurrence.MonthlyRecurrence.NoEndDate == true)
                                            {
                                                objPattern.PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                                            }
                                            else if (objRecurrence.MonthlyRecurrence.EndAfter == true)
                                            {
                                                objPattern.PatternEndKind = rdoRecurrenceEndKind.rekOccurrences;
                                            }
                                            // The mask rule is the same as in the weekly case:
                                            // values 1 to 127 are used as the day bits, anything
                                            // else leaves the mask unchanged.
                                            if (objRecurrence.MonthlyRecurrence.WeekDaysInNumber > 0 && objRecurrence.MonthlyRecurrence.WeekDaysInNumber < 128)
                                                objPattern.DayOfWeekMask = objRecurrence.MonthlyRecurrence.WeekDaysInNumber;

                                            // Week values 1 to 5 become the pattern's Instance; 0
                                            // or 6 and above leave it unchanged.
                                            if (objRecurrence.MonthlyRecurrence.Week > 0 && objRecurrence.MonthlyRecurrence.Week < 6)
                                                objPattern.Instance = objRecurrence.MonthlyRecurrence.Week;

                                            while (m_blnDiskFull != true)
                                            {
                                                try
                                                {
                                                    objRdoAppointmentItem.Save();
                                                    blnSaved = true;
                                                    break;
                                                }
                                                catch (Exception oExp)
                                                {
                                                    if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                                    {
                                                        RaiseOnExportDriveFull();
                                                        if (m_blnDiskFull == true)
                                                        {
                                                            if (m_PauseCurrentOperation == true)
                                                            {
                                                                DiskFullContinue = false;
                                                                break;
                                                            }
                                                            System.Threading.Thread.Sleep(500);
                                                            m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                                            continue;
                                                        }
                                                    }
                                                    m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                                                    blnSaved = false;
                                                    break;
                                                }
                                            }
                                        }
                                        catch (Exception oExp)
                                        {
                                            m_objLogFile.LogError("RedemptionWriter", strMethodName, string.Concat(" Exception(relative) :", oExp)); 
                                        }
                                    }
                                }
                                break;

                            case RecType.rtYearly:
                                // If YearlyRecurrence is null, nothing in this case runs, the save
                                // included, so the method returns false.
                                if (null != objAppointmentItem.RecurrenceObject.YearlyRecurrence)
                                {

                                    // rrYearly is set first and is replaced by rrYearNth further
                                    // down when the subtype is not EveryDay. The interval,
                                    // occurrence and end-mode handling in between applies to both
                                    // forms.
                                    objPattern.RecurrenceType = rdoRecurrenceType.rrYearly;
 
                                    if (objRecurrence.YearlyRecurrence.Interval > 0)
                                        objPattern.Interval = objRecurrence.YearlyRecurrence.Interval;
                                    // Here Occurrences is accepted only from 1 to 127, a narrower
                                    // range than the 1 to 999 used by the other cases.
                                    if (objRecurrence.YearlyRecurrence.Occurrence > 0 && objRecurrence.YearlyRecurrence.Occurrence < 128)
                                        objPattern.Occurrences = objRecurrence.YearlyRecurrence.Occurrence;
                                    if ((objRecurrence.RecurrenceStartDate != DateTime.MinValue) &&
                                        (objRecurrence.RecurrenceStartDate != DateTime.MaxValue))
                                        objPattern.PatternStartDate = objRecurrence.RecurrenceStartDate;

                                    if (objRecurrence.YearlyRecurrence.EndBy == true)
                                    {
                                        if ((objRecurrence.RecurrenceEndDate != DateTime.MinValue) &&
                                            (objRecurrence.RecurrenceEndDate != DateTime.MaxValue))
                                        {
                                            if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                            else
                                                objPattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                        }
                                    }
                                    else if (objRecurrence.YearlyRecurrence.NoEndDate == true)
                                    {
                                        objPattern.PatternEndKind = rdoRecurrenceEndKind.rekNoEndDate;
                                    }
                                    else if (objRecurrence.YearlyRecurrence.EndAfter == true)
                                    {
                                        objPattern.PatternEndKind = rdoRecurrenceEndKind.rekOccurrences;
                                    }
                                    // The EveryDay subtype keeps rrYearly and adds only
                                    // MonthOfYear, taken as the enum's numeric value.
                                    if (objRecurrence.YearlyRecurrence.RecSubType == RecSubType.EveryDay)
                                    {
                                        objPattern.RecurrenceType = rdoRecurrenceType.rrYearly;
                                        objPattern.MonthOfYear = (int)objRecurrence.YearlyRecurrence.MonthOfYearEnum;
                                    }
                                    else
                                    {
                                        // First to Fourth map to Instance 1 to 4, and Last maps to
                                        // 5. A WeekEnum value not listed keeps the starting value
                                        // of 1.
                                        int nInstance = 1;
                                        objPattern.RecurrenceType = rdoRecurrenceType.rrYearNth;
                                        switch (objRecurrence.YearlyRecurrence.WeekEnum)
                                        {
                                            case Weeks.First:
                                                nInstance = 1;
                                                break;
                                            case Weeks.Second:
                                                nInstance = 2;
                                                break;
                                            case Weeks.Third:
                                                nInstance = 3;
                                                break;
                                            case Weeks.Fourth:
                                                nInstance = 4;
                                                break;
                                            case Weeks.Last:
                                                nInstance = 5;
                                                break;
                                            default:
                                                break;
                                        }
                                        objPattern.Instance = Convert.ToInt32(nInstance);

                                        // The day bits are Sunday 1, Monday 2, Tuesday 4,
                                        // Wednesday 8, Thursday 16, Friday 32 and Saturday 64.
                                        // Weekday is 62 (2+4+8+16+32), WeekendDay is 65 (1+64) and
                                        // Everyday is 127 (all seven bits). A value not listed
                                        // leaves the mask as it was.
                                        switch (objRecurrence.YearlyRecurrence.WeekDaysEnum)
                                        {
                                            case WeekDays.Monday:
                                                objPattern.DayOfWeekMask = 2;
                                                break;
                                            case WeekDays.Tuesday:
                                                objPattern.DayOfWeekMask = 4;
                                                break;
                                            case WeekDays.Wednesday:
                                                objPattern.DayOfWeekMask = 8;
                                                break;
                                            case WeekDays.Thursday:
                                                objPattern.DayOfWeekMask = 16;
                                                break;
                                            case WeekDays.Friday:
                                                objPattern.DayOfWeekMask = 32;
                                                break;
                                            case WeekDays.Saturday:
                                                objPattern.DayOfWeekMask = 64;
                                                break;
                                            case WeekDays.Sunday:
                                                objPattern.DayOfWeekMask = 1;
                                                break;
                                            case WeekDays.Weekday:
                                                objPattern.DayOfWeekMask = 62;
                                                break;
                                            case WeekDays.WeekendDay:
                                                objPattern.DayOfWeekMask = 65;
                                                break;
                                            case WeekDays.Everyday:
                                                objPattern.DayOfWeekMask = 127;
                                                break;
                                        }
                                    }
                                    // The yearly save loop is inside the null check, so it runs
                                    // only when YearlyRecurrence was present.
                                    while (m_blnDiskFull != true)
                                    {
                                        try
                                        {
                                            objRdoAppointmentItem.Save();
                                            blnSaved = true;
                                            break;
                                        }
                                        catch (Exception oExp)
                                        {
                                            if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                            {
                                                RaiseOnExportDriveFull();
                                                if (m_blnDiskFull == true)
                                                {
                                                    if (m_PauseCurrentOperation == true)
                                                    {
                                                        DiskFullContinue = false;
                                                        break;
                                                    }
                                                    System.Threading.Thread.Sleep(500);
                                                    m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                                    continue;
                                                }
                                            }
                                            m_objLogFile.LogError("RedemptionWriter", strMethodName,oExp); 
                                            blnSaved = false;
                                            break;
                                        }
                                    }
                                }
                                break;
                        }
                        // The pattern is released after the switch whichever case ran. This
                        // release is reached only when no exception escaped the switch.
                        if (null != objPattern)
                        {
                            Marshal.ReleaseComObject(objPattern);
                            objPattern = null;
                        }
                    }
                    else
                    {
                        // A recurring item with neither RecurrenceState nor RecurrenceObject is
                        // saved as it is, with no recurrence data copied.
                        while (m_blnDiskFull != true)
                        {
                            try
                            {
                                objRdoAppointmentItem.Save();
                                blnSaved = true;
                                break;
                            }
                            catch (Exception oExp)
                            {
                                if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                {
                                    RaiseOnExportDriveFull();
                                    if (m_blnDiskFull == true)
                                    {
                                        if (m_PauseCurrentOperation == true)
                                        {
                                            DiskFullContinue = false;
                                            break;
                                        }
                                        System.Threading.Thread.Sleep(500);
                                        m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                        continue;
                                    }
                                }
                                m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                                blnSaved = false;
                                break;
                            }
                        }
                    }
                #endregion
                }
                else
                {
                    // A non-recurring item reaches this save right after its properties and
                    // attachments, with no recurrence step.
                    while (m_blnDiskFull != true)
                    {
                        try
                        {
                            objRdoAppointmentItem.Save();
                            blnSaved = true;
                            break;
                        }
                        catch (Exception oExp)
                        {
                            if (oExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                            {
                                RaiseOnExportDriveFull();
                                if (m_blnDiskFull == true)
                                {
                                    if (m_PauseCurrentOperation == true)
                                    {
                                        DiskFullContinue = false;
                                        break;
                                    }
                                    System.Threading.Thread.Sleep(500);
                                    m_objLogFile.LogInformation(" Resuming to Export after disk free operation ");
                                    continue;
                                }
                            }
                            m_objLogFile.LogError("RedemptionWriter", strMethodName, oExp); 
                            blnSaved = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception oExp)
            {
                // Any exception that no inner block handled lands here. That includes Items.Add
                // failing, the RecurrenceString write, and the unguarded weekly, monthly and
                // yearly setters; the item is reported as not saved.
                blnSaved = false;
                m_objLogFile.LogError("RedemptionWriter", strMethodName, string.Concat(" Exception :", oExp)); 
            }
            finally
            {
                // The new item is released on every path. The folder released next is the caller's
                // own p_RdoFolder reference.
                if (null != objRdoAppointmentItem)
                {
                    Marshal.ReleaseComObject(objRdoAppointmentItem);
                    objRdoAppointmentItem = null;
                }
                if (null != objRdoFolder)
                {
                    Marshal.ReleaseComObject(objRdoFolder);
                    objRdoFolder = null;
                }
            }
            return blnSaved;

        }
    }
}
