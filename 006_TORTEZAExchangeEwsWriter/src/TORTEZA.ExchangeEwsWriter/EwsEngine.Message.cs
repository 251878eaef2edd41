/*
 * Converts a generic mail item into an Exchange Web Services Message and resolves the folders it
 * is written to. convertGenericMessageToMessage copies addresses, subject, categories, one body
 * form, importance, sensitivity, read state, times and flags. It passes most text through the
 * shared regEx field with replacement and hands the raw transport header string to
 * AddMessageHeader. GetCurrentFolderID and AddFolder use m_services to read, find or create
 * folders, and they record results in m_DestinationFolderID and the m_objFolderColl path cache.
 * Failures are logged through m_objLogFile rather than thrown, except those in
 * GetCurrentFolderID's search-or-create path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Independentsoft.Exchange;


namespace TORTEZA.ExchangeEwsWriter
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using TORTEZA.MessagingHelper;
    using TORTEZA.SysMessagingItems;
    using Mailbox = Independentsoft.Exchange.Mailbox;


    internal partial class EwsEngine
    {
        /// <summary>
        /// This method is called in order to map the Generic message object to a Message Object according to Exchange Web Services.
        /// </summary>
        /// <param name="p_tempMail">Mail Object to be mapped to a message object.</param>
        /// <returns>An object of type Message is returned.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Message convertGenericMessageToMessage(Mail p_tempMail)
        {
            // The message is built before the null check, so a null p_tempMail yields an empty
            // Message whose From is a blank Mailbox; the same object is returned, partly filled,
            // when a later step throws.
            Message message = new Message();
            EmailAddress emailId = new EmailAddress();
            Category category = new Category();
            message.From = new Mailbox();
            string strBody = "";
            // Only ';' separates To, CC and BCC entries; the Categories block later replaces this
            // array with ',' and ';', which does not affect recipients because they are already
            // processed by then.
            char[] delim = new char[] { ';' };

            if (p_tempMail != null)
            {
                try
                {
                    #region From/RecipientType

                    // Embedded null characters are stripped before the '@' test so that the
                    // address is tested as plain text.
                    if ((p_tempMail.SenderEmailAddress != null) && (p_tempMail.SenderEmailAddress != ""))
                    {
                        emailId.Address = (p_tempMail.SenderEmailAddress);
                        if (emailId.Address.Contains("\0"))
                            emailId.Address = emailId.Address.Replace("\0", "");
                        if (!emailId.Address.Contains("@"))
                        {
                            message.From.EmailAddress = emailId.Address + "@default.com";
                            message.From.Name = (p_tempMail.SenderEmailAddress).Replace("\0", "");
                        }
                        else
                            message.From.EmailAddress = (emailId.Address);
                    }
                    else if (p_tempMail.SenderEmailAddress == "")
                    {
                        // An empty sender yields just "@default.com", while a null sender leaves
                        // From without an address.
                        emailId.Address = (p_tempMail.SenderEmailAddress);
                        message.From.EmailAddress = emailId.Address + "@default.com";
                    }
                    if ((p_tempMail.To != null) && (p_tempMail.To != ""))
                    {
                        if (p_tempMail.To.Contains(";"))
                        {
                            string[] strToRecipient = p_tempMail.To.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string strtmp in strToRecipient)
                            {
                                message.ToRecipients.Add(new Mailbox((regEx.Replace(strtmp, replacement))));

                            }
                        }
                        else
                            message.ToRecipients.Add(new Mailbox((regEx.Replace(p_tempMail.To, replacement))));
                    }
                    // CC and BCC follow the same split-and-clean pattern as To, with a single
                    // value added as one mailbox when no ';' is present.
                    if ((p_tempMail.CC != null) && (p_tempMail.CC != ""))
                    {
                        if (p_tempMail.CC.Contains(";"))
                        {
                            string[] strArrCc = p_tempMail.CC.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string strtmp in strArrCc)
                            {
                                message.CcRecipients.Add(new Mailbox((regEx.Replace(strtmp, replacement))));
                            }
                        }
                        else
                            message.CcRecipients.Add(new Mailbox((regEx.Replace(p_tempMail.CC, replacement))));
                    }
                    if ((p_tempMail.BCC != null) && (p_tempMail.BCC != ""))
                    {
                        if (p_tempMail.BCC.Contains(";"))
                        {
                            string[] strArrBCc = p_tempMail.BCC.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string strtmp in strArrBCc)
                            {
                                message.BccRecipients.Add(new Mailbox((regEx.Replace(strtmp, replacement))));
                            }
                        }
                        else
                            message.BccRecipients.Add(new Mailbox((regEx.Replace(p_tempMail.BCC, replacement))));
                    }

                    #endregion

                    #region Subject
                    if ((p_tempMail.Subject != null)&&(p_tempMail.Subject != ""))
                    {
                        message.Subject = p_tempMail.Subject;
                        // The subject is stored after regEx substitution; a null or empty subject
                        // leaves the Message subject unset.
                        message.Subject = regEx.Replace(message.Subject, replacement);
                    }
                    #endregion

                    #region sender

                    // SenderName is used only when no name was set from a bare sender above, and
                    // unlike the other fields it is cleaned with an empty string instead of
                    // replacement.
                    if ((p_tempMail.SenderName != null) && (message.From.Name == null))
                    {
                        emailId.Name = regEx.Replace(p_tempMail.SenderName, "");
                        message.From.Name = emailId.Name;
                    }
                    #endregion

                    #region "Category"
                    if ((p_tempMail.Categories != null) && (p_tempMail.Categories != ""))
                    {
                        delim = new char[] { ',', ';' };
                        // Splitting without RemoveEmptyEntries still works because each piece is
                        // trimmed and empties are skipped; e.g. "Work, ;Home" yields "Work" and
                        // "Home".
                        string[] Categories = p_tempMail.Categories.Split(delim);
                        foreach (string str in Categories)
                        {
                            string cat = str.Trim();
                            if (cat != "")
                            {
                                cat = regEx.Replace(cat, replacement);
                                message.Categories.Add(cat);
                            }
                        }
                    }
                    #endregion

                    #region For Body of the message

                    // Exactly one body form is used, in this priority: raw HTML bytes, HTML
                    // string, RTF, then plain text.
                    if (p_tempMail.ByteArrHtmlBody != null)
                    {
                        if (p_tempMail.ByteArrHtmlBody != null)
                        {
                            // The bytes are first decoded with the item's code page when it is
                            // positive, otherwise with the platform default, so that the HTML can
                            // be searched for a declared charset.
                            byte[] htmlByte = p_tempMail.ByteArrHtmlBody;
                            //Initialization of strbody with HtmlBody
                            if (p_tempMail.InternetCodepage > 0)
                                strBody = System.Text.Encoding.GetEncoding(p_tempMail.InternetCodepage).GetString(htmlByte);
                            else
                                strBody = System.Text.Encoding.Default.GetString(htmlByte);

                            #region CodePage Check
                            
                            if (strBody.Contains("charset="))
                            {
                                // The first "charset=" occurrence is used: its 8 characters and
                                // any leading quotes or spaces are skipped, and the name stops at
                                // the first quote, '>', '/', ';' or whitespace. E.g.
                                // charset="utf-8"> gives utf-8, and the bytes are then decoded
                                // again with that encoding, which takes precedence over
                                // InternetCodepage.
                                int index = strBody.IndexOf("charset=");
                                index = index + 8;
                                string str = strBody.Substring(index).TrimStart('"', '\'', ' ');
                                int count = str.IndexOfAny(new char[] { '"', '\'', '>', '/', ';', ' ', '\t', '\r', '\n' });
                                if (count < 0)
                                    count = str.Length;

                                string charSet = str.Substring(0, count);
                                if (charSet.Contains("\""))
                                {
                                    charSet = charSet.Replace("\"", "");

                                }
                                // An unknown charset name makes GetEncoding throw, which lands in
                                // the outer catch and leaves the body and all later fields unset.
                                if (charSet != "")
                                    strBody = System.Text.Encoding.GetEncoding(charSet).GetString(htmlByte);

                            }
                            #endregion

                            // Cleanup runs on the final decoded text, after any charset re-decode.
                            strBody = regEx.Replace(strBody, replacement);
                            message.Body = new Body(strBody, BodyType.HTML);
                        }
                    }
                    else if (p_tempMail.HTMLBody != null)
                    {
                        if (p_tempMail.HTMLBody != null)
                        {
                            if (p_tempMail.ByteArrHtmlBody != null)
                            {
                                byte[] htmlByte = p_tempMail.ByteArrHtmlBody;
                                //Initialization of strbody with HtmlBody
                                if (p_tempMail.InternetCodepage > 0)
                                    strBody = System.Text.Encoding.GetEncoding(p_tempMail.InternetCodepage).GetString(htmlByte);
                                else
                                    strBody = System.Text.Encoding.Default.GetString(htmlByte);
                                message.Body = new Body((regEx.Replace(strBody, replacement)), BodyType.HTML);
                            }
                            else
                            {
                                // Only the string form exists here, so it is cleaned and stored as
                                // an HTML body directly.
                                message.Body = new Body((regEx.Replace((p_tempMail.HTMLBody), replacement)), BodyType.HTML);
                            }
                        }
                    }
                    else if (p_tempMail.RTFBody != null)
                    {
                        if ((p_tempMail.RTFBody != null) && (p_tempMail.RTFBody != "") && (message.Body == null))
                        {
                            // The RTF is routed through a RichTextBox, and the control's Rtf
                            // value, not the input string, is stored as UTF-8 bytes in BodyRtf
                            // rather than in Body; the control is created and disposed for each
                            // message.
                            System.Windows.Forms.RichTextBox richtext = new System.Windows.Forms.RichTextBox();
                            richtext.Rtf = p_tempMail.RTFBody;
                            if (!string.IsNullOrEmpty(richtext.Rtf))
                            {
                                byte[] rtfByteBody = Encoding.UTF8.GetBytes(richtext.Rtf);
                                message.BodyRtf = rtfByteBody;
                                rtfByteBody = null;
                            }
                            richtext.Dispose();
                        }
                    }
                    else 
                    {
                        //Initialization of strbody with PlainTextBody
                        if ((p_tempMail.Body != null)&&(p_tempMail.Body != ""))
                            message.Body = new Body((regEx.Replace(p_tempMail.Body, replacement)), BodyType.Text);

                        // U+FFFE is removed from plain text after cleanup; Body is non-null here
                        // because the same non-empty test created it just above.
                        if (!string.IsNullOrEmpty(p_tempMail.Body))
                        {
                            if (message.Body.Text.Contains("\uFFFE"))
                            {
                                message.Body.Text = message.Body.Text.Replace("\uFFFE", "");
                            }
                        }
                    }
                    #endregion

                    #region Importance

                    // Only 0, 1 and 2 are mapped, to Low, Normal and High; any other value leaves
                    // the Message importance at its default.
                    if (p_tempMail.Importance >= 0 && p_tempMail.Importance < 3)
                    {
                        switch (p_tempMail.Importance)
                        {
                            case 2:
                                message.Importance = Importance.High;
                                break;
                            case 1:
                                message.Importance = Importance.Normal;
                                break;
                            case 0:
                                message.Importance = Importance.Low;
                                break;
                            default:
                                message.Importance = Importance.None;
                                break;
                        }
                    }
                    #endregion
                    #region sensitivity
                    // Values outside 0 to 3 leave sensitivity at its default.
                    switch (p_tempMail.Sensitivity)
                    {
                        case 0:
                            message.Sensitivity = Sensitivity.None;
                            break;
                        case 1:
                            message.Sensitivity = Sensitivity.Personal;
                            break;
                        case 2:
                            message.Sensitivity = Sensitivity.Private;
                            break;
                        case 3:
                            message.Sensitivity = Sensitivity.Confidential;
                            break;
                    }
                    #endregion

                    #region "Read/UnRead Status"
                    // IsRead is always set, as the inverse of UnRead.
                    if (p_tempMail.UnRead)
                        message.IsRead = false;
                    else
                        message.IsRead = true;
                    #endregion

                    #region Delivery Time
                    //Bug 444 Dont set time if the time is less than minvalue bcz it will result in error
                    if (p_tempMail.ReceivedDateTime > DateTime.MinValue)
                    {
                        // The received time is written as DeferredDeliveryTime and, converted to
                        // UTC, into the deferred delivery, message delivery and client submit MAPI
                        // properties, so all three carry the same instant.
                        message.DeferredDeliveryTime = p_tempMail.ReceivedDateTime;
                        message.ExtendedProperties.Add(new ExtendedProperty(MapiPropertyTag.PR_DEFERRED_DELIVERY_TIME, p_tempMail.ReceivedDateTime.ToUniversalTime()));
                        message.ExtendedProperties.Add(new ExtendedProperty(MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, p_tempMail.ReceivedDateTime.ToUniversalTime()));

                        message.ExtendedProperties.Add(new ExtendedProperty(MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, p_tempMail.ReceivedDateTime.ToUniversalTime()));
                    }
                    if (p_tempMail.SentOn > DateTime.MinValue)
                    {
                        // SentOn feeds DeferredSendTime and its UTC MAPI property only when it is
                        // later than DateTime.MinValue.
                        message.DeferredSendTime = p_tempMail.SentOn;
                        message.ExtendedProperties.Add(new ExtendedProperty(MapiPropertyTag.PR_DEFERRED_SEND_TIME, p_tempMail.SentOn.ToUniversalTime()));
                    }
                    #endregion
                    #region Flags

                    // FlagRequest is copied as is whenever the source has one.
                    if (p_tempMail.FlagRequest != null)
                        message.FlagRequest= p_tempMail.FlagRequest;

                    // 1 maps to Complete, 2 to Flagged and any larger value to NotFlagged; zero or
                    // negative values leave the flag status untouched.
                    if (p_tempMail.FlagStatus > 0)
                    {
                        switch (p_tempMail.FlagStatus)
                        {
                            case 1:
                                {
                                    message.FlagStatus = FlagStatus.Complete;

                                } break;

                            case 2:
                                {
                                   message.FlagStatus = FlagStatus.Flagged;
                                }
                                break;
                            default:
                                {
                                    message.FlagStatus = FlagStatus.NotFlagged;

                                } break;

                        }

                    }
                    // Codes 0 to 6 map to icon colours; any other code leaves FlagIcon at its
                    // default.
                    switch (p_tempMail.FlagIcon)
                    {
                        case 1:
                            message.FlagIcon = FlagIcon.Purple;
                            break;
                        case 2:
                            message.FlagIcon = FlagIcon.Orange;
                            break;
                        case 3:
                            message.FlagIcon = FlagIcon.Green;
                            break;
                        case 4:
                            message.FlagIcon = FlagIcon.Yellow;
                            break;
                        case 5:
                            message.FlagIcon = FlagIcon.Blue;
                            break;
                        case 6:
                            message.FlagIcon = FlagIcon.Red;
                            break;
                        case 0:
                            message.FlagIcon = FlagIcon.None;
                            break;
                    }
                    #endregion

                    #region Message Header
                    if ((p_tempMail.TransportMessageHeader != null) && (p_tempMail.TransportMessageHeader != ""))
                    {
                        // Headers are added only when the transport header text is non-empty;
                        // parsing failures are handled and logged inside AddMessageHeader, so they
                        // do not stop the rest of this mapping.
                        AddMessageHeader(ref message, p_tempMail.TransportMessageHeader);
                    }

                    #endregion

                    // The due date is stored as the flag completion time only when it is later
                    // than DateTime.MinValue.
                    if (p_tempMail.FlagDueBy > DateTime.MinValue)
                        message.FlagCompleteTime = p_tempMail.FlagDueBy;

                    if ((message.ToRecipients == null)
                        && (message.CcRecipients == null)
                            && (message.From == null) && (message.BccRecipients == null))
                        message.From.EmailAddress = "Default@default.com";

                }
                catch (Exception ex)
                {
                    // Errors are logged, not rethrown, so the caller still receives the partially
                    // built message.
                    m_objLogFile.LogError("EwsEngine", "convertGenericMessage", ex.Message);
                    m_objLogFile.LogError("EwsEngine", "convertGenericMessage", ex.StackTrace);
                }
                finally
                {
                    emailId = null;
                    category = null;
                }
            }
            return message;
        }

        /// <summary>
        /// This method is called in order to Add Message Header 
        /// </summary>
        /// <param name="f_tempMessage">Message object for which the message headers are to be added</param>
        /// <param name="p_transpostString">A string containing Transport Message Headers </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMessageHeader(ref Message f_tempMessage,string p_transpostString)
        {
            // The transport header text is parsed by MailManipulator into a map of header name to
            // its values, and each value becomes its own InternetMessageHeader, so a header that
            // appears twice yields two entries under the same name.
            MailManipulator objMailManipulaor = new MailManipulator();
            Dictionary<string, ArrayList> messageHeaders = new Dictionary<string, ArrayList>();
     
            #region headers
            try
            {
                objMailManipulaor.getInternetHeaderProps(p_transpostString,
                                        out messageHeaders, true);
                foreach (string strKey in messageHeaders.Keys)
                {
                    // The nested empty catches skip one bad key or value while the remaining
                    // headers are still added; only a failure in parsing or in enumerating the
                    // keys is logged.
                    try
                    {
                        foreach (string strValue in messageHeaders[strKey])
                        {
                            try
                            {
                                f_tempMessage.InternetMessageHeaders.Add(new InternetMessageHeader(strKey, strValue));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("EwsEngine", "AddMessageHeader", ex.Message);
                m_objLogFile.LogError("EwsEngine", "AddMessageHeader", ex.StackTrace);
            }
            #endregion
        }

        /// <summary>
        /// This method is called in order to determine the destination folder.
        /// If the parent folder cannot be read, a folder with the given name is searched in the mailbox or created.
        /// </summary>
        /// <returns>The id of the folder that was found or created; null when the parent folder was found.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderId GetCurrentFolderID(FolderId parentId, string currentFoldName, bool f_bIsFolderCreated,Folder p_objFolder)
        {
            // This stays null unless the search-or-create path runs, so a null result means
            // parentId was readable.
            FolderId oPersFolderId = null;
            try
            {
                Independentsoft.Exchange.Folder tempFolder = null;
                // A non-null folder makes parentId the destination; a null folder returned without
                // an exception leaves m_DestinationFolderID unchanged and the method returns null.
                tempFolder = m_services.GetFolder(parentId);
                if (tempFolder != null)
                    m_DestinationFolderID = parentId;
            }
            catch (Exception)
            {

                // Any exception from GetFolder is treated as a missing parent, and the whole tree
                // under the mailbox root is then searched deeply; exceptions thrown from here on
                // are not caught and reach the caller.
                FindFolderResponse response = m_services.FindFolder(StandardFolder.MailboxRoot, FolderQueryTraversal.Deep);
                for (int iFolderIndex = 0; iFolderIndex < response.Folders.Count; iFolderIndex++)
                {
                    // Matching uses exact, case-sensitive equality on DisplayName, and the first
                    // match in response order wins.
                    if (currentFoldName == response.Folders[iFolderIndex].DisplayName)
                    {
                        oPersFolderId = response.Folders[iFolderIndex].FolderId;
                        m_DestinationFolderID = oPersFolderId;
                        break;

                    }
                }
                if (oPersFolderId == null)
                {
                    // With no match, a new folder is created directly under the mailbox root, not
                    // under parentId.
                    oPersFolderId = m_services.CreateFolder(currentFoldName, StandardFolder.MailboxRoot);
                    m_DestinationFolderID = oPersFolderId;
                }

            }
            return oPersFolderId;

        }

        /// <summary>
        /// This method checks whether the folder exists in the current one. If not it will be added to the present one.
        /// </summary>
        /// <param name="p_objFolder"> Folder object which needs to be generated.</param>
        /// <returns>True if the folder was found or generated.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddFolder(Folder p_objFolder)
        {
            bool blnstatus = false;
            try
            {
                // The retry counter is reset to 1 before each lookup.
                m_RetryCount = 1;
                Independentsoft.Exchange.Folder tempFolder = getFolder(p_objFolder);
                if (tempFolder != null)
                {
                    // The first FolderId cached for a path is kept; a later call for the same path
                    // returns true without replacing it.
                    if(!m_objFolderColl.ContainsKey(p_objFolder.m_folderPath))
                        m_objFolderColl.Add(p_objFolder.m_folderPath, tempFolder.FolderId);
                    blnstatus = true;
                }
                return blnstatus;
            }
            catch (Exception Ex)
            {
                // Lookup failures are logged and reported to the caller as false.
                m_objLogFile.LogError("EwsEngine", "AddFolder", Ex.Message);
                m_objLogFile.LogError("EwsEngine", "AddFolder", Ex.StackTrace);
            }
            return blnstatus;
        }

        
    }
}
