/*
 * Writes messaging items into a PST file through RDO objects from the Redemption library.
 * saveSysEmailToPST is the main path. It resolves the destination folder and can first check that
 * folder for a message carrying the same content hash in a user property. It then either imports a
 * temporary RFC822 file or copies fields from the Mail object, fills in recipients, flags, dates
 * and embedded or .eml attachments, sets the sender, and saves with retries driven by
 * DiskFullContinue. GetNoteMD5Hash, createMD5Hash and createDateTime produce the hash and date
 * text used for that property and for the folder Restrict filter. splitNewPST points the shared
 * session, store and root folder fields at a new PST, and Release saves them and tears them down
 * along with the temp folder.
 */
namespace PSTWriter
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Text;
    using System.Windows.Forms;

    using Logger;
    using TORTEZA.SysMessagingItems;
    using System.Security.Cryptography;
    using Redemption;

    using System.Runtime.CompilerServices;

    /// <summary>
    /// Handles the functionality to create PST from System Messaging Items.
    /// </summary>    
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Create PST.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveSysEmailToPST(Mail p_sysEmail, string p_tmpEmlPath, string p_folderName, string p_pstFileName, out string p_NewPstFileName, bool p_avoidDuplicates)
        {
            // Returns true only when oNote.Save succeeds inside the retry loop. A detected
            // duplicate, a DiskFullContinue that is false on entry, or any exception caught by the
            // nested handlers gives false. p_NewPstFileName is set to p_pstFileName once and is
            // not changed in this method, and p_folderName is resolved through
            // CreateFolderIfNotPresent.
            string strMethodName = "saveSysEmailToPST";
            bool isDuplicateExist = false;
            bool success = false;
            bool isDraftFolder = false;

            // Every COM reference is declared outside the try so that the finally block can
            // release whichever ones were obtained, whichever way the method exits.
            RDOMail oNoteMail = null;
            RDOItems oRestrictedItems = null;
            RDOMail createdMail = null;
            RDOMail oNote = null;
            RDOItems oItems = null;
            RDOAddressBook up = null;
            RDOAddressEntry ae = null;
            RDOUserProperties oUserProperties = null;
            p_NewPstFileName = p_pstFileName;

            try
            {
                try
                {
                    RDOFolder oDestFolder = null;
                    string strTempFilePath = p_tmpEmlPath;

                    oDestFolder = CreateFolderIfNotPresent(p_folderName);

                    oItems = oDestFolder.Items;

                    // oNote is the item that the rest of the method fills in and saves.
                    oNote = (RDOMail)oItems.Add(rdoItemType.olMailItem);

                    try
                    {
                        // With duplicate avoidance on, the temp file is imported into a separate
                        // scratch item, oNoteMail, only so its content hash can be computed. The
                        // folder is then narrowed with Restrict to items whose ReceivedTime equals
                        // the text from createDateTime before any hashes are compared.
                        if (p_avoidDuplicates)
                        {
                            oNoteMail = (RDOMail)oDestFolder.Items.Add(rdoItemType.olMailItem);
                            if (oNoteMail != null)
                            {
                                oNoteMail.Import(p_tmpEmlPath, PSTFormatsType.olRFC822_Redemption);
                            }
                            var noteMD5 = GetNoteMD5Hash(oNoteMail);
                            var dateTimeFormatStr = createDateTime(oNote.ReceivedTime.Day, oNote.ReceivedTime.Month, oNote.ReceivedTime.Second, oNote.ReceivedTime.Minute, oNote.ReceivedTime.Hour, oNote.ReceivedTime.Year);
                            var dateRestriction = "ReceivedTime";
                            // The filter takes the form ReceivedTime = '<text>', where the text
                            // has the year-month-day hour:minute:second layout built by
                            // createDateTime.
                            oRestrictedItems = oDestFolder.Items.Restrict(dateRestriction + " = '" + dateTimeFormatStr + "'");
                            // RDO collections are one-based, so the loop runs from 1 to Count
                            // inclusive. Items without a SysUserProp property are skipped, and the
                            // first item whose stored value equals noteMD5 ends the search as a
                            // duplicate.
                            for (int i = 1; i <= oRestrictedItems.Count; i++)
                            {
                                createdMail = (RDOMail)oRestrictedItems[i];
                                RDOUserProperty userProperty = createdMail.UserProperties.Find("SysUserProp");
                                if (userProperty == null)
                                {
                                    continue;
                                }
                                if (noteMD5 == userProperty.Value.ToString())
                                {
                                    Marshal.ReleaseComObject(userProperty);
                                    isDuplicateExist = true;
                                    break;
                                }

                                if (null != userProperty)
                                {
                                    Marshal.ReleaseComObject(userProperty);
                                    oUserProperties = null;
                                }
                            }
                            Marshal.ReleaseComObject(oRestrictedItems);
                        }

                        // A duplicate leaves the method with false before anything is written into
                        // oNote. The finally block still releases the COM objects gathered so far.
                        if (isDuplicateExist)
                        {
                            isDuplicateExist = false;
                            return false;
                        }
                        else
                        {
                            // The hash is stored in the text user property SysUserProp, the same
                            // property the duplicate loop above reads on existing items. Later
                            // runs with p_avoidDuplicates can therefore match against this
                            // message.
                            string noteMD5 = GetNoteMD5Hash(oNote);
                            oUserProperties = oNote.UserProperties;

                            oUserProperties.Add("SysUserProp", rdoUserPropertyType.olText).Value = noteMD5;
                        }

                        if (oNote != null)
                        {
                            // The field-by-field copy in EmailItemToRDOMail is used when the
                            // message carries an OLE object, when there is no usable temp file, or
                            // when Size is at or above 52428800 (50 × 1024 × 1024). Otherwise the
                            // temp file is imported.
                            if (IsOLEObjectPresent(p_sysEmail) || string.IsNullOrEmpty(strTempFilePath)
                                || !File.Exists(strTempFilePath) || p_sysEmail.Size >= 52428800)
                            {
                                // The folder name comparison ignores case, so "DRAFTS" and
                                // "drafts" both mark the item as a draft for EmailItemToRDOMail.
                                if (!string.IsNullOrEmpty(oDestFolder.Name) && oDestFolder.Name.Equals("Drafts", StringComparison.OrdinalIgnoreCase))
                                    isDraftFolder = true;
                                else
                                    isDraftFolder = false;

                                EmailItemToRDOMail(p_sysEmail, ref oNote, isDraftFolder);
                            }
                            else if (!string.IsNullOrEmpty(strTempFilePath) && File.Exists(strTempFilePath))
                            {
                                try
                                {
                                    oNote.Import(strTempFilePath, PSTFormatsType.olRFC822_Redemption);

                                    // If the olRFC822_Redemption import leaves the item with zero
                                    // size and no sender name, sender address or body, the same
                                    // file is imported again with olRFC822_Outlook as a second
                                    // parser.
                                    if (oNote.Size == 0 && string.IsNullOrEmpty(oNote.SenderEmailAddress) && string.IsNullOrEmpty(oNote.SenderName)
                                        && string.IsNullOrEmpty(oNote.Body))
                                    {
                                        oNote.Import(strTempFilePath, PSTFormatsType.olRFC822_Outlook);
                                    }

                                    // DateTime.MinValue and DateTime.MaxValue are treated as
                                    // meaning no date, so the imported ReceivedTime is kept unless
                                    // the Mail object holds a real value.
                                    if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                                        oNote.ReceivedTime = p_sysEmail.ReceivedDateTime;

                                    // Recipients from the import take precedence. To, CC and BCC
                                    // from the Mail object are copied only where the imported
                                    // field came back empty; for example, an imported To of ""
                                    // with a Mail To of "x" becomes "x".
                                    if (string.IsNullOrEmpty(oNote.To) && !string.IsNullOrEmpty(p_sysEmail.To))
                                    {
                                        oNote.To = p_sysEmail.To;
                                    }

                                    if (string.IsNullOrEmpty(oNote.CC) && !string.IsNullOrEmpty(p_sysEmail.CC))
                                    {
                                        oNote.CC = p_sysEmail.CC;
                                    }

                                    if (string.IsNullOrEmpty(oNote.BCC) && !string.IsNullOrEmpty(p_sysEmail.BCC))
                                    {
                                        oNote.BCC = p_sysEmail.BCC;
                                    }

                                    // A flag request is copied together with its due date. An
                                    // empty FlagRequest leaves both fields as imported.
                                    if (!string.IsNullOrEmpty(p_sysEmail.FlagRequest))
                                    {
                                        oNote.FlagRequest = p_sysEmail.FlagRequest;
                                        oNote.FlagDueBy = p_sysEmail.FlagDueBy;
                                    }

                                    // Only a set reminder is copied; a false ReminderSet does not
                                    // clear a reminder that the import produced.
                                    if (p_sysEmail.ReminderSet)
                                    {
                                        oNote.ReminderSet = true;
                                        oNote.ReminderTime = p_sysEmail.ReminderTime;
                                    }

                                    // Importance outside 0 to 2 is ignored, so a value such as 5
                                    // or -1 leaves the imported importance in place.
                                    if (p_sysEmail.Importance >= 0 
                                        && p_sysEmail.Importance <= 2)
                                        oNote.Importance = p_sysEmail.Importance;

                                    // Categories and RTFBody each sit in their own try with an
                                    // empty catch. A failure to set either one is dropped silently
                                    // and does not send the message down the fallback path in the
                                    // outer catch.
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(p_sysEmail.Categories))
                                            oNote.Categories = p_sysEmail.Categories;
                                    }
                                    catch
                                    { }

                                    try
                                    {
                                        if (!string.IsNullOrEmpty(p_sysEmail.RTFBody))
                                            oNote.RTFBody = p_sysEmail.RTFBody;
                                    }
                                    catch
                                    { }

                                    if (p_sysEmail.SentOn != DateTime.MinValue && p_sysEmail.SentOn != DateTime.MaxValue)
                                        oNote.SentOn = p_sysEmail.SentOn;

                                    if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                                        oNote.ReceivedTime = p_sysEmail.ReceivedDateTime;

                                    // Items in any folder not named drafts (compared ignoring
                                    // case) are marked as sent.
                                    if (!oDestFolder.Name.Equals("drafts", StringComparison.OrdinalIgnoreCase))
                                        oNote.Sent = true;

                                    //for the embed objects attachment
                                    #region embed objects attachment
                                    if (IsEmbeddedItemsPresent(p_sysEmail))
                                    {
                                        // Each attachment of the source message is handled in its
                                        // own try, so a failing attachment is logged as "In loop"
                                        // and the rest are still processed. Null entries are
                                        // skipped.
                                        for (short indx = 0; indx < p_sysEmail.Attachments.Count; indx++)
                                        {
                                            try
                                            {
                                                Attachment objSysEmailAttachment = (Attachment)p_sysEmail.Attachments[indx];

                                                if (null == objSysEmailAttachment)
                                                    continue;

                                                // An attachment flagged IsEmbeded with a non-null
                                                // EmbeddedMessage is mapped as an embedded item. Any
                                                // other attachment is considered only when its
                                                // FileName ends in ".eml".
                                                if (objSysEmailAttachment.IsEmbeded && null != objSysEmailAttachment.EmbeddedMessage)
                                                {
                                                    GenericMessageItem embeddedMessage = (GenericMessageItem)objSysEmailAttachment.EmbeddedMessage;

                                                    RDOAttachment mailIntenal = null;
                                                    object parent = oNote;

                                                    // The switch matches the lowercased full type name.
                                                    // Each of the six listed kinds calls
                                                    // MapToRDOEmbeddedAttachmentObject with oNote as
                                                    // parent and the same
                                                    // "torteza.sysmessagingitems.mail" argument, and any
                                                    // other type falls through with nothing attached.
                                                    switch (embeddedMessage.GetType().ToString().ToLower())
                                                    {
                                                        case "torteza.sysmessagingitems.contactitem":
                                                            MapToRDOEmbeddedAttachmentObject(
                                                                "torteza.sysmessagingitems.mail",
                                                                ref parent,
                                                                ref mailIntenal, objSysEmailAttachment);
                                                            break;

                                                        case "torteza.sysmessagingitems.appointmentitem":
                                                            MapToRDOEmbeddedAttachmentObject(
                                                                "torteza.sysmessagingitems.mail",
                                                                ref parent,
                                                                ref mailIntenal, objSysEmailAttachment);
                                                            break;

                                                        case "torteza.sysmessagingitems.noteitem":
                                                            MapToRDOEmbeddedAttachmentObject(
                                                                "torteza.sysmessagingitems.mail",
                                                                ref parent,
                                                                ref mailIntenal, objSysEmailAttachment);
                                                            break;

                                                        case "torteza.sysmessagingitems.journalitem":
                                                            MapToRDOEmbeddedAttachmentObject(
                                                                "torteza.sysmessagingitems.mail",
                                                                ref parent,
                                                                ref mailIntenal, objSysEmailAttachment);
                                                            break;

                                                        case "torteza.sysmessagingitems.taskitem":
                                                            MapToRDOEmbeddedAttachmentObject(
                                                                "torteza.sysmessagingitems.mail",
                                                                ref parent,
                                                                ref mailIntenal, objSysEmailAttachment);
                                                            break;

                                                        case "torteza.sysmessagingitems.mail":
                                                            MapToRDOEmbeddedAttachmentObject(
                                                                "torteza.sysmessagingitems.mail",
                                                                ref parent,
                                                                ref mailIntenal, objSysEmailAttachment);
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    // EndsWith here is case-sensitive, so "Report.EML"
                                                    // is not converted. A matching file is written to
                                                    // the temp folder, imported into a new mail item in
                                                    // the destination folder, saved out as a .msg file
                                                    // and attached to oNote. For FileName "Report.eml",
                                                    // the temp files are Report.eml and Report.msg under
                                                    // m_strTempFolderPath, and the attachment is shown
                                                    // as "Report.msg".
                                                    if (!string.IsNullOrEmpty(objSysEmailAttachment.FileName)
                                                        && objSysEmailAttachment.FileName.EndsWith(".eml"))
                                                    {
                                                        try
                                                        {
                                                            string strNewEmailFilePathTemp = null;
                                                            string emailSubject = null;
                                                            string attachment_Msg_file_name = null;

                                                            // emailSubject cuts FileName at its first ".eml", so
                                                            // "a.eml.eml" gives "a", and any directory part of
                                                            // FileName stays in the subject.
                                                            if (!string.IsNullOrEmpty(objSysEmailAttachment.FileName))
                                                                emailSubject = objSysEmailAttachment.FileName.Remove(objSysEmailAttachment.FileName.IndexOf(
                                                                    ".eml"));
                                                            else
                                                                emailSubject = "No subject";


                                                            string attachmentLeafName = Path.GetFileName(objSysEmailAttachment.FileName);
                                                            if (string.IsNullOrEmpty(attachmentLeafName))
                                                                attachmentLeafName = "no subject.eml";

                                                            if (!string.IsNullOrEmpty(objSysEmailAttachment.FileName))
                                                                attachment_Msg_file_name = m_strTempFolderPath + Path.DirectorySeparatorChar +
                                                                    attachmentLeafName;
                                                            else
                                                                attachment_Msg_file_name =
                                                                    m_strTempFolderPath + Path.DirectorySeparatorChar +
                                                                    "no subject.eml";

                                                            if (null != objSysEmailAttachment.AsArray)
                                                                File.WriteAllBytes(attachment_Msg_file_name, objSysEmailAttachment.AsArray);

                                                            // The .msg name drops everything in the leaf name
                                                            // from its first ".eml" onward, so "Report.eml"
                                                            // gives "Report.msg". A leaf with no ".eml" keeps
                                                            // its whole name and gains ".msg".
                                                            int emlIndex = attachmentLeafName.IndexOf(".eml");
                                                            string msgBaseName = emlIndex >= 0 ? attachmentLeafName.Remove(emlIndex) : attachmentLeafName;

                                                            strNewEmailFilePathTemp =
                                                                m_strTempFolderPath + Path.DirectorySeparatorChar +
                                                                msgBaseName + ".msg";

                                                            RDOMail oMail1 = null;

                                                            // oMail1 is a scratch item used only to turn the
                                                            // .eml into a .msg file through SaveAs. It is not
                                                            // saved here, and the .msg file, not this item, is
                                                            // what gets attached.
                                                            oMail1 = (RDOMail)oDestFolder.Items.Add(rdoItemType.olMailItem);

                                                            oMail1.Import(attachment_Msg_file_name, PSTFormatsType.olRFC822_Redemption);

                                                            oMail1.SaveAs(strNewEmailFilePathTemp, rdoSaveAsType.olMSG);

                                                            RDOAttachments objRDOAttachments = (RDOAttachments)oNote.Attachments;
                                                            // The new attachment keeps the source attachment's
                                                            // Position and is named after emailSubject with
                                                            // ".msg" appended.
                                                            objRDOAttachments.Add(strNewEmailFilePathTemp, null, objSysEmailAttachment.Position, 
                                                                emailSubject + ".msg");
                                                        }
                                                        catch (Exception exp)
                                                        {
                                                            m_objLogFile.LogInformation("In else");
                                                            m_objLogFile.LogError("RedemptionWriter", strMethodName, exp);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception excep)
                                            {
                                                m_objLogFile.LogInformation("In loop");
                                                m_objLogFile.LogError("RedemptionWriter", strMethodName, excep);
                                            }
                                        }
                                        // RemoveAllEmbededEMLAttachments runs once per message
                                        // that had embedded items, after every conversion in the
                                        // loop has been attached to oNote.
                                        RemoveAllEmbededEMLAttachments(ref oNote);
                                    }
                                    #endregion embed objects attachment

                                    // The read state comes from the Mail object rather than from
                                    // the imported file.
                                    oNote.UnRead = p_sysEmail.UnRead;
                                }
                                catch (Exception Excep)
                                {
                                    // Any exception in the import path, including one raised by
                                    // attachment code outside its own tries, falls back to a
                                    // field-by-field copy through EmailItemToRDOMail. That copy is
                                    // written onto the same oNote, which may already hold partly
                                    // imported data.
                                    m_objLogFile.LogDebug(" Exception for mail : " + p_sysEmail.Subject);
                                    m_objLogFile.LogDebug(" Exception for mail : " + strTempFilePath);
                                    m_objLogFile.LogError("RedemptionWriter", strMethodName + "::: Creating Mail Inner ->", " Exception :" + Excep);

                                    // This draft test compares the uppercased name with "DRAFTS",
                                    // which matches the case-insensitive test used before the
                                    // first EmailItemToRDOMail call.
                                    isDraftFolder = (oDestFolder.Name.ToUpper() == "DRAFTS") ? true : false;

                                    EmailItemToRDOMail(p_sysEmail, ref oNote, isDraftFolder);
                                }
                            }
                            else
                                m_objLogFile.LogDebug("Export not handled for this case..!!");
                        }

                        // The sender is set only when both SenderName and SenderEmailAddress are
                        // present. A one-off SMTP entry is built from them and used for both
                        // Sender and SentOnBehalfOf.
                        string senderSMTP = "";
                        if (!string.IsNullOrEmpty(p_sysEmail.SenderName) && !string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                        {
                            up = m_RDOSessionForDest.AddressBook;

                            if (!p_sysEmail.SenderName.Contains("@"))
                                senderSMTP = up.CreateOneOffEntryID(p_sysEmail.SenderName, "SMTP", p_sysEmail.SenderEmailAddress, false, true);
                            else
                                senderSMTP = up.CreateOneOffEntryID(p_sysEmail.SenderEmailAddress, "SMTP", p_sysEmail.SenderName, false, true);

                            ae = up.GetAddressEntryFromID(senderSMTP);

                            oNote.Sender = ae;
                            oNote.SentOnBehalfOf = ae;
                        }
                        // Save is retried while DiskFullContinue stays true; if it is false on
                        // entry, the item is never saved and the method returns false. Errors are
                        // recognised by the MAPI error names in their message text. Disk-full
                        // raises RaiseOnExportDriveFull and loops for another try. A
                        // not-enough-memory error with a temp file re-imports it with
                        // olRFC822_Outlook, saves, and still loops again. Any other error is
                        // logged and stops the loop.
                        while (DiskFullContinue)
                        {
                            try
                            {
                                oNote.Save();
                                success = true;
                                break;
                            }
                            catch (Exception saveExp)
                            {
                                if (saveExp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                {
                                    RaiseOnExportDriveFull();
                                }
                                else if (saveExp.Message.Contains("MAPI_E_NOT_ENOUGH_MEMORY") &&
                                    !string.IsNullOrEmpty(strTempFilePath) && File.Exists(strTempFilePath))
                                {
                                    // This Save has no try of its own, so a failure here escapes
                                    // to the catch that wraps the whole item build.
                                    oNote.Import(strTempFilePath, PSTFormatsType.olRFC822_Outlook);
                                    oNote.Save();
                                }
                                else
                                {
                                    m_objLogFile.LogError("RedemptionWriter", strMethodName, saveExp);
                                    success = false;
                                    break;
                                }
                                success = false;
                            }
                        }
                    }
                    catch (Exception Excep)
                    {
                        // Disk-full failures raised anywhere in the item build also trigger
                        // RaiseOnExportDriveFull before the error is logged and success is set to
                        // false.
                        if (Excep.Message.Contains(" MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        success = false;
                        m_objLogFile.LogError("RedemptionWriter", strMethodName + "::: Creating Mail Inner ->", " Exception :" + Excep);
                    }
                }
                catch (Exception Excep)
                {
                    m_objLogFile.LogError("RedemptionWriter", strMethodName + "::: Creating Mail Outer->", " Exception :" + Excep);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName + "::: Outer loop ->", " Exception :" + exp);
            }
            finally
            {
                // Each non-null COM reference is released and cleared, whether the method returned
                // on a duplicate, a successful save or a caught exception.
                if (null != oNoteMail)
                {
                    Marshal.ReleaseComObject(oNoteMail);
                    oNoteMail = null;
                }

                if (null != oRestrictedItems)
                {
                    Marshal.ReleaseComObject(oRestrictedItems);
                    oRestrictedItems = null;
                }

                if (null != oItems)
                {
                    Marshal.ReleaseComObject(oItems);
                    oItems = null;
                }

                if (null != oNote)
                {
                    Marshal.ReleaseComObject(oNote);
                    oNote = null;
                }

                if (null != createdMail)
                {
                    Marshal.ReleaseComObject(createdMail);
                    createdMail = null;
                }

                if (null != up)
                {
                    Marshal.ReleaseComObject(up);
                    up = null;
                }

                if (null != ae)
                {
                    Marshal.ReleaseComObject(ae);
                    ae = null;
                }

                if (null != oUserProperties)
                {
                    Marshal.ReleaseComObject(oUserProperties);
                    oUserProperties = null;
                }
            }

            return success;
        }

        /// <summary>
        /// Builds a mail item in p_objDestFolder straight from the fields of the Mail object, with
        /// no temp file involved, and saves it. The item is added with the folder's DefaultItemType
        /// and cast to RDOMail, and ReceivedTime is set equal to SentOn. Any exception outside the
        /// attachment loop is logged, and the item is then not saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createMailItem(RDOFolder p_objDestFolder, Mail p_objSysEmail)
        {
            string strMethodName = "createMailItem";
            try
            {
                RDOMail oMail = (RDOMail)p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);
                oMail.SentOn = p_objSysEmail.SentOn;
                oMail.ReceivedTime = oMail.SentOn;
                oMail.ReceivedByName = p_objSysEmail.ReceivedByName;
                oMail.SenderEmailAddress = p_objSysEmail.SenderEmailAddress;
                oMail.To = p_objSysEmail.To;
                oMail.CC = p_objSysEmail.CC;
                oMail.BCC = p_objSysEmail.BCC;
                oMail.Subject = p_objSysEmail.Subject;
                oMail.DeleteAfterSubmit = Convert.ToBoolean(p_objSysEmail.IsDeleted);
                oMail.FlagStatus = p_objSysEmail.FlagStatus;
                oMail.Importance = Convert.ToInt16(p_objSysEmail.Importance);
                oMail.ReadReceiptRequested = p_objSysEmail.ReadReceiptRequested;
                string[] p_SenderName;
                string p_SentOnBehalfOfEmailAddress;

                if (p_objSysEmail.SenderName.Contains("\\"))
                {
                    p_SenderName = p_objSysEmail.SenderName.Split('<');
                }
                else if (p_objSysEmail.SenderName.Contains("<"))
                {
                    p_SenderName = p_objSysEmail.SenderName.Split('<');
                }
                else
                {
                    p_SenderName = p_objSysEmail.SenderName.Split('@');                    
                }
                p_SentOnBehalfOfEmailAddress = p_SenderName[p_SenderName.Length - 1];
                oMail.SenderName = p_objSysEmail.SenderName;

                oMail.Sent = true;
                // The whole To string is added as a single recipient entry.
                oMail.Recipients.Add(oMail.To);
                oMail.SentOnBehalfOfName = p_objSysEmail.SentOnBehalfOfName;
                oMail.OriginatorDeliveryReportRequested = p_objSysEmail.OriginatorDeliveryReportRequested;

                // BodyFormat is matched on its ToString text. RICHTEXT sets format 1 and HTML sets
                // format 2, PLAINTEXT leaves the format alone, and each of these three copies
                // Body. Any other text copies no body.
                switch (p_objSysEmail.BodyFormat.ToString())
                {
                    case "RICHTEXT":
                        oMail.DownloadPictures = true;
                        oMail.BodyFormat = 1;
                        oMail.Body = p_objSysEmail.Body;
                        break;
                    case "HTML":
                        oMail.DownloadPictures = true;
                        oMail.BodyFormat = 2;
                        oMail.Body = p_objSysEmail.Body;
                        break;
                    case "PLAINTEXT":
                        oMail.Body = p_objSysEmail.Body;
                        break;
                    default:
                        break;
                }

                //Adding files as attachments recieved
                if (p_objSysEmail.Attachments.Count > 0)
                {
                    ArrayList strAttachmentPath = p_objSysEmail.Attachments;

                    // Attachments is read as an ArrayList of file paths. Each element must be a
                    // string, because a non-string element makes the foreach cast throw into the
                    // outer catch, and the item is then never saved. Each file is attached and
                    // then deleted from disk. A path whose Add fails is logged, is not deleted,
                    // and the next path is tried.
                    foreach (string strPath in strAttachmentPath)
                    {
                        try
                        {
                            // i is reset to 0 on every pass, so every attachment is added with
                            // position 1.
                            int i = 0;
                            oMail.Attachments.Add(strPath, 1, i + 1, "");
                            System.IO.File.Delete(strPath);
                        }
                        catch (Exception Excep)
                        {
                            m_objLogFile.LogError("RedemptionWriter", strMethodName + ": Adding Attachments -> ", " Exception :" + Excep);
                        }
                    }
                }
                oMail.Sent = true;
                oMail.Save();
            }
            catch (Exception Excep)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName + " -> ",
                    " Exception :" + Excep);
            }
        }
        /// <summary>
        /// Splits a semicolon-separated list of paths without trimming or dropping blanks, so
        /// "a;b;" gives three entries, the last one empty. A null argument throws inside the try,
        /// the error is logged, and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            string strMethodName = "getAttachmentPaths";
            string[] strAttachPaths = null;
            try
            {
                strAttachPaths = p_strAttachPaths.Split(';');
            }
            catch (Exception Excep)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName,
                    " Exception :" + Excep);
            }
            return strAttachPaths;
        }
        /// <summary>
        /// Moves output to a new PST. The current session is closed, a fresh RDO session logs on to
        /// the store at f_fileName, and the shared fields m_RDOSessionForDest, m_RDOPstStoreDest
        /// and m_RDOFolderDest then point at that store and its IPM root folder. The store's
        /// display name is the file name without its extension, so "part2.pst" gives "part2". A
        /// failure is logged and leaves those fields in whatever state they had reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void splitNewPST(string f_fileName)
        {
            string strMethodName = "splitNewPST";
            string strDisplayName = string.Empty;
            try
            {
                CloseExistingSession();

                m_RDOSessionForDest = new RDOSessionClass();
                if (null == m_RDOSessionForDest)
                    return;

                strDisplayName = System.IO.Path.GetFileNameWithoutExtension(f_fileName);
                m_RDOPstStoreDest = m_RDOSessionForDest.LogonPstStore(f_fileName, 1, strDisplayName, null, null);
                m_RDOFolderDest = m_RDOPstStoreDest.IPMRootFolder;
            }
            catch (Exception Excep)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName,
                    " Exception :" + Excep);
            }
        }

        /// <summary>
        /// For the RDO Mail object to get the md5 hash so that while merging 
        /// we can avoid the duplicates
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetNoteMD5Hash(RDOMail p_EmailObj)
        {
            // Builds a comma-joined source string from the sender address, subject, ReceivedTime
            // text, an empty slot, recipient text, and the separately hashed plain and HTML
            // bodies. Inside the HTMLBody branch, the MD5 of that source, as hex, becomes the
            // result. Subject and sender have apostrophes doubled and are trimmed, so " It's "
            // contributes "It''s". An exception is logged, and strNoteMD5 is returned as it stood,
            // starting from an empty string.
            string strMethodName = "GetNoteMD5Hash";
            string strNoteMD5 = string.Empty;
            try
            {
                //To get Subject
                string strSubject = "";
                if (string.IsNullOrEmpty(p_EmailObj.Subject))
                {
                    strSubject = "";
                }
                else
                {
                    strSubject = p_EmailObj.Subject;
                    strSubject = strSubject.Trim();
                    strSubject = strSubject.Replace("'", "''");
                }

                //To get Sender's Email Address
                string strSenderEmail = "";
                if (string.IsNullOrEmpty(p_EmailObj.SenderEmailAddress))
                {
                    strSenderEmail = "";
                }
                else
                {
                    strSenderEmail = p_EmailObj.SenderEmailAddress;
                    strSenderEmail = strSenderEmail.Replace("'", "''");
                }

                //To get Received Date Time
                string strDateTime = null;
                if (p_EmailObj.ReceivedTime.ToString() != "")
                {
                    strDateTime = createDateTime(p_EmailObj.ReceivedTime.Day, 
                        p_EmailObj.ReceivedTime.Month,
                        p_EmailObj.ReceivedTime.Second,
                        p_EmailObj.ReceivedTime.Minute,
                        p_EmailObj.ReceivedTime.Hour,
                        p_EmailObj.ReceivedTime.Year);
                }
                else
                {
                    strDateTime = "";
                }
                string strApplendedNo = "";
                string strHashSource = "";
                //To get To addresses TO,CC
                string strTo = "";
                string strCC = "";

                strHashSource = strSenderEmail.Trim() + "," + strSubject.Trim() + "," + strDateTime.Trim() + "," + strApplendedNo.Trim();

                // Each recipient part already ends with a comma before it is appended, so an empty
                // To still adds ",," to the source.
                strTo += p_EmailObj.To;
                strTo += ",";
                if (strTo != null)
                    strHashSource = strHashSource + "," + strTo.Trim();

                strCC += p_EmailObj.To;
                strCC += ",";
                if (strCC != null)
                    strHashSource = strHashSource + "," + strCC.Trim();

                //To get body of the mail body, html
                if (null != p_EmailObj.Body)
                {
                    // Bodies are trimmed, stripped of every space character and hashed on their
                    // own before being appended. Bodies that differ only in spaces therefore give
                    // the same part, and only the 32-character digest enters the source.
                    string strbody = p_EmailObj.Body.Trim();
                    strHashSource = strHashSource + "," + createMD5Hash(strbody.Replace(" ", string.Empty));
                }
                if (null != p_EmailObj.HTMLBody)
                {
                    string strHTMLBody = p_EmailObj.HTMLBody;
                    if (null != strHTMLBody)
                    {
                        string strbody = strHTMLBody.Trim();
                        strHashSource = strHashSource + "," + createMD5Hash(strbody.Replace(" ", string.Empty));
                    }
                    strNoteMD5 = createMD5Hash(strHashSource);
                }
            }
            catch (Exception Excep)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName, Excep);
            }
            return strNoteMD5;
        }

        /// <summary>
        /// Hashes the ASCII bytes of input with MD5 and returns the 16-byte digest as 32 uppercase
        /// hex characters, two per byte via "X2", so a byte of 10 becomes "0A". Encoding.ASCII
        /// turns each non-ASCII character into '?', so texts that differ only in such characters
        /// hash the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string createMD5Hash(string input)
        {
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);
            StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Formats the parts with the "{0}-{1}-{2} {3}:{4}:{5}" pattern as year-month-day
        /// hour:minute:second text. The same text serves as the value in the ReceivedTime Restrict
        /// filter and as the date part of the hash source. An exception is logged and an empty
        /// string is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec, int p_iMin, int p_iHr,
                                      int p_iYear)
        {
            string strMethodName = "createDateTime";
            int day = 0;
            int month = 0;
            int hr = 0;
            int min = 0;
            int sec1 = 0;
            int sec2 = 0;
            int total_sec = 0;
            string strday = "";
            string strmonth = "";
            string stryear = "";
            string strhr = "";
            string strmin = "";
            string strsec = "";
            string strreturn = "";
            try
            {
                day = p_iDay;
                month = p_iMonth;
                sec2 = p_iSec;
                min = p_iMin;
                hr = p_iHr;

                stryear = p_iYear.ToString();

                // Hour, minute, day and month below 10 get a leading zero, so hour 7 and minute 4
                // give "07:04". The year is written as is, without padding.
                if (hr < 10)
                {
                    strhr = "0" + hr.ToString();
                }
                else
                {
                    strhr = hr.ToString();
                }


                if (min < 10)
                {
                    strmin = "0" + min.ToString();
                }
                else
                {
                    strmin = min.ToString();
                }

                if (sec2 > 0)
                {
                    sec1 = sec2 - 1;
                    if (sec1 < 10)
                    {
                        strsec = "0" + sec1.ToString();
                    }
                    else
                    {
                        strsec = sec1.ToString();
                    }
                }
                else
                {
                    sec1 = sec2;
                    strsec = "0" + sec1.ToString();
                }

                if (sec2 < 59)
                {
                    total_sec = sec2 + 1;
                    if (total_sec < 10)
                    {
                        strday = "0" + total_sec.ToString();
                    }
                    else
                    {
                        strday = total_sec.ToString();
                    }
                }
                else
                {
                    sec1 = sec2;
                    strday = "0" + total_sec.ToString();
                }

                //for days
                if (day < 10)
                {
                    strday  = "0" + day.ToString();
                }
                else
                {
                    strday = day.ToString();
                }

                if (month < 10)
                {
                    strmonth = "0" + month.ToString();
                }
                else
                {
                    strmonth = month.ToString();
                }

                // Application.DoEvents pumps pending Windows Forms messages on each call, so UI
                // events can run in the middle of a save or a duplicate check.
                Application.DoEvents();
                System.Text.StringBuilder sb = new System.Text.StringBuilder(100);
                sb.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}",
                    stryear, strmonth, strday, strhr, strmin, strsec);
                strreturn = sb.ToString();
            }
            catch (Exception Excep)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName, Excep);
            }
            return strreturn;
        }

        /// <summary>
        /// Gets writer Id
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override System.Guid GetWriterID()
        {
            // Returns the m_guid field as this writer's identifier.
            return this.m_guid;
        }

        /// <summary>
        /// To release object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Release()
        {
            // Saves the destination store, logs the session off, releases the store, session and
            // root folder COM objects, and clears those fields. It then deletes
            // m_strTempFolderPath with everything in it and forces a garbage collection. All steps
            // run in order inside one try, so if the store field is null or Save throws, the error
            // is logged and none of the later cleanup runs, including the temp folder delete.
            string strMethodName = "Release";
            try
            {
                m_RDOPstStoreDest.Save();
                m_RDOSessionForDest.Logoff();
                Marshal.ReleaseComObject(m_RDOPstStoreDest);
                Marshal.ReleaseComObject(m_RDOSessionForDest);
                if (null != m_RDOFolderDest)
                    Marshal.ReleaseComObject(m_RDOFolderDest);

                m_RDOPstStoreDest = null;
                m_RDOSessionForDest = null;
                m_RDOFolderDest = null;

                if (Directory.Exists(m_strTempFolderPath))
                {
                    Directory.Delete(m_strTempFolderPath, true);
                }
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName, ex);
            }
        }
        /// <summary>
        /// Runs once before RedemptionWriter is first used and creates the shared m_objLogFile
        /// logger that every method here writes to, passing "LuceneSearchEngine" as its name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RedemptionWriter()
        {
            m_objLogFile = new ExceptionLogger("LuceneSearchEngine");
        }
    }
}
