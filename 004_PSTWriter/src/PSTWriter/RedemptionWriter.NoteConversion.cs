/*
 * Copies a NoteItem's data onto an existing Redemption RDONoteItem, as one part of the
 * RedemptionWriter partial class. Attachments go first: each one is saved to a temporary file and
 * added by value. It may then be tagged with a content ID and hidden, and it is saved. After that
 * its COM wrappers are released and the file is deleted. The other properties follow, each copied
 * only when it passes a test for being set: a non-empty string, a true flag, a positive or
 * in-range number, or a date other than 1/1/4500. A failure inside one attachment is logged and
 * skipped, while any other failure is logged and reported as false.
 */
#region

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Logger;
using Redemption;
using TORTEZA.SysMessagingItems;

#endregion

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Converts to note item.
        /// </summary>
        /// <param name="noteItem">The note item.</param>
        /// <param name="rdoNoteObj">The RDO note object.</param>
        [MethodImpl((MethodImplOptions.NoInlining))]
        public bool NoteItemToRDONote(NoteItem noteItem, ref RDONoteItem rdoNoteObj)
        {
            // Returns false without touching anything when either side is missing. The method
            // never reassigns rdoNoteObj, so the caller's reference is unchanged and only the
            // object's properties are modified.
            if (noteItem == null || rdoNoteObj == null)
                return false;
            // Any exception that escapes the steps below is logged and turns into false.
            // Properties already set on rdoNoteObj before the failure stay set, because nothing is
            // rolled back.
            try
            {                
            
                // Boolean flags are copied only when true, so a false source value leaves whatever
                // the target already holds. ReminderSet below is the one flag that is written in
                // both cases.
                if (noteItem.AlternateRecipientAllowed)
                    rdoNoteObj.AlternateRecipientAllowed = noteItem.AlternateRecipientAllowed;

                if (noteItem.Attachments != null && noteItem.Attachments.Count > 0 )
                {
                    // These are declared outside the loop so that the finally block can release
                    // and delete whatever the current iteration managed to create, even if it
                    // failed halfway.
                    var tempFile = string.Empty;
                    RDOAttachment rdoAttachmentObj = null;
                    RDOAttachments rdoAttachmentsObj = null;
                    int shownCounter = 0;
                    
                    foreach (Attachment attachment in noteItem.Attachments)
                    {
                        try
                        {
                            // Add reads the attachment from the path returned by SaveAttachToFile,
                            // and the finally block deletes that file if it exists.
                            tempFile = SaveAttachToFile(tempFile, attachment);
                            rdoAttachmentsObj = rdoNoteObj.Attachments;
                            // The attachment is added by value at its Position, under its own file
                            // name. The Attachments collection is fetched afresh on each iteration
                            // and released in finally.
                            rdoAttachmentObj = rdoAttachmentsObj.Add(tempFile, rdoAttachmentType.rdoByValue,
                                                                     attachment.Position, attachment.FileName);
                            if (!string.IsNullOrEmpty(attachment.ContentID))
                            {
                                // The content ID is stored in the field tagged 0x3712001E before
                                // visibility is decided.
                                rdoAttachmentObj.Fields[0x3712001E] = attachment.ContentID;
                                // An attachment with a content ID is hidden when there is no HTML
                                // body, or when the HTML body contains the ID text. For example,
                                // ContentID img1 and a body containing cid:img1 give an IndexOf
                                // result other than -1, so the attachment is hidden. Attachments
                                // without a content ID, or whose ID is absent from a non-null HTML
                                // body, stay visible.
                                if (noteItem.HTMLBody == null ||
                                    (noteItem.HTMLBody != null && noteItem.HTMLBody.IndexOf(attachment.ContentID) != -1))
                                {
                                    rdoAttachmentObj.Hidden = true;
                                    shownCounter++;
                                }

                            }
                            // Each attachment is saved on its own, before its wrapper is released
                            // in finally.
                            rdoAttachmentObj.Save();
                        }
                        catch(Exception ex)
                        {
                            // A failing attachment is only logged, and the loop moves on. The
                            // conversion can therefore still return true with some attachments
                            // missing.
                            m_objLogFile.LogInformation("In Attachment loop");
                            m_objLogFile.LogInformation(ex.Message);
                            m_objLogFile.LogInformation(ex.StackTrace);
                            continue;
                        }
                        finally
                        {
                            // This runs on success and on failure, including after continue, so
                            // every iteration releases its COM references and removes its
                            // temporary file.
                            if (null != rdoAttachmentObj)
                            {
                                Marshal.ReleaseComObject(rdoAttachmentObj);
                                rdoAttachmentObj = null;
                            }
                            if (rdoAttachmentsObj != null)
                                Marshal.ReleaseComObject(rdoAttachmentsObj);
                            // Resetting to null matters: if the next iteration throws before
                            // reassigning, finally would otherwise release the same wrapper again.
                            rdoAttachmentsObj = null;
                            // The existence check skips Delete when nothing is present at that
                            // path.
                            if (!string.IsNullOrEmpty(tempFile) && File.Exists(tempFile))
                                File.Delete(tempFile);
                        }
                    }                    
                                      
                }
                if (noteItem.AutoForwarded)
                    rdoNoteObj.AutoForwarded = noteItem.AutoForwarded;
                if (!string.IsNullOrEmpty(noteItem.BCC))
                    rdoNoteObj.BCC = noteItem.BCC;
                if (!string.IsNullOrEmpty(noteItem.BillingInformation))
                    rdoNoteObj.BillingInformation = noteItem.BillingInformation;
                if (!string.IsNullOrEmpty(noteItem.Body))
                    rdoNoteObj.Body = noteItem.Body;
                // Only body formats 1 to 3 are copied; 0 or any other value leaves the target's
                // format as it is.
                if (noteItem.BodyFormat > 0 && noteItem.BodyFormat < 4)
                    rdoNoteObj.BodyFormat = noteItem.BodyFormat;
                if (!string.IsNullOrEmpty(noteItem.Categories))
                    rdoNoteObj.Categories = noteItem.Categories;
                if (!string.IsNullOrEmpty(noteItem.CC))
                    rdoNoteObj.CC = noteItem.CC;
                // Any non-negative number is cast straight to rdoNoteColor.
                if (noteItem.Color >= 0)
                    rdoNoteObj.Color = (rdoNoteColor) noteItem.Color;
                if (!string.IsNullOrEmpty(noteItem.Companies))
                    rdoNoteObj.Companies = noteItem.Companies;
                if (!string.IsNullOrEmpty(noteItem.ConversationTopic))
                    rdoNoteObj.ConversationTopic = noteItem.ConversationTopic;
                // A date equal to 1/1/4500 midnight is treated as unset and skipped. The same test
                // guards ExpiryTime, FlagDueBy, ReceivedTime, ReminderTime and SentOn.
                if (noteItem.DeferredDeliveryTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    rdoNoteObj.DeferredDeliveryTime = noteItem.DeferredDeliveryTime;
                if (noteItem.DeleteAfterSubmit)
                    rdoNoteObj.DeleteAfterSubmit = noteItem.DeleteAfterSubmit;
                if (noteItem.DownloadPictures)
                    rdoNoteObj.DownloadPictures = noteItem.DownloadPictures;
                if (noteItem.ExpiryTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    rdoNoteObj.ExpiryTime = noteItem.ExpiryTime;
                if (noteItem.FlagDueBy != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    rdoNoteObj.FlagDueBy = noteItem.FlagDueBy;
                // Flag icons 1 to 6 are copied; 0 leaves the target unchanged.
                if (noteItem.FlagIcon > 0 && noteItem.FlagIcon <= 6)
                    rdoNoteObj.FlagIcon = noteItem.FlagIcon;
                if (!string.IsNullOrEmpty(noteItem.FlagRequest))
                    rdoNoteObj.FlagRequest = noteItem.FlagRequest;
                // Only a positive FlagStatus is copied, so 0 keeps the target's status.
                if (noteItem.FlagStatus > 0)
                    rdoNoteObj.FlagStatus = noteItem.FlagStatus;
                // Height, like Left, Top and Width, is copied only when positive, so 0 or a
                // negative value keeps the target's geometry.
                if (noteItem.Height > 0)
                    rdoNoteObj.Height = noteItem.Height;
                if (noteItem.HidePaperClip)
                    rdoNoteObj.HidePaperClip = noteItem.HidePaperClip;
                if (!string.IsNullOrEmpty(noteItem.HTMLBody))
                    rdoNoteObj.HTMLBody = noteItem.HTMLBody;
                // Importance is accepted only when it is 0, 1 or 2; Sensitivity below accepts 0 to
                // 3.
                if (noteItem.Importance >= 0 && noteItem.Importance <= 2)
                    rdoNoteObj.Importance = noteItem.Importance;
                if (noteItem.InternetCodepage > 0)
                    rdoNoteObj.InternetCodepage = noteItem.InternetCodepage;
                if (noteItem.Left > 0)
                    rdoNoteObj.Left = noteItem.Left;
                // Both branches set MessageClass to IPM.StickyNote, so the target ends up a sticky
                // note whatever class the source carries.
                if (!string.IsNullOrEmpty(noteItem.MessageClass) && "IPM.StickyNote" == noteItem.MessageClass)
                    rdoNoteObj.MessageClass = noteItem.MessageClass;
                else
                    rdoNoteObj.MessageClass = "IPM.StickyNote";
                if (!string.IsNullOrEmpty(noteItem.Mileage))
                    rdoNoteObj.Mileage = noteItem.Mileage;
                if (noteItem.NoAging)
                    rdoNoteObj.NoAging = noteItem.NoAging;
                if (noteItem.OriginatorDeliveryReportRequested)
                    rdoNoteObj.OriginatorDeliveryReportRequested = noteItem.OriginatorDeliveryReportRequested;
                if (noteItem.ReadReceiptRequested)
                    rdoNoteObj.ReadReceiptRequested = noteItem.ReadReceiptRequested;
                if (!string.IsNullOrEmpty(noteItem.ReceivedByEntryID))
                    rdoNoteObj.ReceivedByEntryID = noteItem.ReceivedByEntryID;
                if (!string.IsNullOrEmpty(noteItem.ReceivedByName))
                    rdoNoteObj.ReceivedByName = noteItem.ReceivedByName;
                if (!string.IsNullOrEmpty(noteItem.ReceivedOnBehalfOfEntryID))
                    rdoNoteObj.ReceivedOnBehalfOfEntryID = noteItem.ReceivedOnBehalfOfEntryID;
                if (!string.IsNullOrEmpty(noteItem.ReceivedOnBehalfOfName))
                    rdoNoteObj.ReceivedOnBehalfOfName = noteItem.ReceivedOnBehalfOfName;
                if (noteItem.ReceivedTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    rdoNoteObj.ReceivedTime = noteItem.ReceivedTime;
                if (noteItem.RecipientReassignmentProhibited)
                    rdoNoteObj.RecipientReassignmentProhibited = noteItem.RecipientReassignmentProhibited;
                if (noteItem.ReminderOverrideDefault)
                    rdoNoteObj.ReminderOverrideDefault = noteItem.ReminderOverrideDefault;
                if (noteItem.ReminderPlaySound)
                    rdoNoteObj.ReminderPlaySound = noteItem.ReminderPlaySound;
                // The target's reminder state always mirrors the source, unlike the other flags.
                if (noteItem.ReminderSet)
                    rdoNoteObj.ReminderSet = true;
                else
                    rdoNoteObj.ReminderSet = false;
                if (!string.IsNullOrEmpty(noteItem.ReminderSoundFile))
                    rdoNoteObj.ReminderSoundFile = noteItem.ReminderSoundFile;
                if (noteItem.ReminderTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    rdoNoteObj.ReminderTime = noteItem.ReminderTime;
                if (!string.IsNullOrEmpty(noteItem.RTFBody))
                    rdoNoteObj.RTFBody = noteItem.RTFBody;
                if (!string.IsNullOrEmpty(noteItem.SenderEmailAddress))
                    rdoNoteObj.SenderEmailAddress = noteItem.SenderEmailAddress;
                if(!string.IsNullOrEmpty(noteItem.SenderEmailType))
                    rdoNoteObj.SenderEmailType = noteItem.SenderEmailType;
                if (!string.IsNullOrEmpty(noteItem.SenderEntryID))
                    rdoNoteObj.SenderEntryID = noteItem.SenderEntryID;
                if (!string.IsNullOrEmpty(noteItem.SenderName))
                    rdoNoteObj.SenderName = noteItem.SenderName;
                if (noteItem.Sensitivity >= 0 && noteItem.Sensitivity < 4)
                    rdoNoteObj.Sensitivity = noteItem.Sensitivity;
                if (noteItem.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    rdoNoteObj.SentOn = noteItem.SentOn;
                if (!string.IsNullOrEmpty(noteItem.SentOnBehalfOfEmailAddress))
                    rdoNoteObj.SentOnBehalfOfEmailAddress = noteItem.SentOnBehalfOfEmailAddress;
                if (!string.IsNullOrEmpty(noteItem.SentOnBehalfOfEmailType))
                    rdoNoteObj.SentOnBehalfOfEmailType = noteItem.SentOnBehalfOfEmailType;
                if (!string.IsNullOrEmpty(noteItem.SentOnBehalfOfEntryID))
                    rdoNoteObj.SentOnBehalfOfEntryID = noteItem.SentOnBehalfOfEntryID;
                if (!string.IsNullOrEmpty(noteItem.SentOnBehalfOfName))
                    rdoNoteObj.SentOnBehalfOfName = noteItem.SentOnBehalfOfName;
                if (!string.IsNullOrEmpty(noteItem.Subject))
                    rdoNoteObj.Subject = noteItem.Subject;
                if (!string.IsNullOrEmpty(noteItem.To))
                    rdoNoteObj.To = noteItem.To;
                if (noteItem.Top > 0)
                    rdoNoteObj.Top = noteItem.Top;
                if (noteItem.UnRead)
                    rdoNoteObj.UnRead = noteItem.UnRead;
                if (!string.IsNullOrEmpty(noteItem.VotingOptions))
                    rdoNoteObj.VotingOptions = noteItem.VotingOptions;
                if (!string.IsNullOrEmpty(noteItem.VotingResponse))
                    rdoNoteObj.VotingResponse = noteItem.VotingResponse;
                if (noteItem.Width > 0)
                    rdoNoteObj.Width = noteItem.Width;
                // Flags is written every time, widened to long, into the field tagged 0x0E070003.
                // A failure here goes to the outer catch and makes the result false.
                rdoNoteObj.Fields[0x0E070003] = (long)noteItem.Flags;
                // Contacts is written through a named-property field inside its own try block. A
                // failure while setting it is ignored and does not turn the result into false.
                try
                {
                    if(!string.IsNullOrEmpty(noteItem.Contacts))
                        rdoNoteObj.Fields["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F"] = noteItem.Contacts;
                }
                catch (Exception ex)
                {
                    
                }

            }
            catch (Exception ex)
            {
                
                // The message and stack trace are logged before false is returned, and the caller
                // gets no exception.
                m_objLogFile.LogInformation(ex.Message);
                m_objLogFile.LogInformation(ex.StackTrace);
                return false;
            }
            // This is reached whenever no exception left the outer try, even if some attachments
            // or the Contacts field were skipped.
            return true;

        }
     }
}
