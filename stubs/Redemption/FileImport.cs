// Stand-in for Redemption's RDOMail.Import of internet formats (Outlook PST files are filled from them): an RFC 822
// message (headers, text and HTML bodies, attached files), a vCard contact and an iCalendar event, mapped onto the
// item's properties in the PST container.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Redemption
{
    /// <summary>
    /// Reads internet formats into items.
    /// </summary>
    internal static class FileImport
    {
        /// <summary>Reads a file byte for byte into a string (the charsets are applied per part).</summary>
        internal static string ReadRaw(string p_strPath)
        {
            return Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(p_strPath));
        }

        #region content lines
        /// <summary>The unfolded "NAME[;PARAMS]: value" lines of a header block, vCard or iCalendar text.</summary>
        private static List<KeyValuePair<string, string>> ContentLines(string p_strText)
        {
            List<KeyValuePair<string, string>> l_lstLines = new List<KeyValuePair<string, string>>();
            string l_strUnfolded = Regex.Replace(p_strText, @"\r?\n[ \t]", " ");
            foreach (string l_strLine in l_strUnfolded.Split('\n'))
            {
                int l_iColon = l_strLine.IndexOf(':');
                if (l_iColon > 0)
                    l_lstLines.Add(new KeyValuePair<string, string>(l_strLine.Substring(0, l_iColon).Trim(), l_strLine.Substring(l_iColon + 1).Trim()));
            }
            return l_lstLines;
        }

        private static string Header(List<KeyValuePair<string, string>> p_lstHeaders, string p_strName)
        {
            return p_lstHeaders.Where(h => h.Key.Equals(p_strName, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
        }

        /// <summary>A parameter of a header value ("text/plain; charset=utf-8").</summary>
        private static string Parameter(string p_strValue, string p_strName)
        {
            Match l_objMatch = Regex.Match(p_strValue ?? "", p_strName + @"\s*=\s*(""(?<v>[^""]*)""|(?<v>[^;\s]+))", RegexOptions.IgnoreCase);
            return l_objMatch.Success ? l_objMatch.Groups["v"].Value : null;
        }
        #endregion

        #region RFC 822
        internal static void ImportRfc822(RDOMail p_objMail, string p_strRaw)
        {
            string l_strHeaders, l_strBody;
            SplitPart(p_strRaw, out l_strHeaders, out l_strBody);
            List<KeyValuePair<string, string>> l_lstHeaders = ContentLines(l_strHeaders);

            p_objMail.Subject = DecodeWords(Header(l_lstHeaders, "Subject"));
            string l_strFrom = DecodeWords(Header(l_lstHeaders, "From"));
            if (!string.IsNullOrEmpty(l_strFrom))
            {
                Match l_objAddress = Regex.Match(l_strFrom, @"^\s*""?(?<name>[^""<]*)""?\s*<(?<addr>[^>]+)>");
                p_objMail.SenderEmailAddress = l_objAddress.Success ? l_objAddress.Groups["addr"].Value.Trim() : l_strFrom.Trim();
                p_objMail.SenderName = l_objAddress.Success && l_objAddress.Groups["name"].Value.Trim().Length > 0
                    ? l_objAddress.Groups["name"].Value.Trim() : p_objMail.SenderEmailAddress;
                p_objMail.SenderEmailType = "SMTP";
            }
            string l_strTo = DecodeWords(Header(l_lstHeaders, "To"));
            string l_strCc = DecodeWords(Header(l_lstHeaders, "Cc"));
            string l_strBcc = DecodeWords(Header(l_lstHeaders, "Bcc"));
            if (l_strTo != null) p_objMail.To = l_strTo.Replace(',', ';');
            if (l_strCc != null) p_objMail.CC = l_strCc.Replace(',', ';');
            if (l_strBcc != null) p_objMail.BCC = l_strBcc.Replace(',', ';');
            DateTime l_dtSent;
            string l_strDate = Regex.Replace(Header(l_lstHeaders, "Date") ?? "", @"\s*\([^)]*\)\s*$", "");
            if (DateTime.TryParse(Regex.Replace(l_strDate, @"^\w{3},\s*", ""), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out l_dtSent))
            {
                p_objMail.SentOn = l_dtSent.ToLocalTime();
                p_objMail.ReceivedTime = l_dtSent.ToLocalTime();
            }
            string l_strMessageId = Header(l_lstHeaders, "Message-ID");
            if (l_strMessageId != null)
                p_objMail.set_Fields(0x1035001F, l_strMessageId);
            p_objMail.set_Fields(0x007D001F, l_strHeaders);
            ReadPart(p_objMail, l_lstHeaders, l_strBody);
        }

        private static void SplitPart(string p_strPart, out string p_strHeaders, out string p_strBody)
        {
            Match l_objBlank = Regex.Match(p_strPart, @"\r?\n\r?\n");
            p_strHeaders = l_objBlank.Success ? p_strPart.Substring(0, l_objBlank.Index) : p_strPart;
            p_strBody = l_objBlank.Success ? p_strPart.Substring(l_objBlank.Index + l_objBlank.Length) : "";
        }

        /// <summary>Reads one MIME part: nested parts, the text and HTML bodies, or an attached file.</summary>
        private static void ReadPart(RDOMail p_objMail, List<KeyValuePair<string, string>> p_lstHeaders, string p_strBody)
        {
            string l_strType = Header(p_lstHeaders, "Content-Type") ?? "text/plain";
            string l_strDisposition = Header(p_lstHeaders, "Content-Disposition") ?? "";
            if (l_strType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
                string l_strBoundary = "--" + Parameter(l_strType, "boundary");
                foreach (string l_strPart in p_strBody.Split(new[] { l_strBoundary }, StringSplitOptions.None).Skip(1))
                {
                    if (l_strPart.StartsWith("--"))
                        break;
                    string l_strHeaders, l_strBody;
                    SplitPart(l_strPart.TrimStart('\r', '\n'), out l_strHeaders, out l_strBody);
                    ReadPart(p_objMail, ContentLines(l_strHeaders), l_strBody);
                }
                return;
            }
            byte[] l_arrData = DecodeBody(Header(p_lstHeaders, "Content-Transfer-Encoding"), p_strBody);
            string l_strFileName = DecodeWords(Parameter(l_strDisposition, "filename") ?? Parameter(l_strType, "name"));
            bool l_blnAttachment = l_strDisposition.StartsWith("attachment", StringComparison.OrdinalIgnoreCase) || l_strFileName != null;
            if (!l_blnAttachment && l_strType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase) && p_objMail.HTMLBody == null)
            {
                p_objMail.HTMLBody = Charset(Parameter(l_strType, "charset")).GetString(l_arrData);
                p_objMail.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
            }
            else if (!l_blnAttachment && l_strType.StartsWith("text/", StringComparison.OrdinalIgnoreCase) && p_objMail.Body == null)
                p_objMail.Body = Charset(Parameter(l_strType, "charset")).GetString(l_arrData);
            else
            {
                string l_strTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(l_strTemp);
                string l_strPath = Path.Combine(l_strTemp, string.Concat((l_strFileName ?? "attachment").Split(Path.GetInvalidFileNameChars())));
                try
                {
                    File.WriteAllBytes(l_strPath, l_arrData);
                    p_objMail.Attachments.Add(l_strPath, rdoAttachmentType.olByValue, 0, l_strFileName ?? "attachment");
                }
                finally
                {
                    Directory.Delete(l_strTemp, true);
                }
            }
        }

        private static byte[] DecodeBody(string p_strEncoding, string p_strBody)
        {
            Encoding l_objRaw = Encoding.GetEncoding(28591);
            switch ((p_strEncoding ?? "").Trim().ToLowerInvariant())
            {
                case "base64":
                    return Convert.FromBase64String(Regex.Replace(p_strBody, @"[^A-Za-z0-9+/=]", ""));
                case "quoted-printable":
                    return l_objRaw.GetBytes(Regex.Replace(Regex.Replace(p_strBody, @"=\r?\n", ""), "=([0-9A-Fa-f]{2})",
                        m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString()));
                default:
                    return l_objRaw.GetBytes(p_strBody);
            }
        }

        private static Encoding Charset(string p_strCharset)
        {
            try
            {
                return string.IsNullOrEmpty(p_strCharset) ? Encoding.GetEncoding(28591) : Encoding.GetEncoding(p_strCharset);
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>Decodes the RFC 2047 encoded words of a header value (header values are read byte for byte).</summary>
        private static string DecodeWords(string p_strValue)
        {
            if (p_strValue == null)
                return null;
            return Regex.Replace(p_strValue, @"=\?(?<cs>[^?]+)\?(?<enc>[BbQq])\?(?<text>[^?]*)\?=(\s+(?==\?))?", m =>
            {
                string l_strText = m.Groups["text"].Value;
                byte[] l_arrData = m.Groups["enc"].Value.ToUpperInvariant() == "B"
                    ? Convert.FromBase64String(l_strText)
                    : DecodeBody("quoted-printable", l_strText.Replace('_', ' '));
                return Charset(m.Groups["cs"].Value).GetString(l_arrData);
            });
        }
        #endregion

        #region vCard
        internal static void ImportVCard(RDOContactItem p_objContact, string p_strRaw)
        {
            string l_strText = Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(p_strRaw));
            int l_iEmail = 0;
            foreach (KeyValuePair<string, string> l_objLine in ContentLines(l_strText))
            {
                string l_strKey = l_objLine.Key.ToUpperInvariant();
                string l_strName = l_strKey.Split(';')[0];
                string[] l_arrParts = Regex.Split(l_objLine.Value, @"(?<!\\);").Select(Unescape).ToArray();
                string l_strValue = Unescape(l_objLine.Value);
                switch (l_strName)
                {
                    case "FN": p_objContact.FullName = l_strValue; p_objContact.FileAs = l_strValue; p_objContact.Subject = l_strValue; break;
                    case "N":
                        p_objContact.LastName = Part(l_arrParts, 0);
                        p_objContact.FirstName = Part(l_arrParts, 1);
                        p_objContact.MiddleName = Part(l_arrParts, 2);
                        p_objContact.Title = Part(l_arrParts, 3);
                        p_objContact.Suffix = Part(l_arrParts, 4);
                        break;
                    case "NICKNAME": p_objContact.NickName = l_strValue; break;
                    case "ORG": p_objContact.CompanyName = Part(l_arrParts, 0); p_objContact.Department = Part(l_arrParts, 1); break;
                    case "TITLE": p_objContact.JobTitle = l_strValue; break;
                    case "NOTE": p_objContact.Body = l_strValue; break;
                    case "URL": p_objContact.WebPage = l_strValue; break;
                    case "BDAY":
                        DateTime l_dtBirthday;
                        if (DateTime.TryParseExact(l_strValue.Replace("-", ""), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out l_dtBirthday))
                            p_objContact.Birthday = l_dtBirthday;
                        break;
                    case "EMAIL":
                        l_iEmail++;
                        if (l_iEmail == 1) { p_objContact.Email1Address = l_strValue; p_objContact.Email1AddressType = "SMTP"; }
                        else if (l_iEmail == 2) { p_objContact.Email2Address = l_strValue; p_objContact.Email2AddressType = "SMTP"; }
                        else if (l_iEmail == 3) { p_objContact.Email3Address = l_strValue; p_objContact.Email3AddressType = "SMTP"; }
                        break;
                    case "TEL":
                        if (l_strKey.Contains("CELL")) p_objContact.MobileTelephoneNumber = l_strValue;
                        else if (l_strKey.Contains("FAX")) { if (l_strKey.Contains("HOME")) p_objContact.HomeFaxNumber = l_strValue; else p_objContact.BusinessFaxNumber = l_strValue; }
                        else if (l_strKey.Contains("WORK")) p_objContact.BusinessTelephoneNumber = l_strValue;
                        else if (l_strKey.Contains("HOME")) p_objContact.HomeTelephoneNumber = l_strValue;
                        else p_objContact.PrimaryTelephoneNumber = l_strValue;
                        break;
                    case "ADR":
                        if (l_strKey.Contains("HOME"))
                        {
                            p_objContact.HomeAddressPostOfficeBox = Part(l_arrParts, 0); p_objContact.HomeAddressStreet = Part(l_arrParts, 2);
                            p_objContact.HomeAddressCity = Part(l_arrParts, 3); p_objContact.HomeAddressState = Part(l_arrParts, 4);
                            p_objContact.HomeAddressPostalCode = Part(l_arrParts, 5); p_objContact.HomeAddressCountry = Part(l_arrParts, 6);
                        }
                        else
                        {
                            p_objContact.BusinessAddressPostOfficeBox = Part(l_arrParts, 0); p_objContact.BusinessAddressStreet = Part(l_arrParts, 2);
                            p_objContact.BusinessAddressCity = Part(l_arrParts, 3); p_objContact.BusinessAddressState = Part(l_arrParts, 4);
                            p_objContact.BusinessAddressPostalCode = Part(l_arrParts, 5); p_objContact.BusinessAddressCountry = Part(l_arrParts, 6);
                        }
                        break;
                }
            }
        }

        private static string Part(string[] p_arrParts, int p_iIndex)
        {
            return p_iIndex < p_arrParts.Length && p_arrParts[p_iIndex].Length > 0 ? p_arrParts[p_iIndex] : null;
        }

        private static string Unescape(string p_strValue)
        {
            return p_strValue.Replace("\\n", "\r\n").Replace("\\N", "\r\n").Replace("\\,", ",").Replace("\\;", ";").Replace("\\\\", "\\");
        }
        #endregion

        #region iCalendar
        /// <summary>
        /// Only SUMMARY, LOCATION, DESCRIPTION, UID, DTSTART and DTEND inside a VEVENT are read.
        /// RRULE, ATTENDEE, ORGANIZER and any TZID parameter are passed over, so a recurring event
        /// lands as one occurrence with no attendees, and a zoned time is read as this machine's
        /// local time. Redemption's iCalendar import carries recurrence and attendees over.
        /// </summary>
        internal static void ImportICal(RDOAppointmentItem p_objAppointment, string p_strRaw)
        {
            string l_strText = Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(p_strRaw));
            Stack<string> l_stkComponents = new Stack<string>();
            foreach (KeyValuePair<string, string> l_objLine in ContentLines(l_strText))
            {
                string l_strKey = l_objLine.Key.ToUpperInvariant();
                string l_strName = l_strKey.Split(';')[0];
                if (l_strName == "BEGIN") { l_stkComponents.Push(l_objLine.Value.ToUpperInvariant()); continue; }
                if (l_strName == "END") { if (l_stkComponents.Count > 0) l_stkComponents.Pop(); continue; }
                if (l_stkComponents.Count == 0 || l_stkComponents.Peek() != "VEVENT")
                    continue;
                switch (l_strName)
                {
                    case "SUMMARY": p_objAppointment.Subject = Unescape(l_objLine.Value); break;
                    case "LOCATION": p_objAppointment.Location = Unescape(l_objLine.Value); break;
                    case "DESCRIPTION": p_objAppointment.Body = Unescape(l_objLine.Value); break;
                    case "UID": p_objAppointment.GlobalAppointmentID = l_objLine.Value; break;
                    case "DTSTART":
                        p_objAppointment.Start = ICalDate(l_objLine.Value);
                        p_objAppointment.AllDayEvent = l_objLine.Value.Length == 8;
                        break;
                    case "DTEND": p_objAppointment.End = ICalDate(l_objLine.Value); break;
                }
            }
            if (p_objAppointment.Start != RDOPropertyHolder.NoDate && p_objAppointment.End != RDOPropertyHolder.NoDate)
                p_objAppointment.Duration = (int)(p_objAppointment.End - p_objAppointment.Start).TotalMinutes;
        }

        /// <summary>An iCalendar date: yyyyMMdd, yyyyMMddTHHmmss (local) or yyyyMMddTHHmmssZ (UTC, made local).</summary>
        private static DateTime ICalDate(string p_strValue)
        {
            if (p_strValue.EndsWith("Z"))
                return DateTime.ParseExact(p_strValue, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToLocalTime();
            return DateTime.ParseExact(p_strValue, p_strValue.Length == 8 ? "yyyyMMdd" : "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
