/*
 * Copies the program's journal and distribution-list items onto Redemption RDO items that the
 * caller has already created and passes by ref. Each method copies attachments first and then the
 * scalar properties. A source value is skipped when it looks unset: an empty string, a false flag,
 * a number outside the accepted range, or a sentinel date. File attachments are written to a
 * temporary file by SaveAttachToFile, added from that path, and the file is deleted before the
 * next attachment. Embedded messages go to MapToRDOEmbeddedAttachmentObject, and every attachment
 * COM wrapper is released at the end of its iteration. Neither method saves the target item; only
 * each attachment is saved.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using Redemption;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Maps JournalItem to RDOJournalItem
        /// </summary>
        /// <param name="JrnlItem" type="TORTEZA.SysMessagingItems.JournalItem">
        ///     <para>
        ///     JournalItem that need to be mapped to RDOJournalItem
        ///     </para>
        /// </param>
        /// <param name="rdoJrnlObj" type="Redemption.RDOJournalItem">
        ///     <para>
        ///     Ref to RDOJournalItem that need to be mapped to JournalItem
        ///     </para>
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool JournalItemToRDOJrnl(TORTEZA.SysMessagingItems.JournalItem JrnlItem, ref Redemption.RDOJournalItem rdoJrnlObj)
        {
            // With a null source or target nothing is touched and false is returned. In every
            // other case the method returns true, even when the outer catch has logged an
            // exception partway through the mapping.
            if (null == JrnlItem || null == rdoJrnlObj) return false;
            try
            {
                // Boolean flags are copied only when true, so a false source value leaves the
                // target's existing value in place. The same pattern repeats for the other boolean
                // properties below.
                if (JrnlItem.AlternateRecipientAllowed) rdoJrnlObj.AlternateRecipientAllowed = JrnlItem.AlternateRecipientAllowed;
                // Both null and empty attachment lists skip this whole block, so the named
                // property set at the end of each iteration is never written for an item without
                // attachments.
                if (JrnlItem.Attachments != null && JrnlItem.Attachments.Count > 0)
                {
                    // These locals are shared across iterations, and the finally block resets them
                    // for every attachment. strPath is passed back into SaveAttachToFile each
                    // time.
                    RDOAttachment objDObj = null;
                    RDOAttachments attachmens = null;
                    // iItemCount counts the attachments marked Hidden because of their ContentID.
                    // It is compared with the total after each attachment that reaches the end of
                    // its iteration.
                    int iItemCount = 0;
                    string strPath = string.Empty;
                    // Each attachment has its own try/catch/finally, so a failure on one
                    // attachment is logged and the loop continues with the next one.
                    foreach (TORTEZA.SysMessagingItems.Attachment entry in JrnlItem.Attachments)
                    {
                        try
                        {
                            // A non-embedded entry with no byte array has nothing to write, so it
                            // is skipped. Because of the continue, it is not counted and the count
                            // check after the finally is not reached for this entry.
                            if (false == entry.IsEmbeded && entry.AsArray == null)
                            {
                                continue;
                            }
                            // Embedded messages are handed off, passing the target as the parent.
                            // Whatever attachment object the call returns through objDObj is
                            // released in the finally block. The continue also skips the
                            // hidden-count check for this entry.
                            if (entry.IsEmbeded && entry.EmbeddedMessage != null)
                            {
                                string strMessageClass = "torteza.sysmessagingitems.journalitem";
                                object objDObjParent = rdoJrnlObj;
                                MapToRDOEmbeddedAttachmentObject(strMessageClass, ref objDObjParent, ref objDObj, entry);
                                continue;
                            }
                            ///<summary> Save attachment into temp file path and use it to generate attachment for RDOItem Object</summary>
                            strPath = SaveAttachToFile(strPath, entry);

                            ///<note> Do not access JournalItem more than one property at a time.
                            ///<para>If required make temp copy of the property and use it for all operation</para>
                            ///</note>

                            attachmens = rdoJrnlObj.Attachments;
                            // Attaches the temporary file by value at the entry's stored position,
                            // using the entry's file name as the display name. A fresh Attachments
                            // collection is fetched for each iteration and released in finally.
                            objDObj = attachmens.Add(strPath, rdoAttachmentType.olByValue, entry.Position, entry.FileName);

                            if (!string.IsNullOrEmpty(entry.ContentID))
                            {
                                // An attachment is hidden when the item has no HTML body, or when
                                // the HTML body contains its ContentID. Example: with ContentID
                                // "img1" and an HTML body containing "cid:img1", the attachment is
                                // hidden and iItemCount goes up by 1. An attachment without a
                                // ContentID is never hidden.
                                objDObj.set_Fields(RDOMAPIConst.PR_ATTACH_CONTENT_ID, entry.ContentID);
                                //Only if body contains string 
                                if (null == JrnlItem.HTMLBody || (null != JrnlItem.HTMLBody && JrnlItem.HTMLBody.IndexOf(entry.ContentID) != -1))
                                {
                                    objDObj.Hidden = true;
                                    iItemCount += 1;
                                }
                            }
                            // Only the attachment is saved here. The parent journal item is not
                            // saved by this method.
                            objDObj.Save();

                        }
                        catch (Exception err)
                        {
                            // The exception is logged and the loop moves on. The finally still
                            // runs, so the COM objects are released and the temporary file is
                            // deleted before the next entry.
                            m_objLogFile.LogInformation("In Attachment loop");
                            m_objLogFile.LogInformation(err.Message);
                            m_objLogFile.LogInformation(err.StackTrace);
                            continue;
                        }
                        finally
                        {
                            // Releasing the RCWs on every pass keeps one attachment's COM
                            // references from staying alive into the next iteration. Setting the
                            // fields to null afterwards stops a later finally from releasing them
                            // a second time.
                            if (!(null == objDObj))
                                Marshal.ReleaseComObject(objDObj);
                            if (!(null == attachmens))
                                Marshal.ReleaseComObject(attachmens);
                            attachmens = null;
                            objDObj = null;
                            // The temporary file from SaveAttachToFile is deleted even when the
                            // Add or Save call threw.
                            if (!string.IsNullOrEmpty(strPath) && File.Exists(strPath)) File.Delete(strPath);
                        }
                        // Runs after every attachment that gets this far. Example: with 3
                        // attachments that all have ContentIDs found in the HTML body, iItemCount
                        // reaches 3 on the third pass and the named boolean property is set to
                        // true. If one of the three is embedded, the count stops at 2 and the
                        // property is never set. Any failure here is ignored.
                        try
                        {
                            if (iItemCount == JrnlItem.Attachments.Count)
                                rdoJrnlObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B", true);
                        }
                        catch (Exception err) { }
                    }
                }

                if (JrnlItem.AutoForwarded) rdoJrnlObj.AutoForwarded = JrnlItem.AutoForwarded;
                if (!string.IsNullOrEmpty(JrnlItem.BCC)) rdoJrnlObj.BCC = JrnlItem.BCC;
                if (!string.IsNullOrEmpty(JrnlItem.BillingInformation)) rdoJrnlObj.BillingInformation = JrnlItem.BillingInformation;
                // The plain, HTML and RTF bodies are each copied independently when non-empty.
                // BodyFormat is accepted only in the range 1 to 3, and any other value leaves the
                // target's format unchanged.
                if (!string.IsNullOrEmpty(JrnlItem.Body)) rdoJrnlObj.Body = JrnlItem.Body;
                if (JrnlItem.BodyFormat > 0 && JrnlItem.BodyFormat < 4) rdoJrnlObj.BodyFormat = JrnlItem.BodyFormat;
                if (!string.IsNullOrEmpty(JrnlItem.Categories)) rdoJrnlObj.Categories = JrnlItem.Categories;
                if (!string.IsNullOrEmpty(JrnlItem.CC)) rdoJrnlObj.CC = JrnlItem.CC;
                if (!string.IsNullOrEmpty(JrnlItem.Companies)) rdoJrnlObj.Companies = JrnlItem.Companies;
                if (!string.IsNullOrEmpty(JrnlItem.ConversationTopic)) rdoJrnlObj.ConversationTopic = JrnlItem.ConversationTopic;
                // For journal items, a date equal to the parsed sentinel 1/1/4500 counts as unset
                // and is not copied. All date properties below follow the same rule.
                if (JrnlItem.DeferredDeliveryTime != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.DeferredDeliveryTime = JrnlItem.DeferredDeliveryTime;
                if (JrnlItem.DeleteAfterSubmit) rdoJrnlObj.DeleteAfterSubmit = JrnlItem.DeleteAfterSubmit;
                if (JrnlItem.DocPosted) rdoJrnlObj.DocPosted = JrnlItem.DocPosted;
                if (JrnlItem.DocPrinted) rdoJrnlObj.DocPrinted = JrnlItem.DocPrinted;
                if (JrnlItem.DocRouted) rdoJrnlObj.DocRouted = JrnlItem.DocRouted;
                if (JrnlItem.DocSaved) rdoJrnlObj.DocSaved = JrnlItem.DocSaved;
                if (JrnlItem.DownloadPictures) rdoJrnlObj.DownloadPictures = JrnlItem.DownloadPictures;
                // A duration of zero or less is not copied.
                if (JrnlItem.Duration > 0) rdoJrnlObj.Duration = JrnlItem.Duration;
                if (JrnlItem.ExpiryTime != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.ExpiryTime = JrnlItem.ExpiryTime;
                if (JrnlItem.FlagDueBy != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.FlagDueBy = JrnlItem.FlagDueBy;
                // FlagIcon is accepted only in 1 to 6. FlagStatus, on the next lines, only needs
                // to be positive.
                if (JrnlItem.FlagIcon > 0 && JrnlItem.FlagIcon <= 6) rdoJrnlObj.FlagIcon = JrnlItem.FlagIcon;
                if (!string.IsNullOrEmpty(JrnlItem.FlagRequest)) rdoJrnlObj.FlagRequest = JrnlItem.FlagRequest;
                if (JrnlItem.FlagStatus > 0) rdoJrnlObj.FlagStatus = JrnlItem.FlagStatus;
                if (JrnlItem.HidePaperClip) rdoJrnlObj.HidePaperClip = JrnlItem.HidePaperClip;
                if (!string.IsNullOrEmpty(JrnlItem.HTMLBody)) rdoJrnlObj.HTMLBody = JrnlItem.HTMLBody;
                // Importance is accepted in 0 to 2 inclusive, so 0 is copied, unlike the other
                // range checks that start at 1. InternetCodepage only needs to be positive.
                if (JrnlItem.Importance >= 0 && JrnlItem.Importance <= 2) rdoJrnlObj.Importance = JrnlItem.Importance;
                if (JrnlItem.InternetCodepage > 0) rdoJrnlObj.InternetCodepage = JrnlItem.InternetCodepage;
                // Both branches leave MessageClass as "IPM.Activity". Any other source class,
                // including an empty one, is replaced with that value.
                if (!string.IsNullOrEmpty(JrnlItem.MessageClass) && "IPM.Activity" == JrnlItem.MessageClass)
                    rdoJrnlObj.MessageClass = JrnlItem.MessageClass;
                else
                    rdoJrnlObj.MessageClass = "IPM.Activity";
                if (!string.IsNullOrEmpty(JrnlItem.Mileage)) rdoJrnlObj.Mileage = JrnlItem.Mileage;
                if (JrnlItem.NoAging) rdoJrnlObj.NoAging = JrnlItem.NoAging;
                if (JrnlItem.OriginatorDeliveryReportRequested) rdoJrnlObj.OriginatorDeliveryReportRequested = JrnlItem.OriginatorDeliveryReportRequested;
                if (JrnlItem.ReadReceiptRequested) rdoJrnlObj.ReadReceiptRequested = JrnlItem.ReadReceiptRequested;
                if (!string.IsNullOrEmpty(JrnlItem.ReceivedByName)) rdoJrnlObj.ReceivedByName = JrnlItem.ReceivedByName;
                if (!string.IsNullOrEmpty(JrnlItem.ReceivedOnBehalfOfEntryID)) rdoJrnlObj.ReceivedOnBehalfOfEntryID = JrnlItem.ReceivedOnBehalfOfEntryID;
                if (!string.IsNullOrEmpty(JrnlItem.ReceivedOnBehalfOfName)) rdoJrnlObj.ReceivedOnBehalfOfName = JrnlItem.ReceivedOnBehalfOfName;
                if (JrnlItem.ReceivedTime != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.ReceivedTime = JrnlItem.ReceivedTime;
                if (JrnlItem.RecipientReassignmentProhibited) rdoJrnlObj.RecipientReassignmentProhibited = JrnlItem.RecipientReassignmentProhibited;
                if (JrnlItem.ReminderOverrideDefault) rdoJrnlObj.ReminderOverrideDefault = JrnlItem.ReminderOverrideDefault;
                if (JrnlItem.ReminderPlaySound) rdoJrnlObj.ReminderPlaySound = JrnlItem.ReminderPlaySound;
                // ReminderSet is the one boolean here that is written in both directions, so a
                // target reminder is cleared when the source has none.
                if (JrnlItem.ReminderSet) rdoJrnlObj.ReminderSet = true; else rdoJrnlObj.ReminderSet = false;
                if (!string.IsNullOrEmpty(JrnlItem.ReminderSoundFile)) rdoJrnlObj.ReminderSoundFile = JrnlItem.ReminderSoundFile;
                if (JrnlItem.ReminderTime != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.ReminderTime = JrnlItem.ReminderTime;
                if (!string.IsNullOrEmpty(JrnlItem.RTFBody)) rdoJrnlObj.RTFBody = JrnlItem.RTFBody;
                if (!string.IsNullOrEmpty(JrnlItem.SenderEmailAddress)) rdoJrnlObj.SenderEmailAddress = JrnlItem.SenderEmailAddress;
                if (!string.IsNullOrEmpty(JrnlItem.SenderEmailType)) rdoJrnlObj.SenderEmailType = JrnlItem.SenderEmailType;
                if (!string.IsNullOrEmpty(JrnlItem.SenderEntryID)) rdoJrnlObj.SenderEntryID = JrnlItem.SenderEntryID;
                if (!string.IsNullOrEmpty(JrnlItem.SenderName)) rdoJrnlObj.SenderName = JrnlItem.SenderName;
                // Sensitivity is accepted in 0 to 3.
                if (JrnlItem.Sensitivity >= 0 && JrnlItem.Sensitivity < 4) rdoJrnlObj.Sensitivity = JrnlItem.Sensitivity;
                if (JrnlItem.SentOn != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.SentOn = JrnlItem.SentOn;
                if (!string.IsNullOrEmpty(JrnlItem.SentOnBehalfOfEmailAddress)) rdoJrnlObj.SentOnBehalfOfEmailAddress = JrnlItem.SentOnBehalfOfEmailAddress;
                if (!string.IsNullOrEmpty(JrnlItem.SentOnBehalfOfEmailType)) rdoJrnlObj.SentOnBehalfOfEmailType = JrnlItem.SentOnBehalfOfEmailType;
                if (!string.IsNullOrEmpty(JrnlItem.SentOnBehalfOfEntryID)) rdoJrnlObj.SentOnBehalfOfEntryID = JrnlItem.SentOnBehalfOfEntryID;
                if (!string.IsNullOrEmpty(JrnlItem.SentOnBehalfOfName)) rdoJrnlObj.SentOnBehalfOfName = JrnlItem.SentOnBehalfOfName;
                if (JrnlItem.Start != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.Start = JrnlItem.Start;
                if (JrnlItem.End != System.DateTime.Parse("1/1/4500 12:00:00 AM")) rdoJrnlObj.End = JrnlItem.End;
                if (!string.IsNullOrEmpty(JrnlItem.Subject)) rdoJrnlObj.Subject = JrnlItem.Subject;
                if (!string.IsNullOrEmpty(JrnlItem.To)) rdoJrnlObj.To = JrnlItem.To;
                if (!string.IsNullOrEmpty(JrnlItem.Type)) rdoJrnlObj.Type = JrnlItem.Type;
                if (JrnlItem.UnRead) rdoJrnlObj.UnRead = JrnlItem.UnRead;
                if (!string.IsNullOrEmpty(JrnlItem.VotingOptions)) rdoJrnlObj.VotingOptions = JrnlItem.VotingOptions;
                if (!string.IsNullOrEmpty(JrnlItem.VotingResponse)) rdoJrnlObj.VotingResponse = JrnlItem.VotingResponse;
                // The message flags are written on every call with no unset check. The source
                // Flags value is widened to long for set_Fields.
                rdoJrnlObj.set_Fields(RDOMAPIConst.PR_MESSAGE_FLAGS, (long)JrnlItem.Flags);

                // The contacts named property has its own try, and any failure there is ignored,
                // so it cannot reach the outer catch.
                try
                {
                    if (!string.IsNullOrEmpty(JrnlItem.Contacts)) rdoJrnlObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F", JrnlItem.Contacts);
                }
                catch (Exception err)
                {
                }
            }
            catch (Exception err)
            {
                // The exception is logged but not rethrown, and execution falls through to return
                // true.
                m_objLogFile.LogInformation(err.Message);
                m_objLogFile.LogInformation(err.StackTrace);
            }
            // True only means that both arguments were non-null. It does not mean that every
            // property or attachment was copied.
            return true;
        }

        /// <summary>
        /// Maps DistListItem to RDODistListItem
        /// </summary>
        /// <param name="distListItem" type="TORTEZA.SysMessagingItems.DistListItem">
        ///     <para>
        ///     DistListItem that need to be mapped to RDODistListItem
        ///     </para>
        /// </param>
        /// <param name="rdoDistLstObj" type="Redemption.RDODistListItem">
        ///     <para>
        ///     RDODistListItem that need to be mapped to DistListItem
        ///     </para>
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DistListItemToRDODistLst(TORTEZA.SysMessagingItems.DistListItem distListItem, ref Redemption.RDODistListItem rdoDistLstObj)
        {

            // Unlike the journal method, this result becomes true only after the whole mapping
            // finishes without an uncaught exception. A null argument or a logged exception
            // returns false.
            bool bIsSuccess = false;
            if (null == distListItem || null == rdoDistLstObj) return bIsSuccess;
            else
            {
                try
                {
                    // As in the journal mapping, boolean flags are copied only when true.
                    if (distListItem.AlternateRecipientAllowed) rdoDistLstObj.AlternateRecipientAllowed = distListItem.AlternateRecipientAllowed;
                    // There is no count of hidden attachments in this method, so no item-level
                    // property depends on how many attachments were hidden.
                    if (distListItem.Attachments != null && distListItem.Attachments.Count > 0)
                    {
                        string strPath = string.Empty;
                        RDOAttachment objDObj = null;
                        RDOAttachments attachmens = null;

                        // Entries are not skipped for a null byte array here, so SaveAttachToFile
                        // receives every non-embedded entry.
                        foreach (TORTEZA.SysMessagingItems.Attachment entry in distListItem.Attachments)
                        {
                            try
                            {
                                // Non-embedded entries and OLE objects both go through a temporary
                                // file. Only embedded entries that are not OLE objects take the
                                // embedded-message path below.
                                if ((!entry.IsEmbeded || entry.IsOLEObject))
                                {
                                    ///<summary> Save attachment into temp file path and use it to generate attachment for RDOItem Object</summary>
                                    strPath = SaveAttachToFile(strPath, entry);

                                    ///<note> 
                                    ///Do not access DistListItem more than one property at a time. 
                                    ///<para> If required make temp copy of the property and use it for all operation </para>
                                    ///</note>

                                    attachmens = rdoDistLstObj.Attachments;
                                    // OLE entries are added with olOLE and all other file entries
                                    // with olByValue, each at the entry's position and with its
                                    // file name.
                                    if (!entry.IsOLEObject)
                                        objDObj = attachmens.Add(strPath, rdoAttachmentType.olByValue, entry.Position, entry.FileName);
                                    else if (entry.IsOLEObject)
                                        objDObj = attachmens.Add(strPath, rdoAttachmentType.olOLE, entry.Position, entry.FileName);

                                    // The contact-photo flag is written only when true.
                                    if (entry.AttachmentContactPhoto) objDObj.set_Fields(RDOMAPIConst.PR_ATTACHMENT_CONTACTPHOTO, entry.AttachmentContactPhoto);
                                    // The link ID is written only together with the contact-photo
                                    // flag and only when it is 0 or greater. Example: a photo with
                                    // link ID -1 gets the flag but no link ID.
                                    if (entry.AttachmentContactPhoto && entry.AttachmentLinkID >= 0) objDObj.set_Fields(RDOMAPIConst.PR_ATTACHMENT_LINKID, entry.AttachmentLinkID);
                                    // The hidden rule is the same as for journal items: no HTML
                                    // body, or an HTML body that contains the ContentID.
                                    if (!string.IsNullOrEmpty(entry.ContentID))
                                    {
                                        objDObj.set_Fields(RDOMAPIConst.PR_ATTACH_CONTENT_ID, entry.ContentID);
                                        //Only if body contains string 
                                        if (null == distListItem.HTMLBody || (null != distListItem.HTMLBody && distListItem.HTMLBody.IndexOf(entry.ContentID) != -1))
                                        {
                                            objDObj.Hidden = true;
                                        }
                                    }
                                }
                                else if (entry.IsEmbeded)
                                {
                                    // Here the embedded helper's attachment comes back through
                                    // objDObj and is saved by the shared Save call below. In the
                                    // journal method, the continue skips that Save.
                                    string strMessageClass = "torteza.sysmessagingitems.distlistitem";
                                    object objDObjParent = rdoDistLstObj;
                                    MapToRDOEmbeddedAttachmentObject(strMessageClass, ref objDObjParent, ref objDObj, entry);
                                    objDObjParent = null;
                                }
                                // Save runs for both branches, whichever one produced objDObj.
                                objDObj.Save();
                            }
                            catch (Exception err)
                            {
                                // The failure is logged and the loop continues. The finally
                                // releases the COM objects and deletes the temporary file first.
                                m_objLogFile.LogInformation("In Attachement loop");
                                m_objLogFile.LogInformation(err.Message);
                                m_objLogFile.LogInformation(err.StackTrace);
                                continue;
                            }
                            finally
                            {
                                // Each wrapper is released and then set to null inside its own
                                // check, so the next iteration starts with no leftover references.
                                if (!(null == objDObj))
                                {
                                    Marshal.ReleaseComObject(objDObj);
                                    objDObj = null;
                                }
                                if (!(null == attachmens))
                                {
                                    Marshal.ReleaseComObject(attachmens);
                                    attachmens = null;
                                }
                                // The temporary file is deleted after every attachment, whether or
                                // not it succeeded.
                                if (!string.IsNullOrEmpty(strPath) && File.Exists(strPath)) File.Delete(strPath);
                            }
                        }
                    }

                    if (distListItem.AutoForwarded) rdoDistLstObj.AutoForwarded = distListItem.AutoForwarded;
                    if (!string.IsNullOrEmpty(distListItem.BCC)) rdoDistLstObj.BCC = distListItem.BCC;
                    if (!string.IsNullOrEmpty(distListItem.BillingInformation)) rdoDistLstObj.BillingInformation = distListItem.BillingInformation;
                    if (!string.IsNullOrEmpty(distListItem.Body)) rdoDistLstObj.Body = distListItem.Body;
                    // The range checks and empty-string checks mirror the journal mapping.
                    // CheckSum is copied only when positive.
                    if (distListItem.BodyFormat > 0 && distListItem.BodyFormat < 4) rdoDistLstObj.BodyFormat = distListItem.BodyFormat;
                    if (!string.IsNullOrEmpty(distListItem.Categories)) rdoDistLstObj.Categories = distListItem.Categories;
                    if (!string.IsNullOrEmpty(distListItem.CC)) rdoDistLstObj.CC = distListItem.CC;
                    if (distListItem.CheckSum > 0) rdoDistLstObj.CheckSum = distListItem.CheckSum;
                    if (!string.IsNullOrEmpty(distListItem.Companies)) rdoDistLstObj.Companies = distListItem.Companies;
                    if (!string.IsNullOrEmpty(distListItem.ConversationTopic)) rdoDistLstObj.ConversationTopic = distListItem.ConversationTopic;
                    // For distribution lists, DateTime.MinValue marks an unset date, not the 4500
                    // sentinel used for journal items. Every date below uses MinValue.
                    if (distListItem.DeferredDeliveryTime != System.DateTime.MinValue) rdoDistLstObj.DeferredDeliveryTime = distListItem.DeferredDeliveryTime;
                    if (distListItem.DeleteAfterSubmit) rdoDistLstObj.DeleteAfterSubmit = distListItem.DeleteAfterSubmit;
                    if (!string.IsNullOrEmpty(distListItem.DLName)) rdoDistLstObj.DLName = distListItem.DLName;
                    if (distListItem.DownloadPictures) rdoDistLstObj.DownloadPictures = distListItem.DownloadPictures;
                    if (distListItem.ExpiryTime != System.DateTime.MinValue) rdoDistLstObj.ExpiryTime = distListItem.ExpiryTime;
                    if (distListItem.FlagDueBy != System.DateTime.MinValue) rdoDistLstObj.FlagDueBy = distListItem.FlagDueBy;
                    if (distListItem.FlagIcon > 0 && distListItem.FlagIcon <= 6) rdoDistLstObj.FlagIcon = distListItem.FlagIcon;
                    if (!string.IsNullOrEmpty(distListItem.FlagRequest)) rdoDistLstObj.FlagRequest = distListItem.FlagRequest;
                    if (distListItem.FlagStatus > 0) rdoDistLstObj.FlagStatus = distListItem.FlagStatus;
                    if (distListItem.HidePaperClip) rdoDistLstObj.HidePaperClip = distListItem.HidePaperClip;
                    if (!string.IsNullOrEmpty(distListItem.HTMLBody)) rdoDistLstObj.HTMLBody = distListItem.HTMLBody;
                    if (distListItem.Importance >= 0 && distListItem.Importance <= 2) rdoDistLstObj.Importance = distListItem.Importance;
                    if (distListItem.InternetCodepage > 0) rdoDistLstObj.InternetCodepage = distListItem.InternetCodepage;
                    // Each member is added with its name, email ID and type, in the order of the
                    // source collection. A null Members collection adds nothing.
                    if (null != distListItem.Members)
                    {
                        foreach (TORTEZA.SysMessagingItems.DistListEntry entry in distListItem.Members)
                        {
                            rdoDistLstObj.AddMemberEx(entry.Name, entry.EmailID, entry.Type);
                        }
                    }
                    // Unlike journal items, the source message class is kept as it is whenever it
                    // is non-empty.
                    if (!string.IsNullOrEmpty(distListItem.MessageClass)) rdoDistLstObj.MessageClass = distListItem.MessageClass;
                    if (!string.IsNullOrEmpty(distListItem.Mileage)) rdoDistLstObj.Mileage = distListItem.Mileage;
                    if (distListItem.NoAging) rdoDistLstObj.NoAging = distListItem.NoAging;
                    if (distListItem.OriginatorDeliveryReportRequested) rdoDistLstObj.OriginatorDeliveryReportRequested = distListItem.OriginatorDeliveryReportRequested;
                    if (distListItem.ReadReceiptRequested) rdoDistLstObj.ReadReceiptRequested = distListItem.ReadReceiptRequested;
                    if (!string.IsNullOrEmpty(distListItem.ReceivedByName)) rdoDistLstObj.ReceivedByName = distListItem.ReceivedByName;
                    if (!string.IsNullOrEmpty(distListItem.ReceivedOnBehalfOfEntryID)) rdoDistLstObj.ReceivedOnBehalfOfEntryID = distListItem.ReceivedOnBehalfOfEntryID;
                    if (!string.IsNullOrEmpty(distListItem.ReceivedOnBehalfOfName)) rdoDistLstObj.ReceivedOnBehalfOfName = distListItem.ReceivedOnBehalfOfName;
                    if (distListItem.ReceivedTime != System.DateTime.MinValue) rdoDistLstObj.ReceivedTime = distListItem.ReceivedTime;
                    if (distListItem.RecipientReassignmentProhibited) rdoDistLstObj.RecipientReassignmentProhibited = distListItem.RecipientReassignmentProhibited;
                    if (distListItem.ReminderOverrideDefault) rdoDistLstObj.ReminderOverrideDefault = distListItem.ReminderOverrideDefault;
                    if (distListItem.ReminderPlaySound) rdoDistLstObj.ReminderPlaySound = distListItem.ReminderPlaySound;
                    // ReminderSet is written in both directions, as in the journal mapping.
                    if (distListItem.ReminderSet) rdoDistLstObj.ReminderSet = true; else rdoDistLstObj.ReminderSet = false;
                    if (!string.IsNullOrEmpty(distListItem.ReminderSoundFile)) rdoDistLstObj.ReminderSoundFile = distListItem.ReminderSoundFile;
                    if (distListItem.ReminderTime != System.DateTime.MinValue) rdoDistLstObj.ReminderTime = distListItem.ReminderTime;
                    if (!string.IsNullOrEmpty(distListItem.RTFBody)) rdoDistLstObj.RTFBody = distListItem.RTFBody;
                    if (!string.IsNullOrEmpty(distListItem.SenderEmailAddress)) rdoDistLstObj.SenderEmailAddress = distListItem.SenderEmailAddress;
                    if (!string.IsNullOrEmpty(distListItem.SenderEmailType)) rdoDistLstObj.SenderEmailType = distListItem.SenderEmailType;
                    if (!string.IsNullOrEmpty(distListItem.SenderEntryID)) rdoDistLstObj.SenderEntryID = distListItem.SenderEntryID;
                    if (!string.IsNullOrEmpty(distListItem.SenderName)) rdoDistLstObj.SenderName = distListItem.SenderName;
                    if (distListItem.Sensitivity >= 0 && distListItem.Sensitivity < 4) rdoDistLstObj.Sensitivity = distListItem.Sensitivity;
                    // Sent is set to true unconditionally, before SentOn is copied.
                    rdoDistLstObj.Sent = true;
                    if (distListItem.SentOn != System.DateTime.MinValue) rdoDistLstObj.SentOn = distListItem.SentOn;

                    if (!string.IsNullOrEmpty(distListItem.SentOnBehalfOfEmailAddress)) rdoDistLstObj.SentOnBehalfOfEmailAddress = distListItem.SentOnBehalfOfEmailAddress;
                    if (!string.IsNullOrEmpty(distListItem.SentOnBehalfOfEmailType)) rdoDistLstObj.SentOnBehalfOfEmailType = distListItem.SentOnBehalfOfEmailType;
                    if (!string.IsNullOrEmpty(distListItem.SentOnBehalfOfEntryID)) rdoDistLstObj.SentOnBehalfOfEntryID = distListItem.SentOnBehalfOfEntryID;
                    if (!string.IsNullOrEmpty(distListItem.SentOnBehalfOfName)) rdoDistLstObj.SentOnBehalfOfName = distListItem.SentOnBehalfOfName;
                    if (!string.IsNullOrEmpty(distListItem.Subject)) rdoDistLstObj.Subject = distListItem.Subject;
                    if (!string.IsNullOrEmpty(distListItem.To)) rdoDistLstObj.To = distListItem.To;

                    if (!string.IsNullOrEmpty(distListItem.VotingOptions)) rdoDistLstObj.VotingOptions = distListItem.VotingOptions;
                    if (!string.IsNullOrEmpty(distListItem.VotingResponse)) rdoDistLstObj.VotingResponse = distListItem.VotingResponse;
                    // The message flags are written unconditionally, cast to long.
                    rdoDistLstObj.set_Fields(RDOMAPIConst.PR_MESSAGE_FLAGS, (long)distListItem.Flags);

                    // Any failure while writing the contacts named property is ignored, so it does
                    // not turn the result into false.
                    try
                    {
                        if (!string.IsNullOrEmpty(distListItem.Contacts)) rdoDistLstObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F", distListItem.Contacts);
                    }
                    catch (Exception err) { }
                    // This is reached only after every property and member has been written
                    // without an uncaught exception.
                    bIsSuccess = true;
                }
                catch (Exception err)
                {
                    // Any exception outside the per-attachment and contacts handlers is logged,
                    // and the method reports failure.
                    bIsSuccess = false;
                    m_objLogFile.LogInformation(err.Message);
                    m_objLogFile.LogInformation(err.StackTrace);
                }
                return bIsSuccess;
            }
        }
    }
}
