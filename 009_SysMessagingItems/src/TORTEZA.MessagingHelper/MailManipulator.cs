using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using TORTEZA.SysMessagingItems;
using Logger;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Turns model mails into RFC 822 (.eml) files and reads internet transport headers, over MimeKit.
    /// </summary>
    public class MailManipulator
    {
        #region data members
        private const string CLASS_NAME = "MailManipulator";
        /// <summary>
        /// Headers written from the item's own members, or that describe the MIME structure:
        /// never copied from the transport headers.
        /// </summary>
        private static readonly HashSet<string> m_OwnHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "From", "Sender", "Reply-To", "To", "Cc", "Bcc", "Subject", "Date", "Message-ID", "Importance", "MIME-Version",
            "Content-Type", "Content-Transfer-Encoding", "Content-Disposition", "Content-ID", "Content-Description"
        };
        #endregion

        #region public functions
        /// <summary>
        /// Writes the mail as an RFC 822 message: From, To, Cc, Bcc, Subject, Date, Message-ID, importance and the
        /// other transport headers, the plain and HTML bodies, the file attachments and the embedded items (as message/rfc822).
        /// To, CC and BCC are ";"-separated recipients ("Name &lt;address&gt;" or "address"); a recipient without an address
        /// is kept as an empty group of that name.
        /// </summary>
        /// <param name="p_objMail">The mail to write.</param>
        /// <param name="p_strEmlFilePath">Full path of the .eml file to create (overwritten if it exists).</param>
        /// <param name="p_strTempPath">Temporary folder; not needed, the message is written in one pass (may be null).</param>
        public void convertEmailItemToEml(ref Mail p_objMail, string p_strEmlFilePath, string p_strTempPath)
        {
            try
            {
                MimeMessage objMessage = CreateMimeMessage(p_objMail);
                // A clone is changed, so the shared FormatOptions.Default stays as it is for other
                // writers; Dos line endings write CRLF, as .eml files expect.
                FormatOptions objOptions = FormatOptions.Default.Clone();
                objOptions.NewLineFormat = NewLineFormat.Dos;
                // The message is built before the file is opened, so an exception while building
                // never creates or truncates the file.
                using (FileStream objStream = File.Create(p_strEmlFilePath))
                {
                    objMessage.WriteTo(objOptions, objStream);
                }
            }
            catch (Exception ex)
            {
                // Logged and then rethrown with "throw;", so the caller gets the original
                // exception and stack trace.
                new ExceptionLogger("").LogError(CLASS_NAME, "convertEmailItemToEml", ex);
                throw;
            }
        }

        /// <summary>
        /// Parses internet transport headers ("Name: value" lines, folded lines continued with white space).
        /// </summary>
        /// <param name="p_strTransportHeaders">The headers as the message carried them.</param>
        /// <param name="p_objHeaders">Header name (case-insensitive) to its values (strings) in the order they appear.</param>
        /// <param name="p_bDecode">true: values unfolded and decoded (RFC 2047 words become text); false: values unfolded, as written.</param>
        public void getInternetHeaderProps(string p_strTransportHeaders, out Dictionary<string, ArrayList> p_objHeaders, bool p_bDecode)
        {
            // The out dictionary is always assigned: null or empty input, or a parse error, gives
            // an empty or partly filled dictionary, never null.
            p_objHeaders = new Dictionary<string, ArrayList>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(p_strTransportHeaders))
                return;
            try
            {
                // a blank line ends the header block
                byte[] arrHeaders = Encoding.UTF8.GetBytes(p_strTransportHeaders.TrimEnd('\r', '\n') + "\r\n\r\n");
                HeaderList objList;
                using (MemoryStream objStream = new MemoryStream(arrHeaders))
                {
                    objList = HeaderList.Load(objStream);
                }
                foreach (Header objHeader in objList)
                {
                    // Raw path: only a line break followed by a space or tab is removed, and the
                    // white space is kept, so "a\r\n b" becomes "a b"; encoded words stay as
                    // written.
                    string strValue = p_bDecode ? objHeader.Value : Regex.Replace(Encoding.UTF8.GetString(objHeader.RawValue), "\r?\n(?=[ \t])", "");
                    ArrayList lstValues;
                    // The dictionary ignores case, so "Received" and "received" share one list,
                    // keyed by the first spelling seen.
                    if (!p_objHeaders.TryGetValue(objHeader.Field, out lstValues))
                    {
                        lstValues = new ArrayList();
                        p_objHeaders.Add(objHeader.Field, lstValues);
                    }
                    // Trim removes the white space left after the colon and the trailing line
                    // break of a raw value, e.g. " text\r\n" becomes "text".
                    lstValues.Add(strValue.Trim());
                }
            }
            catch (Exception ex)
            {
                // The error is swallowed: values added before the failure stay in the dictionary,
                // and the caller is not told.
                new ExceptionLogger("").LogError(CLASS_NAME, "getInternetHeaderProps", ex);
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// Builds the MIME message of an item; embedded items are built the same way.
        /// </summary>
        private MimeMessage CreateMimeMessage(GenericOutlookItem p_objItem)
        {
            MimeMessage objMessage = new MimeMessage();
            Mail objMail = p_objItem as Mail;

            // Values are copied raw (p_bDecode false), so encoded words pass through unchanged;
            // m_OwnHeaders skips the headers that the item's members or the body builder write,
            // which would otherwise appear twice.
            if (objMail != null && !string.IsNullOrEmpty(objMail.TransportMessageHeader))
            {
                Dictionary<string, ArrayList> objHeaders;
                getInternetHeaderProps(objMail.TransportMessageHeader, out objHeaders, false);
                foreach (KeyValuePair<string, ArrayList> objPair in objHeaders)
                {
                    if (m_OwnHeaders.Contains(objPair.Key))
                        continue;
                    // A repeated header such as Received is added once per value, in the order it
                    // was read.
                    foreach (string strValue in objPair.Value)
                        objMessage.Headers.Add(objPair.Key, strValue);
                }
            }

            // From is set only when a name or an address exists; an address without '@' becomes an
            // empty group (see GetAddress).
            if (!string.IsNullOrEmpty(p_objItem.SenderEmailAddress) || !string.IsNullOrEmpty(p_objItem.SenderName))
                objMessage.From.Add(GetAddress(p_objItem.SenderName, p_objItem.SenderEmailAddress));
            AddRecipients(objMessage.To, p_objItem.To);
            AddRecipients(objMessage.Cc, p_objItem.CC);
            AddRecipients(objMessage.Bcc, p_objItem.BCC);
            // A null subject is written as an empty Subject header.
            objMessage.Subject = p_objItem.Subject ?? string.Empty;

            // DateTime.MinValue means "not set": a mail without SentOn falls back to
            // ReceivedDateTime, and new DateTimeOffset(DateTime) takes its offset from the value's
            // Kind (Utc gives +00:00, otherwise the local offset).
            DateTime dtDate = p_objItem.SentOn;
            if (dtDate == DateTime.MinValue && objMail != null)
                dtDate = objMail.ReceivedDateTime;
            // a new MimeMessage carries the current date and a made-up id: keep only what the item knows
            if (dtDate != DateTime.MinValue)
                objMessage.Date = new DateTimeOffset(dtDate);
            else
                objMessage.Headers.Remove(HeaderId.Date);
            // Stored without angle brackets, which MimeKit adds when writing: " <id@host> "
            // becomes "id@host".
            if (objMail != null && !string.IsNullOrEmpty(objMail.InternetMessageID))
                objMessage.MessageId = objMail.InternetMessageID.Trim().Trim('<', '>');
            else
                objMessage.Headers.Remove(HeaderId.MessageId);
            // Any other importance, normal included, leaves the header unset.
            if (p_objItem.Importance == (int)olImportance.olImportanceLow)
                objMessage.Importance = MessageImportance.Low;
            else if (p_objItem.Importance == (int)olImportance.olImportanceHigh)
                objMessage.Importance = MessageImportance.High;

            BodyBuilder objBody = new BodyBuilder();
            objBody.TextBody = p_objItem.Body;
            // The HTML body must be set before the attachments are added, because AddAttachment
            // searches p_objBody.HtmlBody for "cid:" links to decide between inline and ordinary
            // attachments.
            objBody.HtmlBody = GetHtmlBody(p_objItem);
            if (p_objItem.Attachments != null)
            {
                // Attachments is not typed; entries that are not Attachment objects are skipped.
                foreach (object objEntry in p_objItem.Attachments)
                {
                    Attachment objAttachment = objEntry as Attachment;
                    if (objAttachment != null)
                        AddAttachment(objBody, objAttachment);
                }
            }
            // Built only after every attachment and linked resource has been added to objBody.
            objMessage.Body = objBody.ToMessageBody();
            return objMessage;
        }

        /// <summary>
        /// The HTML body: the bytes of ByteArrHtmlBody in the code page InternetCodepage, else HTMLBody.
        /// </summary>
        private static string GetHtmlBody(GenericOutlookItem p_objItem)
        {
            Mail objMail = p_objItem as Mail;
            // The bytes win when present; a null or empty array falls back to the HTMLBody string.
            if (objMail == null || objMail.ByteArrHtmlBody == null || objMail.ByteArrHtmlBody.Length == 0)
                return p_objItem.HTMLBody;
            Encoding objEncoding = Encoding.UTF8;
            // A code page of 0 or less, or one the runtime cannot supply (GetEncoding throws),
            // decodes as UTF-8.
            if (objMail.InternetCodepage > 0)
            {
                try
                {
                    objEncoding = Encoding.GetEncoding(objMail.InternetCodepage);
                }
                catch (Exception)
                {
                    objEncoding = Encoding.UTF8;
                }
            }
            return objEncoding.GetString(objMail.ByteArrHtmlBody);
        }

        /// <summary>
        /// Adds a file attachment (inline when the HTML body refers to its content id) or an embedded item.
        /// </summary>
        private void AddAttachment(BodyBuilder p_objBody, Attachment p_objAttachment)
        {
            // Name order: FileName, then DisplayName, then the literal "attachment".
            string strFileName = !string.IsNullOrEmpty(p_objAttachment.FileName) ? p_objAttachment.FileName
                : (!string.IsNullOrEmpty(p_objAttachment.DisplayName) ? p_objAttachment.DisplayName : "attachment");
            GenericOutlookItem objEmbedded = p_objAttachment.EmbeddedMessage as GenericOutlookItem;
            // Both the flag and a GenericOutlookItem are required; otherwise the entry is handled
            // as a file and needs bytes in AsArray.
            if (p_objAttachment.IsEmbeded && objEmbedded != null)
            {
                MessagePart objPart = new MessagePart();
                // Recursive: the embedded item's own attachments and embedded items are built the
                // same way.
                objPart.Message = CreateMimeMessage(objEmbedded);
                objPart.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
                // ".eml" is added unless already present (any case): "Report" becomes
                // "Report.eml", "a.EML" stays.
                objPart.ContentDisposition.FileName = strFileName.EndsWith(".eml", StringComparison.OrdinalIgnoreCase) ? strFileName : strFileName + ".eml";
                p_objBody.Attachments.Add(objPart);
                return;
            }
            // A file attachment without bytes is left out of the message.
            if (p_objAttachment.AsArray == null)
                return;
            // The stored content type wins; otherwise MimeKit guesses from the file name's
            // extension. A malformed stored type makes Parse throw, which ends
            // convertEmailItemToEml.
            ContentType objType = ContentType.Parse(!string.IsNullOrEmpty(p_objAttachment.ContentType) ? p_objAttachment.ContentType : MimeTypes.GetMimeType(strFileName));
            string strContentID = p_objAttachment.ContentID;
            // The id is compared without angle brackets and ignoring case: ContentID "<img1@x>"
            // matches "cid:img1@x" in the HTML.
            if (!string.IsNullOrEmpty(strContentID) && p_objBody.HtmlBody != null
                && p_objBody.HtmlBody.IndexOf("cid:" + strContentID.Trim('<', '>'), StringComparison.OrdinalIgnoreCase) >= 0)
            {
                MimeEntity objLinked = p_objBody.LinkedResources.Add(strFileName, p_objAttachment.AsArray, objType);
                // The linked part gets the id the HTML refers to, without brackets.
                objLinked.ContentId = strContentID.Trim('<', '>');
            }
            else
            {
                p_objBody.Attachments.Add(strFileName, p_objAttachment.AsArray, objType);
            }
        }

        /// <summary>
        /// Adds the ";"-separated recipients of a To/CC/BCC string.
        /// </summary>
        private static void AddRecipients(InternetAddressList p_objList, string p_strRecipients)
        {
            if (string.IsNullOrEmpty(p_strRecipients))
                return;
            // Empty or blank pieces, as in "a@x;;b@x" or a trailing ";", are skipped.
            foreach (string strRecipient in p_strRecipients.Split(';'))
            {
                if (strRecipient.Trim().Length == 0)
                    continue;
                InternetAddressList objParsed;
                // One piece may parse into several addresses, all of which are added; a piece that
                // fails to parse, or parses to nothing, becomes an empty group named by its text.
                if (InternetAddressList.TryParse(strRecipient.Trim(), out objParsed) && objParsed.Count > 0)
                    p_objList.AddRange(objParsed);
                else
                    p_objList.Add(GetAddress(strRecipient.Trim(), null));
            }
        }

        /// <summary>
        /// A mailbox for a name and an address; without an address, an empty group of that name.
        /// </summary>
        private static InternetAddress GetAddress(string p_strName, string p_strAddress)
        {
            // A value without '@' is not used as an address: the result is an empty group named by
            // p_strName, or by p_strAddress when there is no name, e.g. (null, "Sales") gives the
            // group "Sales".
            if (string.IsNullOrEmpty(p_strAddress) || p_strAddress.IndexOf('@') < 0)
                return new GroupAddress(string.IsNullOrEmpty(p_strName) ? p_strAddress : p_strName);
            // A null name becomes an empty display name.
            return new MailboxAddress(p_strName ?? string.Empty, p_strAddress);
        }
        #endregion
    }
}
