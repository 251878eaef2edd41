/*
 * Copies a recovered note or journal item into the destination message store through Redemption,
 * and builds the folder chain that items are stored in. Each save method casts the generic item to
 * its concrete type, gets the target folder from CreateFolderIfNotPresent, adds a new item there,
 * copies properties and attachments onto it, and then saves it. The save runs inside a retry loop
 * that raises the drive-full event and tries again while DiskFullContinue holds. CreateRDOFolder
 * walks a backslash-separated path below m_RDOFolderDest, adding each segment or reusing an
 * existing one. The save methods release their COM folder and item in finally blocks, so no
 * reference outlives the call.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TORTEZA.SysMessagingItems;
using Logger;
using Redemption;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        #region SaveNotesItemToPST
        /// <summary>
        /// Saves one note item and returns true only when Save succeeded. Property copying and
        /// saving are separate stages. An exception during copying is logged, the rest of the copy
        /// block is skipped, and the partly filled item is still saved. An exception outside that
        /// block, such as a failed cast or folder lookup, is logged and the method returns false.
        /// NoInlining keeps this method as its own frame for the JIT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveNoteItemToPST(GenericMessageItem f_messageItem, string p_FolderPath)
        {
            // Passed to every LogError call so that log lines from this method can be told apart.
            string strFuncName = "SaveNoteItemToPST";
            NoteItem objSourceNoteItem = null;
            RDONoteItem objTargetRDONoteItem = null;
            RDOFolder objRDOFolder = null;
            bool bIsSuccessfull = false;

            try
            {
                // The cast throws InvalidCastException when the caller passes an item that is not
                // a NoteItem; the outer catch turns that into a false return.
                objSourceNoteItem = (NoteItem)f_messageItem;
                // Resolves the folder path to a folder in the destination store. The folder is
                // released in the finally block whether or not the item is saved.
                objRDOFolder = CreateFolderIfNotPresent(p_FolderPath);

                // Items.Add returns an object, so it is cast to RDONoteItem to reach the
                // note-specific setters such as Color, Height, Left and Top.
                objTargetRDONoteItem = (RDONoteItem)objRDOFolder.Items.Add(rdoItemType.olNoteItem);

                // A throw anywhere in this block stops the remaining copies, including
                // attachments, but the save loop below still runs on whatever was set.
                try
                {
                    objTargetRDONoteItem.AlternateRecipientAllowed = objSourceNoteItem.AlternateRecipientAllowed;
                    objTargetRDONoteItem.AutoForwarded = objSourceNoteItem.AutoForwarded;
                    objTargetRDONoteItem.BCC = objSourceNoteItem.BCC;
                    // A null subject becomes an empty string, so the target always has a Subject
                    // value assigned.
                    if (null == objSourceNoteItem.Subject)
                        objTargetRDONoteItem.Subject = string.Empty;
                    else
                        objTargetRDONoteItem.Subject = objSourceNoteItem.Subject;
                    // The body and each later body form (HTML, RTF) are only written when
                    // non-empty, so an empty source body never overwrites a value already on the
                    // new item.
                    if (!string.IsNullOrEmpty(objSourceNoteItem.Body))
                        objTargetRDONoteItem.Body = objSourceNoteItem.Body;
                    objTargetRDONoteItem.BodyFormat = objSourceNoteItem.BodyFormat;

                    // Categories gets its own try so that a failure here is logged and copying
                    // continues with the fields after it.
                    try
                    {
                        objTargetRDONoteItem.Categories = objSourceNoteItem.Categories;
                    }
                    catch (Exception ex_set_category)
                    {
                        m_objLogFile.LogError("RedemptionWriter", strFuncName, "error in setting categories", ex_set_category);
                    }
                    objTargetRDONoteItem.CC = objSourceNoteItem.CC;
                    objTargetRDONoteItem.Color = (rdoNoteColor)objSourceNoteItem.Color;
                    objTargetRDONoteItem.Companies = objSourceNoteItem.Companies;
                    // ConversationIndex failures are swallowed silently, so the copy goes on
                    // without it.
                    try
                    {
                        objTargetRDONoteItem.ConversationIndex = objSourceNoteItem.ConversationIndex;
                    }
                    catch { }
                    objTargetRDONoteItem.ConversationTopic = objSourceNoteItem.ConversationTopic;
                    // The creation time goes through the DAV:creationdate field in UTC rather than
                    // a typed property. MinValue and MaxValue are skipped, and any error is
                    // ignored.
                    try
                    {
                        //20150414:Added to handle the creation time issue for notes items
                        if (
                        (objSourceNoteItem.CreationTime != DateTime.MinValue) &&
                        (objSourceNoteItem.CreationTime != DateTime.MaxValue)
                        )
                            objTargetRDONoteItem.Fields["DAV:creationdate"] = objSourceNoteItem.CreationTime.ToUniversalTime();
                    }
                    catch { }
                    // Like the other date guards in this method, DateTime.MinValue and
                    // DateTime.MaxValue are treated as "not set" and leave the target property at
                    // its default.
                    if (
                        (objSourceNoteItem.DeferredDeliveryTime != DateTime.MinValue) &&
                        (objSourceNoteItem.DeferredDeliveryTime != DateTime.MaxValue)
                        )
                        objTargetRDONoteItem.DeferredDeliveryTime = objSourceNoteItem.DeferredDeliveryTime;
                    objTargetRDONoteItem.DownloadPictures = objSourceNoteItem.DownloadPictures;
                    if ((objSourceNoteItem.ExpiryTime != DateTime.MaxValue) && (objSourceNoteItem.ExpiryTime != DateTime.MinValue))
                        objTargetRDONoteItem.ExpiryTime = objSourceNoteItem.ExpiryTime;
                    if (
                        (objSourceNoteItem.FlagDueBy != DateTime.MinValue) &&
                        (objSourceNoteItem.FlagDueBy != DateTime.MaxValue)
                        )
                        objTargetRDONoteItem.FlagDueBy = objSourceNoteItem.FlagDueBy;
                    objTargetRDONoteItem.FlagIcon = objSourceNoteItem.FlagIcon;
                    objTargetRDONoteItem.FlagRequest = objSourceNoteItem.FlagRequest;
                    objTargetRDONoteItem.FlagStatus = objSourceNoteItem.FlagStatus;
                    objTargetRDONoteItem.Height = objSourceNoteItem.Height;
                    objTargetRDONoteItem.HidePaperClip = objSourceNoteItem.HidePaperClip;
                    if (!string.IsNullOrEmpty(objSourceNoteItem.HTMLBody))
                        objTargetRDONoteItem.HTMLBody = objSourceNoteItem.HTMLBody;
                    objTargetRDONoteItem.Importance = objSourceNoteItem.Importance;
                    objTargetRDONoteItem.InternetCodepage = objSourceNoteItem.InternetCodepage;
                    objTargetRDONoteItem.Left = objSourceNoteItem.Left;
                    objTargetRDONoteItem.Mileage = objSourceNoteItem.Mileage;
                    objTargetRDONoteItem.NoAging = objSourceNoteItem.NoAging;
                    objTargetRDONoteItem.OriginatorDeliveryReportRequested = objSourceNoteItem.OriginatorDeliveryReportRequested;
                    objTargetRDONoteItem.ReadReceiptRequested = objSourceNoteItem.ReadReceiptRequested;
                    objTargetRDONoteItem.ReceivedByEntryID = objSourceNoteItem.ReceivedByEntryID;
                    objTargetRDONoteItem.ReceivedByName = objSourceNoteItem.ReceivedByName;
                    objTargetRDONoteItem.ReceivedOnBehalfOfEntryID = objSourceNoteItem.ReceivedOnBehalfOfEntryID;
                    objTargetRDONoteItem.ReceivedOnBehalfOfName = objSourceNoteItem.ReceivedOnBehalfOfName;
                    if (
                        (objSourceNoteItem.ReceivedTime != DateTime.MaxValue) &&
                        (objSourceNoteItem.ReceivedTime != DateTime.MinValue)
                        )
                        objTargetRDONoteItem.ReceivedTime = objSourceNoteItem.ReceivedTime;
                    objTargetRDONoteItem.RecipientReassignmentProhibited = objSourceNoteItem.RecipientReassignmentProhibited;
                    // The reminder fields are only copied when the source has a reminder set. When
                    // it does not, the target keeps its defaults and ReminderSet is never
                    // assigned.
                    if (objSourceNoteItem.ReminderSet)
                    {
                        objTargetRDONoteItem.ReminderOverrideDefault = objSourceNoteItem.ReminderOverrideDefault;
                        objTargetRDONoteItem.ReminderPlaySound = objSourceNoteItem.ReminderPlaySound;
                        objTargetRDONoteItem.ReminderSet = objSourceNoteItem.ReminderSet;
                        objTargetRDONoteItem.ReminderSoundFile = objSourceNoteItem.ReminderSoundFile;
                        if (
                        (objSourceNoteItem.ReminderTime != DateTime.MinValue) &&
                        (objSourceNoteItem.ReminderTime != DateTime.MaxValue)
                        )
                            objTargetRDONoteItem.ReminderTime = objSourceNoteItem.ReminderTime;
                    }
                    // RTFBody is applied after Body and HTMLBody, so when the source has RTF
                    // content it is the last body form written before save.
                    if (!string.IsNullOrEmpty(objSourceNoteItem.RTFBody))
                        objTargetRDONoteItem.RTFBody = objSourceNoteItem.RTFBody;
                    objTargetRDONoteItem.SenderEmailAddress = objSourceNoteItem.SenderEmailAddress;
                    objTargetRDONoteItem.SenderEmailType = objSourceNoteItem.SenderEmailType;
                    objTargetRDONoteItem.SenderEntryID = objSourceNoteItem.SenderEntryID;
                    objTargetRDONoteItem.SenderName = objSourceNoteItem.SenderName;
                    objTargetRDONoteItem.Sensitivity = objSourceNoteItem.Sensitivity;
                    objTargetRDONoteItem.Sent = objSourceNoteItem.Sent;
                    if ((objSourceNoteItem.SentOn != DateTime.MaxValue) && (objSourceNoteItem.SentOn != DateTime.MinValue))
                        objTargetRDONoteItem.SentOn = objSourceNoteItem.SentOn;
                    objTargetRDONoteItem.SentOnBehalfOfEmailAddress = objSourceNoteItem.SentOnBehalfOfEmailAddress;
                    objTargetRDONoteItem.SentOnBehalfOfEmailType = objSourceNoteItem.SentOnBehalfOfEmailType;
                    objTargetRDONoteItem.SentOnBehalfOfEntryID = objSourceNoteItem.SentOnBehalfOfEntryID;
                    objTargetRDONoteItem.SentOnBehalfOfName = objSourceNoteItem.SentOnBehalfOfName;
                    objTargetRDONoteItem.Top = objSourceNoteItem.Top;
                    // The message class is forced to IPM.StickyNote whatever the source carried,
                    // so the saved item is typed as a note.
                    objTargetRDONoteItem.MessageClass = "IPM.StickyNote";
                    objTargetRDONoteItem.To = objSourceNoteItem.To;
                    objTargetRDONoteItem.UnRead = objSourceNoteItem.UnRead;
                    objTargetRDONoteItem.VotingOptions = objSourceNoteItem.VotingOptions;
                    objTargetRDONoteItem.VotingResponse = objSourceNoteItem.VotingResponse;
                    //Attachments
                    if (objSourceNoteItem.Attachments != null && objSourceNoteItem.Attachments.Count > 0)
                    {
                        // The loop index is also passed as the attachment position for plain
                        // attachments.
                        for (int index = 0; index < objSourceNoteItem.Attachments.Count; index++)
                        {
                            Attachment objAttachment = (Attachment)objSourceNoteItem.Attachments[index];
                            // Only non-null, non-embedded attachments take the temp-file route.
                            // Every other entry, including a null one, goes to the
                            // embedded-attachment branch.
                            if (objAttachment != null && !objAttachment.IsEmbeded)
                            {
                                string strSrcFilePath = m_strTempFolderPath;

                                string strTempAttSourceFileName = string.Empty;

                                // Picks the temp file name in this order: FileName, DisplayName,
                                // "Sys_Recovered" plus Extension, then plain "Sys_Recovered". For
                                // example, an attachment with no FileName, no DisplayName and
                                // Extension ".pdf" is written as Sys_Recovered.pdf.
                                if (!string.IsNullOrEmpty(objAttachment.FileName))
                                    strTempAttSourceFileName = objAttachment.FileName;
                                else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                    strTempAttSourceFileName = objAttachment.DisplayName;
                                else if (!string.IsNullOrEmpty(objAttachment.Extension))
                                    strTempAttSourceFileName = "Sys_Recovered" + objAttachment.Extension;
                                else
                                    strTempAttSourceFileName = "Sys_Recovered";

                                // The chosen name passes through removeInvalidChar before it
                                // becomes part of a file path.
                                strTempAttSourceFileName = removeInvalidChar(strTempAttSourceFileName);

                                // All three branches give the same result: the cleaned name joined
                                // to m_strTempFolderPath with the platform directory separator.
                                if (!string.IsNullOrEmpty(objAttachment.FileName))
                                    strSrcFilePath = strSrcFilePath + Path.DirectorySeparatorChar + strTempAttSourceFileName;
                                else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                    strSrcFilePath = strSrcFilePath + Path.DirectorySeparatorChar + strTempAttSourceFileName;
                                else
                                    strSrcFilePath = strSrcFilePath + Path.DirectorySeparatorChar + strTempAttSourceFileName;

                                // The attachment's raw bytes are written to the temp file, which
                                // overwrites any file already at that path. The file is then
                                // attached by path, because Attachments.Add takes a file path
                                // here.
                                byte[] btArray = objAttachment.AsArray;
                                File.WriteAllBytes(strSrcFilePath, btArray);
                                // Adds the file as an embedded copy (olByValue) at the loop index,
                                // with the source FileName as the display name. That name may be
                                // empty when the temp name came from a fallback.
                                objTargetRDONoteItem.Attachments.Add(strSrcFilePath, rdoAttachmentType.olByValue, index, objAttachment.FileName);
                                // The temp file is removed right after it is attached. A throw
                                // between writing and this line leaves the file behind.
                                if (File.Exists(strSrcFilePath))
                                    File.Delete(strSrcFilePath);
                            }
                            else
                            {
                                // MapToRDOEmbeddedAttachmentObject takes its parent by ref as an
                                // object, so the note is boxed into a local first.
                                object objParent = (object)objTargetRDONoteItem;
                                RDOAttachment attachmentRDO = null;
                                // The type string tells MapToRDOEmbeddedAttachmentObject which
                                // kind of parent item it is attaching to. It may return the
                                // created attachment through the ref argument.
                                MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.noteitem", ref objParent, ref attachmentRDO, objAttachment);
                                // A returned attachment is released here at once, so its COM
                                // reference is not held across loop iterations.
                                if (null != attachmentRDO)
                                {
                                    Marshal.ReleaseComObject(attachmentRDO);
                                    attachmentRDO = null;
                                }
                                objParent = null;
                            }
                            objAttachment = null;
                        }
                    }

                }
                catch (Exception exProperty)
                {
                    // Property-stage failures are only logged. The method goes on to save and can
                    // still return true.
                    m_objLogFile.LogError("RedemptionWriter", strFuncName, " Exception while setting property :" + exProperty);
                }
                // While DiskFullContinue holds, the loop keeps retrying Save. If it is false on
                // entry, nothing is saved and the method returns false.
                while (DiskFullContinue)
                {
                    try
                    {
                        objTargetRDONoteItem.Save();
                        bIsSuccessfull = true;
                        break;
                    }
                    catch (Exception exSaveFailed)
                    {

                        // Disk-full errors are recognised by the MAPI_E_NOT_ENOUGH_DISK text in
                        // the exception message, not by an error code.
                        if (exSaveFailed.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {

                            // Raises the drive-full event and then loops back to retry, as long as
                            // DiskFullContinue still holds.
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            // Any other save error is logged and ends the loop with a false
                            // result, without retrying.
                            m_objLogFile.LogError("RedemptionWriter", strFuncName, exSaveFailed);
                            bIsSuccessfull = false;
                            break;
                        }

                        // After a disk-full retry is requested, the result stays false until a
                        // later Save succeeds.
                        bIsSuccessfull = false;
                    }
                }

            }
            catch (Exception exNoteItem)
            {
                // A disk-full message that escapes the inner blocks also raises the drive-full
                // event. Unlike the save loop, it is logged and not retried.
                if (exNoteItem.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                {
                    RaiseOnExportDriveFull();
                }
                m_objLogFile.LogError("RedemptionWriter", strFuncName, " Exception :" + exNoteItem);
                bIsSuccessfull = false;
            }
            finally
            {
                // Folder and item are released even on failure. The two nulls guard against an
                // exception thrown before they were assigned.
                if (null != objRDOFolder)
                {
                    Marshal.ReleaseComObject(objRDOFolder);
                    objRDOFolder = null;
                }
                if (null != objTargetRDONoteItem)
                {
                    Marshal.ReleaseComObject(objTargetRDONoteItem);
                    objTargetRDONoteItem = null;
                }
                objSourceNoteItem = null;
            }
            // True only when a Save call in the retry loop completed.
            return bIsSuccessfull;
        }
        #endregion

        #region SaveJournalItemToPST
        /// <summary>
        /// Saves one journal item and returns true when the last Save attempt succeeded. After
        /// copying properties and attachments and saving, it may convert an RTF body to plain text
        /// and save a second time. Failures in copying or in a single attachment are logged or
        /// swallowed without stopping the save. Errors outside those blocks, including the RTF
        /// conversion, make it return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveJournalItemToPST(GenericMessageItem f_messageItem, string FolderPath)
        {
            string strFuncName = "createJournalItem";
            // The cast happens before the try block, so a source that is not a JournalItem throws
            // out of this method instead of returning false.
            JournalItem oldJournalItem = (JournalItem)f_messageItem;
            RDOFolder objRDOFolder = null;
            string strSubject = string.Empty;
            string strBody = string.Empty;
            string strCategory = string.Empty;
            string strType = string.Empty;
            System.Collections.ArrayList attachments = null;
            RDOJournalItem newJournalItem = null;
            DateTime oldItemStartDate = DateTime.MinValue;
            DateTime oldItemEndDate = DateTime.MinValue;
            bool bIsSuccessfull = false;
            try
            {
                // The folder is resolved before any source property is read, and it is released in
                // the finally block.
                objRDOFolder = CreateFolderIfNotPresent(FolderPath);

                // These locals get copies of source values. The values actually written to the new
                // item are read from oldJournalItem directly below.
                strSubject = oldJournalItem.Subject;
                strBody = oldJournalItem.Body;
                oldItemStartDate = oldJournalItem.CreationTime;
                oldItemEndDate = oldJournalItem.End;
                // A failure reading Categories here is swallowed, and the later copy tries the
                // property again on its own.
                try
                {
                    strCategory = oldJournalItem.Categories;
                }
                catch (Exception ex_cat)
                {

                }
                attachments = oldJournalItem.Attachments;

                newJournalItem = null;
                try
                {
                    // The item is created inside the property try. If Add throws, newJournalItem
                    // stays null, and the RTF and save code after the catch then faces a null
                    // item, which lands in the outer catch.
                    newJournalItem = (RDOJournalItem)objRDOFolder.Items.Add(rdoItemType.olJournalItem);
                    newJournalItem.AlternateRecipientAllowed = oldJournalItem.AlternateRecipientAllowed;
                    newJournalItem.AutoForwarded = oldJournalItem.AutoForwarded;
                    newJournalItem.BCC = oldJournalItem.BCC;
                    newJournalItem.BillingInformation = oldJournalItem.BillingInformation;

                    // The body is only copied when non-empty, as with the other body forms.
                    if (!string.IsNullOrEmpty(oldJournalItem.Body))
                        newJournalItem.Body = oldJournalItem.Body;

                    // Categories errors are logged and copying continues with the fields after it.
                    try
                    {
                        newJournalItem.Categories = oldJournalItem.Categories;
                    }
                    catch (Exception ex_cat)
                    {
                        m_objLogFile.LogError("RedemptionWriter", strFuncName, "error in setting categories", ex_cat);
                    }
                    newJournalItem.CC = oldJournalItem.CC;
                    newJournalItem.Companies = oldJournalItem.Companies;
                    newJournalItem.ConversationTopic = oldJournalItem.ConversationTopic;
                    // Each journal date is copied only when it is neither DateTime.MinValue nor
                    // DateTime.MaxValue. Those two values mean "unset" here.
                    if (
                        (oldJournalItem.DeferredDeliveryTime != DateTime.MinValue) &&
                        (oldJournalItem.DeferredDeliveryTime != DateTime.MaxValue)
                        )
                        newJournalItem.DeferredDeliveryTime = oldJournalItem.DeferredDeliveryTime;
                    newJournalItem.DeleteAfterSubmit = oldJournalItem.DeleteAfterSubmit;
                    newJournalItem.DocPosted = oldJournalItem.DocPosted;
                    newJournalItem.DocPrinted = oldJournalItem.DocPrinted;
                    newJournalItem.DocRouted = oldJournalItem.DocRouted;
                    newJournalItem.DocSaved = oldJournalItem.DocSaved;
                    newJournalItem.DownloadPictures = oldJournalItem.DownloadPictures;
                    if (
                        (oldJournalItem.End != DateTime.MinValue) &&
                        (oldJournalItem.End != DateTime.MaxValue)
                        )
                        newJournalItem.End = oldJournalItem.End;
                    if ((oldJournalItem.ExpiryTime != DateTime.MinValue) && (oldJournalItem.ExpiryTime != DateTime.MaxValue))
                        newJournalItem.ExpiryTime = oldJournalItem.ExpiryTime;
                    if (
                        (oldJournalItem.FlagDueBy != DateTime.MinValue) &&
                        (oldJournalItem.FlagDueBy != DateTime.MaxValue)
                        )
                        newJournalItem.FlagDueBy = oldJournalItem.FlagDueBy;
                    newJournalItem.FlagIcon = oldJournalItem.FlagIcon;
                    newJournalItem.FlagRequest = oldJournalItem.FlagRequest;
                    newJournalItem.FlagStatus = oldJournalItem.FlagStatus;
                    newJournalItem.HidePaperClip = oldJournalItem.HidePaperClip;
                    if (!string.IsNullOrEmpty(oldJournalItem.HTMLBody))
                        newJournalItem.HTMLBody = oldJournalItem.HTMLBody;
                    newJournalItem.Importance = oldJournalItem.Importance;
                    newJournalItem.InternetCodepage = oldJournalItem.InternetCodepage;

                    //set message class to IPM.Activity to force save it as Journalitem in new pst file
                    //http://msdn.microsoft.com/en-us/library/ms526319(v=exchg.10).aspx
                    newJournalItem.MessageClass = "IPM.Activity";

                    newJournalItem.Mileage = oldJournalItem.Mileage;
                    newJournalItem.NoAging = oldJournalItem.NoAging;
                    newJournalItem.OriginatorDeliveryReportRequested = oldJournalItem.OriginatorDeliveryReportRequested;
                    newJournalItem.ReadReceiptRequested = oldJournalItem.ReadReceiptRequested;
                    newJournalItem.ReceivedByEntryID = oldJournalItem.ReceivedByEntryID;
                    newJournalItem.ReceivedByName = oldJournalItem.ReceivedByName;
                    newJournalItem.ReceivedOnBehalfOfEntryID = oldJournalItem.ReceivedOnBehalfOfEntryID;
                    newJournalItem.ReceivedOnBehalfOfName = oldJournalItem.ReceivedOnBehalfOfName;
                    if (
                        (oldJournalItem.ReceivedTime != DateTime.MinValue) &&
                        (oldJournalItem.ReceivedTime != DateTime.MaxValue)
                        )
                        newJournalItem.ReceivedTime = oldJournalItem.ReceivedTime;
                    newJournalItem.RecipientReassignmentProhibited = oldJournalItem.RecipientReassignmentProhibited;
                    // The reminder fields travel together and only when the source reminder is
                    // set. ReminderTime still needs its own valid date.
                    if (oldJournalItem.ReminderSet)
                    {
                        newJournalItem.ReminderOverrideDefault = oldJournalItem.ReminderOverrideDefault;
                        newJournalItem.ReminderPlaySound = oldJournalItem.ReminderPlaySound;
                        newJournalItem.ReminderSet = oldJournalItem.ReminderSet;
                        newJournalItem.ReminderSoundFile = oldJournalItem.ReminderSoundFile;
                        if (
                            (oldJournalItem.ReminderTime != DateTime.MaxValue) &&
                            (oldJournalItem.ReminderTime != DateTime.MinValue)
                            )
                            newJournalItem.ReminderTime = oldJournalItem.ReminderTime;
                    }
                    newJournalItem.SenderEmailAddress = oldJournalItem.SenderEmailAddress;
                    newJournalItem.SenderEmailType = oldJournalItem.SenderEmailType;
                    newJournalItem.SenderEntryID = oldJournalItem.SenderEntryID;
                    newJournalItem.SenderName = oldJournalItem.SenderName;
                    newJournalItem.Sensitivity = oldJournalItem.Sensitivity;
                    if ((oldJournalItem.SentOn != DateTime.MinValue) && (oldJournalItem.SentOn != DateTime.MaxValue))
                        newJournalItem.SentOn = oldJournalItem.SentOn;
                    newJournalItem.SentOnBehalfOfEmailAddress = oldJournalItem.SentOnBehalfOfEmailAddress;
                    newJournalItem.SentOnBehalfOfEmailType = oldJournalItem.SentOnBehalfOfEmailType;
                    newJournalItem.SentOnBehalfOfEntryID = oldJournalItem.SentOnBehalfOfEntryID;
                    newJournalItem.SentOnBehalfOfName = oldJournalItem.SentOnBehalfOfName;
                    // Start is guarded the same way as End, so a journal can end up with one bound
                    // set and the other left at its default.
                    if (
                        (oldJournalItem.Start != DateTime.MinValue) &&
                        (oldJournalItem.Start != DateTime.MaxValue)
                        )
                        newJournalItem.Start = oldJournalItem.Start;
                    newJournalItem.Subject = oldJournalItem.Subject;
                    newJournalItem.To = oldJournalItem.To;
                    try
                    {
                        // When the source has no Type, its EntryID string is used as the type
                        // instead. When both are null, Type is not assigned at all.
                        if (null != oldJournalItem.Type)
                        {
                            newJournalItem.Type = oldJournalItem.Type;
                        }
                        else
                        {
                            if (null != oldJournalItem.EntryID)
                            {
                                newJournalItem.Type = oldJournalItem.EntryID;
                            }
                        }
                    }
                    catch (Exception exType)
                    {
                        m_objLogFile.LogError("RedemptionWriter", strFuncName, " Exception while setting type :" + exType);
                    }

                    newJournalItem.UnRead = oldJournalItem.UnRead;
                    newJournalItem.VotingOptions = oldJournalItem.VotingOptions;
                    newJournalItem.VotingResponse = oldJournalItem.VotingResponse;

                    // A negative Duration is skipped, so only zero or positive durations are
                    // copied.
                    if (oldJournalItem.Duration >= 0) newJournalItem.Duration = oldJournalItem.Duration;
                    // The loop reads oldJournalItem.Attachments again each pass rather than the
                    // earlier attachments local.
                    if (oldJournalItem.Attachments != null && oldJournalItem.Attachments.Count > 0)
                    {
                        // Declared outside the loop so that either attachment path can set it and
                        // the per-iteration finally can release it.
                        RDOAttachment attachmentObject = null;
                        for (int index = 0; index < oldJournalItem.Attachments.Count; index++)
                        {
                            // Each attachment has its own try with an empty catch, so one failing
                            // attachment is skipped silently and the rest are still processed.
                            try
                            {
                                Attachment objAttachment;

                                objAttachment = (Attachment)oldJournalItem.Attachments[index];
                                if (null != objAttachment)
                                {
                                    // Non-embedded attachments and OLE objects both go through a
                                    // temp file. Only embedded attachments that are not OLE reach
                                    // the mapping branch below.
                                    if (!objAttachment.IsEmbeded || objAttachment.IsOLEObject)
                                    {
                                        string strSrcFilePath = m_strTempFolderPath;

                                        string strTempAttSourceFileName = string.Empty;

                                        // Uses the same name fallback as the note path: FileName,
                                        // DisplayName, "Sys_Recovered" plus Extension, or plain
                                        // "Sys_Recovered", then cleaned and joined to
                                        // m_strTempFolderPath.
                                        if (!string.IsNullOrEmpty(objAttachment.FileName))
                                            strTempAttSourceFileName = objAttachment.FileName;
                                        else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                            strTempAttSourceFileName = objAttachment.DisplayName;
                                        else if (!string.IsNullOrEmpty(objAttachment.Extension))
                                            strTempAttSourceFileName = "Sys_Recovered" + objAttachment.Extension;
                                        else
                                            strTempAttSourceFileName = "Sys_Recovered";

                                        strTempAttSourceFileName = removeInvalidChar(strTempAttSourceFileName);

                                        if (!string.IsNullOrEmpty(objAttachment.FileName))
                                            strSrcFilePath = strSrcFilePath + Path.DirectorySeparatorChar + strTempAttSourceFileName;
                                        else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                            strSrcFilePath = strSrcFilePath + Path.DirectorySeparatorChar + strTempAttSourceFileName;
                                        else
                                            strSrcFilePath = strSrcFilePath + Path.DirectorySeparatorChar + strTempAttSourceFileName;

                                        byte[] btArray = objAttachment.AsArray;
                                        File.WriteAllBytes(strSrcFilePath, btArray);
                                        // Ordinary files are added by value at the loop index. OLE
                                        // objects are added with olOLE at the attachment's own
                                        // Position value, not at the index.
                                        if (!objAttachment.IsOLEObject)
                                            attachmentObject = newJournalItem.Attachments.Add(
                                                strSrcFilePath,
                                                rdoAttachmentType.olByValue,
                                                index,
                                                objAttachment.FileName
                                                );
                                        else if (objAttachment.IsOLEObject)
                                            attachmentObject = newJournalItem.Attachments.Add(
                                                strSrcFilePath,
                                                rdoAttachmentType.olOLE,
                                                objAttachment.Position,
                                                objAttachment.FileName
                                                );
                                        // The temp file is deleted after Add returns. If Add
                                        // throws, the empty catch skips this line and the file
                                        // stays.
                                        if (File.Exists(strSrcFilePath))
                                            File.Delete(strSrcFilePath);
                                    }
                                    else if (objAttachment.IsEmbeded)
                                    {
                                        // The journal is boxed into an object local because the
                                        // mapping helper takes its parent by ref. The helper may
                                        // return an attachment through attachmentObject, which the
                                        // finally block releases.
                                        object objParent = (object)newJournalItem;
                                        MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.journalitem", ref objParent, ref attachmentObject, objAttachment);
                                        objParent = null;
                                    }
                                }
                                objAttachment = null;
                            }
                            catch 
                            { }                             
                            finally
                            {
                                // Runs on every iteration, including failed ones, so each created
                                // attachment's COM reference is released before the next
                                // attachment is handled.
                                if (null != attachmentObject)
                                {
                                    Marshal.ReleaseComObject(attachmentObject);
                                    attachmentObject = null;
                                }
                            }
                        }
                    }
                }
                catch (Exception exProperty)
                {
                    // Property and attachment failures are only logged. Execution goes on to the
                    // RTF step and the save.
                    m_objLogFile.LogError("RedemptionWriter", strFuncName, " Exception while setting property :" + exProperty);
                }

                // RTFBody is written outside the property try. An exception here skips saving and
                // goes to the outer catch.
                if (!string.IsNullOrEmpty(oldJournalItem.RTFBody))
                    newJournalItem.RTFBody = oldJournalItem.RTFBody;

                // This is the same retry loop as in the note method. A MAPI_E_NOT_ENOUGH_DISK
                // message raises the drive-full event and retries while DiskFullContinue holds,
                // and any other error is logged and stops with false.
                while (DiskFullContinue)
                {
                    try
                    {

                        newJournalItem.Save();
                        bIsSuccessfull = true;
                        break;
                    }
                    catch (Exception exSaveFailed)
                    {

                        if (exSaveFailed.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {

                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError("RedemptionWriter", strFuncName, exSaveFailed);
                            bIsSuccessfull = false;
                            break;
                        }

                        bIsSuccessfull = false;
                    }
                }

                // After the first save, if the source had RTF but the stored item's BodyFormat is
                // not rich text, the RTF is turned into plain text so that Body still carries the
                // content.
                if (!string.IsNullOrEmpty(oldJournalItem.RTFBody) && newJournalItem.BodyFormat != (int)rdoBodyFormat.olFormatRichText)
                {
                    // A WinForms RichTextBox parses the RTF. Its Text property gives the
                    // plain-text form, and the using block disposes the control afterwards.
                    using (RichTextBox oRTB = new System.Windows.Forms.RichTextBox())
                    {
                        // Assigning Rtf to the control throws if the string is not valid RTF; that
                        // exception goes to the outer catch and the method returns false.
                        oRTB.Rtf = oldJournalItem.RTFBody;
                        newJournalItem.Body = oRTB.Text;
                    }
                    // The item is saved a second time so the converted Body is stored. The result
                    // of this save replaces the result of the first one.
                    while (DiskFullContinue)
                    {
                        try
                        {
                            newJournalItem.Save();
                            bIsSuccessfull = true;
                            break;
                        }
                        catch (Exception exSaveFailed)
                        {

                            if (exSaveFailed.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                            {

                                RaiseOnExportDriveFull();
                            }
                            else
                            {
                                m_objLogFile.LogError("RedemptionWriter", strFuncName, exSaveFailed);
                                bIsSuccessfull = false;
                                break;
                            }

                            bIsSuccessfull = false;
                        }
                    }
                }
            }
            catch (Exception exJournalItem)
            {
                // Errors reaching here, such as the RTF conversion failing or a null item, are
                // logged and give a false result.
                m_objLogFile.LogError("RedemptionWriter", strFuncName, exJournalItem);
                // The text checked here starts with a space, so it only matches messages where
                // MAPI_E_NOT_ENOUGH_DISK follows a space.
                if (exJournalItem.Message.Contains(" MAPI_E_NOT_ENOUGH_DISK"))
                {

                    RaiseOnExportDriveFull();
                }

                bIsSuccessfull = false;
            }
            finally
            {
                // Releases the folder and the new item if they were obtained. The source
                // references are only cleared, because they are not COM objects released here.
                if (null != objRDOFolder)
                {
                    Marshal.ReleaseComObject(objRDOFolder);
                    objRDOFolder = null;
                }
                if (null != newJournalItem)
                {
                    Marshal.ReleaseComObject(newJournalItem);
                    newJournalItem = null;
                }
                attachments = null;
                oldJournalItem = null;
            }
            // True only when the last Save attempted, the first or the post-conversion one,
            // succeeded.
            return bIsSuccessfull;
        }
        #endregion

        /// <summary>
        /// Builds the folder path of p_Folder below m_RDOFolderDest, one segment at a time, and
        /// returns the folder for the last segment handled. Each segment is added with Folders.Add.
        /// If Add throws, an existing subfolder whose name matches ignoring case is reused. Only
        /// the final array element gets the default-folder type from m_FolderType; intermediate
        /// segments are added as plain folders. Errors are logged, and the method returns whatever
        /// folder it reached, possibly null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RDOFolder CreateRDOFolder(Folder p_Folder)
        {
            string strFuncName = "CreateRDOFolder";
            RDOFolder objReturnRDOFolder = null;
            RDOFolder objWorkingRDOFolder = null;
            string[] p_folderNameArr = null;
            string strCurFolderName = null;
            string strTmpFolderName = null;
            RDOFolders lstObjRDOFolders = null;
            try
            {
                // The path array and the starting folder are only set when m_folderPath is
                // non-empty. An empty path leaves the array null, so the loop header throws and
                // the outer catch logs it, returning null.
                if (!string.IsNullOrEmpty(p_Folder.m_folderPath))
                {
                    // Backslash is the separator, so a leading backslash or a doubled one gives
                    // empty elements. For example, "\Top\Sub" splits into "", "Top" and "Sub".
                    p_folderNameArr = p_Folder.m_folderPath.Split('\\');
                    // The walk starts at the destination root. Because of that, the finally block
                    // never releases the root.
                    objWorkingRDOFolder = m_RDOFolderDest;
                }
                // The typed Add only happens when i is the last index. If the path ends with a
                // backslash, the last element is empty and skipped, so no segment gets a
                // default-folder type.
                for (int i = 0; i < p_folderNameArr.Length; ++i)
                {
                    try
                    {
                        // Empty segments are skipped without changing the working folder.
                        if (string.IsNullOrEmpty(p_folderNameArr[i]) || p_folderNameArr[i].Length == 0)
                        {
                            continue;
                        }
                        // Cleared on each segment so that the check after the try can tell whether
                        // this segment went through the catch.
                        strTmpFolderName = null;
                        strCurFolderName = p_folderNameArr[i];
                        // Decodes escaped separators. %25 is decoded last so that an escaped
                        // percent is not decoded twice: "A%252FB" becomes "A%2FB", not "A/B",
                        // while "A%2FB" becomes "A/B".
                        strCurFolderName = strCurFolderName.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                        // The folder collection is fetched for each segment and released in the
                        // finally block below, whichever way the segment ended.
                        lstObjRDOFolders = objWorkingRDOFolder.Folders;

                        // The folder type only decides the default-folder kind for the last
                        // segment. Every case adds the earlier segments as plain folders.
                        switch (p_Folder.m_FolderType)
                        {
                            case FolderType.Appointment:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderCalendar);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            // Contact and Distribution folders both end in a contacts-type folder.
                            case FolderType.Contact:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderContacts);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            case FolderType.Distribution:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderContacts);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            // DocumentLibrary, Message and None all end in an inbox-type folder.
                            case FolderType.DocumentLibrary:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderInbox);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            case FolderType.Journal:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderJournal);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            case FolderType.Message:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderInbox);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            // The Note case has no braces but follows the same last-segment rule
                            // as the other cases.
                            case FolderType.Note:
                                if (i == p_folderNameArr.Length - 1)
                                    objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderNotes);
                                else
                                    objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                break;
                            case FolderType.Task:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderTasks);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                            case FolderType.None:
                                {
                                    if (i == p_folderNameArr.Length - 1)
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName, rdoDefaultFolders.olFolderInbox);
                                    else
                                        objReturnRDOFolder = lstObjRDOFolders.Add(strCurFolderName);
                                }
                                break;
                        }
                    }
                    catch (Exception exRedFolder)
                    {
                        // Reached when Add or reading the collection throws. The segment name is
                        // decoded again from the array, and its non-null value marks this segment
                        // as resolved by search.
                        strTmpFolderName = p_folderNameArr[i].Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                        // Looks for an existing subfolder whose name matches the decoded segment,
                        // ignoring case. The first match becomes both the working folder and the
                        // result.
                        foreach (RDOFolder objRDOFolder in objWorkingRDOFolder.Folders)
                        {
                            try
                            {
                                // The comparison lower-cases both sides, so "Inbox" and "INBOX"
                                // count as the same folder.
                                if (objRDOFolder.Name.ToLower() == strTmpFolderName.ToLower())
                                {
                                    objWorkingRDOFolder = objRDOFolder;
                                    objReturnRDOFolder = objWorkingRDOFolder;
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                // A failure while reading one folder's name is logged with the
                                // exception from the failed Add, and the search moves on to the
                                // next folder.
                                m_objLogFile.LogError("RedemptionWriter", strFuncName, " Iterating folder array :" + exRedFolder);
                            }
                        }
                    }
                    finally
                    {
                        // The collection is released after every segment, whether Add succeeded or
                        // the catch ran the search.
                        if (null != lstObjRDOFolders)
                        {
                            Marshal.ReleaseComObject(lstObjRDOFolders);
                            lstObjRDOFolders = null;
                        }
                    }
                    // After a successful Add, the new folder becomes the parent of the next
                    // segment. After the search path, the catch has already moved the working
                    // folder. If no match was found, the working folder and the result both stay
                    // at their previous values.
                    if (null == strTmpFolderName)
                        objWorkingRDOFolder = objReturnRDOFolder;
                }
            }
            catch (Exception exMain)
            {
                m_objLogFile.LogError("RedemptionWriter", strFuncName, " Exception :" + exMain);
            }
            finally
            {
                strCurFolderName = null;
                strTmpFolderName = null;
                p_folderNameArr = null;
                // The working folder is released only when it is neither the returned folder nor
                // the destination root, so the caller gets a live reference and the shared root
                // stays usable.
                if (null != objWorkingRDOFolder && objWorkingRDOFolder != objReturnRDOFolder && objWorkingRDOFolder != m_RDOFolderDest)
                {
                    Marshal.ReleaseComObject(objWorkingRDOFolder);
                    objWorkingRDOFolder = null;
                }
            }
            // May be null when the path was empty or no segment could be added or found. Otherwise
            // it is the folder reached for the last segment handled.
            return objReturnRDOFolder;
        }
    }
}
