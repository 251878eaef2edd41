/*
 * Copies one appointment from the program's own AppointmentItem model onto a Redemption
 * RDOAppointmentItem that the caller has already created. The work runs in a fixed order.
 * Attachments are written first through temporary files or the class's embedded-message helper.
 * Plain properties are copied next, then recipients are added and resolved, and last come several
 * MAPI named properties set through set_Fields. Most fields are copied only when the source holds
 * a value that counts as set: a non-empty string, a true flag, a number in range, or a date other
 * than the 1/1/4500 value. Failures are logged through m_objLogFile or silently skipped, so the
 * conversion keeps going on partial data.
 */
using System;
using System.IO;
using System.Security;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Redemption;
using TORTEZA.SysMessagingItems;
using System.Windows.Forms;
using Logger;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Fills rdoAppObj in place from apptItem. The target is not saved here; only each
        /// attachment is saved. The recipient indexing below assumes the target starts with no
        /// recipients, so this is meant for a freshly created item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AppointmentItemToRDOAppt(AppointmentItem apptItem, ref RDOAppointmentItem rdoAppObj)
        {
            // False is returned only for a null argument. Every other path reaches the final
            // return true, even when exceptions were caught and logged along the way.
            if (null == apptItem || null == rdoAppObj) return false;
            #region RDOAppointmentItem specific Properties
            try
            {
                // Set on every call, whatever the source says, so the target is always marked as a
                // meeting.
                rdoAppObj.MeetingStatus = rdoMeetingStatus.olMeeting;
                // Boolean flags are copied only when true, so a false source value leaves the
                // target's own default in place rather than writing false.
                if (apptItem.AllDayEvent) rdoAppObj.AllDayEvent = apptItem.AllDayEvent;
                if (apptItem.AlternateRecipientAllowed) rdoAppObj.AlternateRecipientAllowed = apptItem.AlternateRecipientAllowed;

                #region attachment loop
                // A null or empty attachment collection skips the whole block, including the
                // all-hidden check after the loop.
                if (null != apptItem.Attachments && apptItem.Attachments.Count > 0)
                {
                    RDOAttachment rAppAttchmt = null;
                    RDOAttachments rAppAttchmts = null;
                    // Counts the attachments marked hidden as inline images. It is compared with
                    // the total after the loop.
                    int hiddenAttachments = 0;
                    // Declared outside the loop and passed into SaveAttachToFile on each pass. The
                    // finally block deletes whatever file it names before the next attachment.
                    string tempPath = string.Empty;
                    foreach (TORTEZA.SysMessagingItems.Attachment attch in apptItem.Attachments)
                    {
                        try
                        {

                            // A plain attachment with no byte content has nothing to write and is
                            // skipped. The finally block still runs for it.
                            if (!attch.IsEmbeded && null == attch.AsArray)
                            {
                                continue;
                            }

                            if (attch.IsEmbeded && null != attch.EmbeddedMessage)
                            {
                                // The helper takes the item as a ref object, so the typed
                                // reference is copied into an object local for the call.
                                object rdoItemObj = rdoAppObj;
                                // Embedded messages are handed to the shared helper with a type
                                // string naming the source item kind. The helper may return the
                                // created attachment through rAppAttchmt, which the finally block
                                // then releases.
                                MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.appointmentitem", ref rdoItemObj, ref rAppAttchmt, attch);
                                continue;
                            }

                            // Writes the attachment bytes to a temporary file, because Add below
                            // takes a file path rather than the data itself.
                            tempPath = SaveAttachToFile(tempPath, attch);
                            rAppAttchmts = rdoAppObj.Attachments;
                            // olByValue copies the file's contents into the item. Position and
                            // FileName come straight from the source attachment.
                            rAppAttchmt = rAppAttchmts.Add(tempPath, rdoAttachmentType.olByValue, attch.Position, attch.FileName);
                            // Only attachments with a content ID can be inline images. Ones
                            // without it are always saved as visible attachments.
                            if (!string.IsNullOrEmpty(attch.ContentID))
                            {
                                rAppAttchmt.set_Fields(0x3712001E, attch.ContentID);
                                //Avoid HTML attachment where in the inline image won't be shown as attachment
                                if (null == apptItem.HTMLBody || (null != apptItem.HTMLBody && apptItem.HTMLBody.IndexOf(attch.ContentID) != -1))
                                {
                                    // For example, with HTMLBody containing "cid:img1" and
                                    // ContentID "img1", the attachment is hidden and counted. A
                                    // null HTMLBody hides it too.
                                    rAppAttchmt.Hidden = true;
                                    hiddenAttachments++;
                                }
                            }
                            // Saved per attachment, so earlier attachments stay written even if a
                            // later one throws.
                            rAppAttchmt.Save();
                        }
                        catch (Exception ex2)
                        {
                            // A failure is logged and affects only this attachment. The loop
                            // continues with the next one.
                            m_objLogFile.LogInformation("In Attachment loop");
                            m_objLogFile.LogInformation(ex2.Message);
                            m_objLogFile.LogInformation(ex2.StackTrace);
                        }
                        finally
                        {
                            // The finally block also runs after each continue. COM references from
                            // Add or from the embedded helper are therefore released every
                            // iteration, and nulled so the next pass starts clean.
                            if (null != rAppAttchmt)
                                Marshal.ReleaseComObject(rAppAttchmt);
                            if (null != rAppAttchmts)
                                Marshal.ReleaseComObject(rAppAttchmts);
                            rAppAttchmts = null;
                            rAppAttchmt = null;
                            // The temporary file is removed whether Add succeeded or not, so no
                            // temp file outlives its iteration.
                            if (!string.IsNullOrEmpty(tempPath) && File.Exists(tempPath))
                                File.Delete(tempPath);
                        }
                    }
                    // Skipped and embedded attachments are never counted. For example, 3
                    // attachments that are all hidden give 3 == 3 and the flag is set. If one of 3
                    // is embedded, the count is 2 and the flag is left alone.
                    try
                    {
                        //if all the attachments are hidden attachments, then the message itself contains inline
                        if (hiddenAttachments == apptItem.Attachments.Count)
                            rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B", true);
                    }
                    catch (Exception e)
                    { }
                }
                #endregion

                // From here to the extended properties, the assignments share the outer try. One
                // property that throws skips all the later ones, including recipients, reminders
                // and the named properties.
                if (apptItem.AutoForwarded) rdoAppObj.AutoForwarded = apptItem.AutoForwarded;
                if (!string.IsNullOrEmpty(apptItem.BillingInformation)) rdoAppObj.BillingInformation = apptItem.BillingInformation;
                if (!string.IsNullOrEmpty(apptItem.Body)) rdoAppObj.Body = apptItem.Body;
                // Only 1 through 3 are copied. A value of 0 or any out-of-range value leaves the
                // target's default format.
                if (apptItem.BodyFormat > 0 && apptItem.BodyFormat < 4) rdoAppObj.BodyFormat = apptItem.BodyFormat;
                // The same 1 to 3 window applies here before the cast to the Redemption enum. A 0
                // is not copied.
                if (apptItem.BusyStatus > 0 && apptItem.BusyStatus < 4) rdoAppObj.BusyStatus = (rdoBusyStatus)apptItem.BusyStatus;
                if (!string.IsNullOrEmpty(apptItem.Categories)) rdoAppObj.Categories = apptItem.Categories;
                if (!string.IsNullOrEmpty(apptItem.Companies)) rdoAppObj.Companies = apptItem.Companies;
                if (apptItem.ConferenceServerAllowExternal) rdoAppObj.ConferenceServerAllowExternal = apptItem.ConferenceServerAllowExternal;
                if (!string.IsNullOrEmpty(apptItem.ConferenceServerPassword)) rdoAppObj.ConferenceServerPassword = apptItem.ConferenceServerPassword;
                if (!string.IsNullOrEmpty(apptItem.ConversationTopic)) rdoAppObj.ConversationTopic = apptItem.ConversationTopic;
                // A date equal to 1/1/4500 is treated as unset and left off the target. Every
                // later date field uses the same test.
                if (apptItem.DeferredDeliveryTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.DeferredDeliveryTime = apptItem.DeferredDeliveryTime;
                if (apptItem.DeleteAfterSubmit) rdoAppObj.DeleteAfterSubmit = apptItem.DeleteAfterSubmit;
                if (apptItem.DownloadPictures) rdoAppObj.DownloadPictures = apptItem.DownloadPictures;
                if (apptItem.ExpiryTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.ExpiryTime = apptItem.ExpiryTime;
                if (apptItem.FlagDueBy != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.FlagDueBy = apptItem.FlagDueBy;
                // Only icon values 1 through 6 are copied. FlagStatus below accepts any positive
                // value.
                if (apptItem.FlagIcon > 0 && apptItem.FlagIcon <= 6) rdoAppObj.FlagIcon = apptItem.FlagIcon;
                if (!string.IsNullOrEmpty(apptItem.FlagRequest)) rdoAppObj.FlagRequest = apptItem.FlagRequest;
                if (apptItem.FlagStatus > 0) rdoAppObj.FlagStatus = apptItem.FlagStatus;
                if (apptItem.ForceUpdateToAllAttendees) rdoAppObj.ForceUpdateToAllAttendees = apptItem.ForceUpdateToAllAttendees;
                if (!string.IsNullOrEmpty(apptItem.GlobalAppointmentID)) rdoAppObj.GlobalAppointmentID = apptItem.GlobalAppointmentID;
                if (apptItem.HidePaperClip) rdoAppObj.HidePaperClip = apptItem.HidePaperClip;
                if (!string.IsNullOrEmpty(apptItem.HTMLBody)) rdoAppObj.HTMLBody = apptItem.HTMLBody;
                // Importance accepts 0 through 2, so 0 is copied here, unlike the 1-based ranges
                // above.
                if (apptItem.Importance >= 0 && apptItem.Importance <= 2) rdoAppObj.Importance = apptItem.Importance;
                // Any positive codepage is copied without further range checking.
                if (apptItem.InternetCodepage > 0) rdoAppObj.InternetCodepage = apptItem.InternetCodepage;
                if (apptItem.IsOnlineMeeting) rdoAppObj.IsOnlineMeeting = apptItem.IsOnlineMeeting;
                if (!string.IsNullOrEmpty(apptItem.Location)) rdoAppObj.Location = apptItem.Location;
                if (!string.IsNullOrEmpty(apptItem.MeetingWorkspaceURL)) rdoAppObj.MeetingWorkspaceURL = apptItem.MeetingWorkspaceURL;
                // Whatever the source holds, the target ends up with the class IPM.Appointment. An
                // exact match is copied, and anything else, including null, is replaced with the
                // same string.
                if (!string.IsNullOrEmpty(apptItem.MessageClass) && "IPM.Appointment" == apptItem.MessageClass) rdoAppObj.MessageClass = apptItem.MessageClass;
                else rdoAppObj.MessageClass = "IPM.Appointment";
                if (!string.IsNullOrEmpty(apptItem.Mileage)) rdoAppObj.Mileage = apptItem.Mileage;
                if (apptItem.NetMeetingAutoStart) rdoAppObj.NetMeetingAutoStart = apptItem.NetMeetingAutoStart;
                if (!string.IsNullOrEmpty(apptItem.NetMeetingDocPathName)) rdoAppObj.NetMeetingDocPathName = apptItem.NetMeetingDocPathName;
                if (!string.IsNullOrEmpty(apptItem.NetMeetingOrganizerAlias)) rdoAppObj.NetMeetingOrganizerAlias = apptItem.NetMeetingOrganizerAlias;
                if (!string.IsNullOrEmpty(apptItem.NetMeetingServer)) rdoAppObj.NetMeetingServer = apptItem.NetMeetingServer;
                if (!string.IsNullOrEmpty(apptItem.NetShowURL)) rdoAppObj.NetShowURL = apptItem.NetShowURL;
                if (apptItem.NoAging) rdoAppObj.NoAging = apptItem.NoAging;
                if (apptItem.OriginatorDeliveryReportRequested) rdoAppObj.OriginatorDeliveryReportRequested = apptItem.OriginatorDeliveryReportRequested;
                if (apptItem.ReadReceiptRequested) rdoAppObj.ReadReceiptRequested = apptItem.ReadReceiptRequested;
                if (!string.IsNullOrEmpty(apptItem.ReceivedByName)) rdoAppObj.ReceivedByName = apptItem.ReceivedByName;
                if (!string.IsNullOrEmpty(apptItem.ReceivedOnBehalfOfName)) rdoAppObj.ReceivedOnBehalfOfName = apptItem.ReceivedOnBehalfOfName;
                if (apptItem.ReceivedTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.ReceivedTime = apptItem.ReceivedTime;
                if (apptItem.RecipientReassignmentProhibited) rdoAppObj.RecipientReassignmentProhibited = apptItem.RecipientReassignmentProhibited;

                // Recipients have their own try. A failure here is swallowed and the remaining
                // plain and named properties are still written.
                try
                {
                    if (null != apptItem.Recipients)
                    {
                        int j = 0;
                        Int64 tempFlgs = (Int64)0;
                        Int64 tempRcpntType = (Int64)(-1);
                        // Source entries are cast to DistListEntry. An entry of any other type
                        // throws and ends the recipient loop.
                        for (j = 0; j < apptItem.Recipients.Count; ++j)
                        {
                            DistListEntry recpnt = (DistListEntry)apptItem.Recipients[j];
                            // The flags string must parse as a 64-bit integer. A null or
                            // non-numeric value throws, which stops adding the rest and skips
                            // ResolveAll.
                            tempFlgs = Int64.Parse(recpnt.flags);
                            rdoAppObj.Recipients.Add(recpnt.Name);
                            // The Redemption collection is 1-based, so the entry just added for
                            // source index j is read back at j + 1.
                            rdoAppObj.Recipients[j + 1].Address = recpnt.EmailID;

                            // Entries with bit 0x2 set get the raw flags value written along with
                            // address, type and entry ID. These last three are written even when
                            // they are null.
                            if ((tempFlgs & 0x2) == 0x2)
                            {
                                rdoAppObj.Recipients[j + 1].set_Fields(
                                    "http://schemas.microsoft.com/mapi/proptag/0x5FFD0003",
                                    tempFlgs);
                                rdoAppObj.Recipients[j + 1].set_Fields(
                                    "http://schemas.microsoft.com/mapi/proptag/0x3003001E",
                                    recpnt.EmailID);
                                rdoAppObj.Recipients[j + 1].set_Fields(
                                    "http://schemas.microsoft.com/mapi/proptag/0x3002000A",
                                    recpnt.Type);
                                rdoAppObj.Recipients[j + 1].set_Fields(
                                    "http://schemas.microsoft.com/mapi/proptag/0x5FF70102",
                                    recpnt.EntryID);
                            }
                            else
                            {
                                // Other entries get a type from attendee lists, checked in order:
                                // required gives 1, optional gives 2, resources gives 3. A match
                                // is any occurrence of the name within the list string.
                                if (null != apptItem.RequiredAttendees && apptItem.RequiredAttendees.IndexOf(recpnt.Name) != -1) tempRcpntType = 1;
                                else if (null != apptItem.OptionalAttendees && apptItem.OptionalAttendees.IndexOf(recpnt.Name) != -1) tempRcpntType = 2;
                                else if (null != apptItem.Resources && apptItem.Resources.IndexOf(recpnt.Name) != -1) tempRcpntType = 3;

                                rdoAppObj.Recipients[j + 1].set_Fields(
                                    "http://schemas.microsoft.com/mapi/proptag/0x0C150003",
                                    tempRcpntType);

                                // On this branch each of address, type and entry ID is written
                                // only when it is non-null.
                                if (null != recpnt.EmailID)
                                    rdoAppObj.Recipients[j + 1].set_Fields(
                                        "http://schemas.microsoft.com/mapi/proptag/0x3003001E",
                                        recpnt.EmailID);
                                if (null != recpnt.Type)
                                    rdoAppObj.Recipients[j + 1].set_Fields(
                                        "http://schemas.microsoft.com/mapi/proptag/0x3002000A",
                                        recpnt.Type);
                                if (null != recpnt.EntryID)
                                    rdoAppObj.Recipients[j + 1].set_Fields(
                                        "http://schemas.microsoft.com/mapi/proptag/0x5FF70102",
                                        recpnt.EntryID);
                            }
                        }
                        // Resolution runs once, after every recipient has been added and given its
                        // properties.
                        rdoAppObj.Recipients.ResolveAll(false, null);
                    }
                }
                catch (Exception e) { }

                // A reminder lead time of 0 or less is not copied.
                if (apptItem.ReminderMinutesBeforeStart > 0) rdoAppObj.ReminderMinutesBeforeStart = apptItem.ReminderMinutesBeforeStart;
                if (apptItem.ReminderOverrideDefault) rdoAppObj.ReminderOverrideDefault = apptItem.ReminderOverrideDefault;
                if (apptItem.ReminderPlaySound) rdoAppObj.ReminderPlaySound = apptItem.ReminderPlaySound;
                // ReminderSet is written both ways, so the target's reminder state always matches
                // the source.
                if (apptItem.ReminderSet) rdoAppObj.ReminderSet = true;
                else rdoAppObj.ReminderSet = false;
                if (!string.IsNullOrEmpty(apptItem.ReminderSoundFile)) rdoAppObj.ReminderSoundFile = apptItem.ReminderSoundFile;
                if (apptItem.ReminderTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.ReminderTime = apptItem.ReminderTime;
                if (apptItem.ReplyTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.ReplyTime = apptItem.ReplyTime;
                if (apptItem.ResponseRequested) rdoAppObj.ResponseRequested = apptItem.ResponseRequested;
                if (!string.IsNullOrEmpty(apptItem.RTFBody)) rdoAppObj.RTFBody = apptItem.RTFBody;
                if (apptItem.SendAsICal) rdoAppObj.SendAsICal = apptItem.SendAsICal;
                // The sender address is written both through the Redemption property and directly
                // by MAPI tag. The tag value is read back from the target after assignment.
                if (!string.IsNullOrEmpty(apptItem.SenderEmailAddress))
                {
                    rdoAppObj.SenderEmailAddress = apptItem.SenderEmailAddress;
                    rdoAppObj.set_Fields(
                        "http://schemas.microsoft.com/mapi/proptag/0x0C1F001E",
                        rdoAppObj.SenderEmailAddress);
                }
                if (!string.IsNullOrEmpty(apptItem.SenderEmailType)) rdoAppObj.SenderEmailType = apptItem.SenderEmailType;
                if (!string.IsNullOrEmpty(apptItem.SenderEntryID)) rdoAppObj.SenderEntryID = apptItem.SenderEntryID;
                // The display name follows the same pattern: the Redemption property first, then
                // the MAPI tag set from the value just stored.
                if (!string.IsNullOrEmpty(apptItem.SenderName))
                {
                    rdoAppObj.SenderName = apptItem.SenderName;
                    rdoAppObj.set_Fields(
                        "http://schemas.microsoft.com/mapi/proptag/0x0C1A001E",
                        rdoAppObj.SenderName);
                }
                // Sensitivity accepts 0 through 3, and any other value leaves the target's
                // default.
                if (apptItem.Sensitivity >= 0 && apptItem.Sensitivity < 4) rdoAppObj.Sensitivity = apptItem.Sensitivity;
                if (apptItem.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.SentOn = apptItem.SentOn;
                if (!string.IsNullOrEmpty(apptItem.SentOnBehalfOfEmailAddress)) rdoAppObj.SentOnBehalfOfEmailAddress = apptItem.SentOnBehalfOfEmailAddress;
                if (!string.IsNullOrEmpty(apptItem.SentOnBehalfOfEmailType)) rdoAppObj.SentOnBehalfOfEmailType = apptItem.SentOnBehalfOfEmailType;
                if (!string.IsNullOrEmpty(apptItem.SentOnBehalfOfEntryID)) rdoAppObj.SentOnBehalfOfEntryID = apptItem.SentOnBehalfOfEntryID;
                if (!string.IsNullOrEmpty(apptItem.SentOnBehalfOfName)) rdoAppObj.SentOnBehalfOfName = apptItem.SentOnBehalfOfName;
                // Duration is copied only when positive. Start and End below are each copied
                // separately when not the 1/1/4500 value.
                if (apptItem.Duration > 0) rdoAppObj.Duration = apptItem.Duration;
                if (apptItem.Start != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.Start = apptItem.Start;
                if (apptItem.End != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.End = apptItem.End;
                if (!string.IsNullOrEmpty(apptItem.Subject)) rdoAppObj.Subject = apptItem.Subject;
                // UnRead is always copied, false included, unlike most booleans here.
                rdoAppObj.UnRead = apptItem.UnRead;
                if (!string.IsNullOrEmpty(apptItem.VotingOptions)) rdoAppObj.VotingOptions = apptItem.VotingOptions;
                if (!string.IsNullOrEmpty(apptItem.VotingResponse)) rdoAppObj.VotingResponse = apptItem.VotingResponse;

                //if important or sensitive flags are set, then need to set the flag field
                rdoAppObj.set_Fields(0x0E070003, (long)apptItem.Flags);

                
                #region Set X-Headers as Extended Properties
                // Each named property sits in its own try, so one property that fails to set does
                // not stop the rest.
                try
                {
                    if (apptItem.MeetingRequestWasSent) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8229000B", apptItem.MeetingRequestWasSent);
                }
                catch (Exception e) { }
                try
                {
                    // Only color values 1 through 10 are written. The busy status below accepts 1
                    // through 4, a wider range than BusyStatus above.
                    if (apptItem.ApptColor > 0 && apptItem.ApptColor <= 10) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82140003", apptItem.ApptColor);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.IntendedBusyStatus > 0 && apptItem.IntendedBusyStatus <= 4) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82240003", apptItem.IntendedBusyStatus);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.ApptCounterProposalDuration > 0) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82560003", apptItem.ApptCounterProposalDuration);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.ApptAuxFlags > 0) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82070003", apptItem.ApptAuxFlags);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.ApptCounterProposal) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8257000B", apptItem.ApptCounterProposal);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.ApptProposalNum > 0) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82590003", apptItem.ApptProposalNum);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.AllowNewTimeProposal) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/825A000B", apptItem.AllowNewTimeProposal);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.IsRecurring) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8223000B", apptItem.IsRecurring);
                }
                catch (Exception e) { }
                try
                {
                    // Recurrence type, pattern string and state are each written independently
                    // when present. None of them depends on IsRecurring being true.
                    if (apptItem.RecurrenceType > 0) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82310003", apptItem.RecurrenceType);
                }
                catch (Exception e) { }
                try
                {
                    if (!string.IsNullOrEmpty(apptItem.RecurrenceString)) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8232001F", apptItem.RecurrenceString);
                }
                catch (Exception e) { }
                try
                {
                    if (!string.IsNullOrEmpty(apptItem.RecurrenceState)) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82160102", apptItem.RecurrenceState);
                }
                catch (Exception e) { }
                try
                {
                    if (!string.IsNullOrEmpty(apptItem.TimeZone)) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8234001F", apptItem.TimeZone);
                }
                catch (Exception e) { }
                try
                {
                    // Clip start and end use the same 1/1/4500 test as the plain date fields.
                    if (apptItem.ClipStart != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82350040", apptItem.ClipStart);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.ClipEnd != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82360040", apptItem.ClipEnd);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.AutoStartWhen > 0) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82450003", apptItem.AutoStartWhen);
                }
                catch (Exception e) { }
                try
                {
                    // These named properties use a different property-set GUID from the
                    // appointment ones above.
                    if (apptItem.CommonStart != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85160040", apptItem.CommonStart);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.CommonEnd != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85170040", apptItem.CommonEnd);
                }
                catch (Exception e) { }
                try
                {
                    if (apptItem.TaskMode > 0) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85180003", apptItem.TaskMode);
                }
                catch (Exception e) { }
                try
                {
                    // The contacts string is written as given, without being split.
                    if (!string.IsNullOrEmpty(apptItem.Contacts)) rdoAppObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F", apptItem.Contacts);
                }
                catch (Exception e) { }
                #endregion

            }
            catch (Exception ex)
            {
                // Any exception that escapes the inner guards ends the copy at that point. It is
                // logged with its stack trace, and true is still returned.
                m_objLogFile.LogInformation(ex.Message);
                m_objLogFile.LogInformation(ex.StackTrace);
            }
            #endregion
            // A true result means only that both arguments were non-null, not that every property
            // was written.
            return true;
        }
    }
}
