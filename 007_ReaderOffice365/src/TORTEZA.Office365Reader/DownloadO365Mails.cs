/*
 * Converts Exchange Web Services items of one mailbox folder into the model's Mail,
 * AppointmentItem, ContactItem and DistListItem objects and hands them on through events. Each
 * public Retrive method builds a model item under a fresh Guid id, calls FillItem for the fields
 * all kinds share, copies its own kind's fields, raises its found event and then reports the EWS
 * unique id through ReportItem. FillItem raises eventUpdateAttachmentEntry once per attachment
 * before the item's own event fires. m_strReaderID and m_strMailboxID are part of every id built
 * here, so they should be set before any call. Attached items are converted recursively by a
 * second, private instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Exchange.WebServices.Data;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using Logger;

namespace TORTEZA.Office365Reader
{
    /// <summary>
    /// Turns the EWS items of one mailbox folder into the model's items (Mail, AppointmentItem, ContactItem, DistListItem)
    /// with their recipients, bodies and attachment bytes, and hands each one on through its events.
    /// </summary>
    public class DownloadO365Mails : IDisposable
    {
        #region Delegates and events
        /// <summary>An item was read (true) or failed (false); the id is the EWS unique id.</summary>
        public delegate void UpdateDownloadedItemsID(bool p_bStatus, string p_strItemUniqueId);
        /// <summary>An attachment was read; the key is its AttachmentID.GetUniqueID().</summary>
        public delegate void UpdateAttachmentEntry(string p_strAttachmentUniqueId, AttachmentEntry p_objAttachmentEntry);
        /// <summary>A ContactItem or DistListItem was read.</summary>
        public delegate void ContactFound(object p_objContact);
        public delegate void CalendarFound(AppointmentItem p_objAppointment);
        public delegate void MailFound(Mail p_objMail);

        /// <summary>
        /// Per item the order is: one eventUpdateAttachmentEntry per attachment (raised inside
        /// FillItem), then the item's found event, then eventUpdateDownloadedItemsID with true. On
        /// an exception, the events raised before it stay raised and eventUpdateDownloadedItemsID
        /// gets false.
        /// </summary>
        public event UpdateDownloadedItemsID eventUpdateDownloadedItemsID;
        public event UpdateAttachmentEntry eventUpdateAttachmentEntry;
        public event ContactFound eveContactfound;
        public event CalendarFound eveCalendarFound;
        public event MailFound eventMail;
        #endregion

        #region Members
        /// <summary>
        /// Only used as the class part of the logged error text.
        /// </summary>
        private const string m_ClassName = "DownloadO365Mails";
        public DownloadParams m_downloadParams;
        public string m_DestinationTempPath;
        public Guid m_GUID;
        /// <summary>
        /// Second part of every MailID, AppointmentID, ContactID, DistributionListID and
        /// AttachmentID built here.
        /// </summary>
        public string m_strMailboxID;
        /// <summary>
        /// First part of every id built here; ToEmbeddedItem copies it to the inner instance so
        /// embedded items share the outer reader's ids.
        /// </summary>
        public string m_strReaderID;
        #endregion

        #region Public methods
        /// <summary>
        /// Reads a mail and raises eventMail with it.
        /// </summary>
        /// <param name="p_objItem">The EWS item (an EmailMessage, or another item of a mail folder).</param>
        /// <param name="p_objFolderID">The model id of its folder.</param>
        /// <param name="p_strFolderPath">The mailbox path of its folder.</param>
        /// <param name="p_strUserID">The mailbox user.</param>
        /// <returns>true when the mail was read.</returns>
        public bool RetriveO365MailValues(Item p_objItem, FolderID p_objFolderID, string p_strFolderPath, string p_strUserID)
        {
            try
            {
                Mail l_objMail = new Mail();
                // A new Guid on every call, so the same EWS item read twice gets two different
                // model ids. The EWS unique id is only passed on through ReportItem.
                string l_strId = Guid.NewGuid().ToString();
                l_objMail.m_objMailID = new MailID(m_strReaderID, m_strMailboxID, p_objFolderID.m_strFolderID, l_strId, (FolderType)p_objFolderID.m_FolderType);
                // Must run before the sender and recipient fields below; FillItem also raises the
                // attachment entries keyed with l_strId.
                FillItem(l_objMail, p_objItem, p_objFolderID, p_strFolderPath, l_strId);
                // Duplicates the ReceivedTime that FillItem set from the same DateTimeReceived.
                l_objMail.ReceivedDateTime = p_objItem.DateTimeReceived;
                // Items of a mail folder that are not EmailMessage objects still raise eventMail,
                // but they carry only the shared fields from FillItem.
                EmailMessage l_objMessage = p_objItem as EmailMessage;
                if (l_objMessage != null)
                {
                    if (l_objMessage.From != null)
                    {
                        l_objMail.SenderName = l_objMessage.From.Name;
                        l_objMail.SenderEmailAddress = l_objMessage.From.Address;
                        l_objMail.SenderEmailType = l_objMessage.From.RoutingType;
                    }
                    // Only the addresses are kept, so a recipient's display name is lost; an empty
                    // collection gives an empty string.
                    l_objMail.To = JoinAddresses(l_objMessage.ToRecipients);
                    l_objMail.CC = JoinAddresses(l_objMessage.CcRecipients);
                    l_objMail.BCC = JoinAddresses(l_objMessage.BccRecipients);
                    // The model stores the opposite of EWS's IsRead flag.
                    l_objMail.UnRead = !l_objMessage.IsRead;
                    l_objMail.InternetMessageID = l_objMessage.InternetMessageId;
                }
                if (eventMail != null)
                    eventMail(l_objMail);
                return ReportItem(true, p_objItem);
            }
            catch (Exception ex)
            {
                // For embedded items p_strUserID is null, so the log line ends after the
                // separator.
                ExceptionLogger.logError("Class-> " + m_ClassName + "->RetriveO365MailValues() :: " + p_strUserID, ex);
                return ReportItem(false, p_objItem);
            }
        }

        /// <summary>
        /// Reads a calendar item and raises eveCalendarFound with it.
        /// </summary>
        /// <returns>true when the item was read.</returns>
        public bool RetriveO365Appointment(Item p_objItem, FolderID p_objFolderID, string p_strFolderPath, ExchangeService p_objService, string p_strUserID)
        {
            try
            {
                // Any item that is not an Appointment makes this cast throw, which lands in the
                // catch: the error is logged, false is reported and eveCalendarFound is not
                // raised.
                Appointment l_objSource = (Appointment)p_objItem;
                AppointmentItem l_objAppointment = new AppointmentItem();
                string l_strId = Guid.NewGuid().ToString();
                l_objAppointment.Appointment_ID = new AppointmentID(m_strReaderID, m_strMailboxID, p_objFolderID.m_strFolderID, l_strId, (FolderType)p_objFolderID.m_FolderType);
                FillItem(l_objAppointment, p_objItem, p_objFolderID, p_strFolderPath, l_strId);
                l_objAppointment.Start = l_objSource.Start;
                l_objAppointment.End = l_objSource.End;
                // Whole minutes only, because the cast truncates: 09:00 to 10:30 gives 90, and a
                // span of 90.5 minutes also gives 90.
                l_objAppointment.Duration = (int)(l_objSource.End - l_objSource.Start).TotalMinutes;
                l_objAppointment.AllDayEvent = l_objSource.IsAllDayEvent;
                l_objAppointment.Location = l_objSource.Location;
                // Relies on EWS's enum order Free, Tentative, Busy, OOF, WorkingElsewhere, NoData.
                // The first four keep their numbers 0 to 3; WorkingElsewhere and NoData both
                // become olBusy.
                l_objAppointment.BusyStatus = l_objSource.LegacyFreeBusyStatus <= LegacyFreeBusyStatus.OOF ? (int)l_objSource.LegacyFreeBusyStatus : (int)olBusyStatus.olBusy;
                l_objAppointment.ReminderMinutesBeforeStart = l_objSource.ReminderMinutesBeforeStart;
                if (l_objSource.Organizer != null)
                {
                    l_objAppointment.SenderName = l_objSource.Organizer.Name;
                    l_objAppointment.SenderEmailAddress = l_objSource.Organizer.Address;
                }
                // The two display strings hold names only; the Recipients list filled below keeps
                // the addresses and routing types, required attendees first.
                l_objAppointment.RequiredAttendees = string.Join("; ", l_objSource.RequiredAttendees.Select(a => a.Name));
                l_objAppointment.OptionalAttendees = string.Join("; ", l_objSource.OptionalAttendees.Select(a => a.Name));
                foreach (EmailAddress l_objAttendee in l_objSource.RequiredAttendees.Concat(l_objSource.OptionalAttendees))
                    l_objAppointment.Recipients.Add(ToDistListEntry(l_objAttendee));
                if (eveCalendarFound != null)
                    eveCalendarFound(l_objAppointment);
                return ReportItem(true, p_objItem);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->RetriveO365Appointment() :: " + p_strUserID, ex);
                return ReportItem(false, p_objItem);
            }
        }

        /// <summary>
        /// Reads a contact and raises eveContactfound with a ContactItem.
        /// </summary>
        public void RetriveContact(Item p_objItem, FolderID p_objFolderID, string p_strFolderPath, ExchangeService p_objService, string p_strUserID)
        {
            try
            {
                // Same as in RetriveO365Appointment: a non-Contact item throws here and is
                // reported as failed.
                Contact l_objSource = (Contact)p_objItem;
                ContactItem l_objContact = new ContactItem();
                string l_strId = Guid.NewGuid().ToString();
                l_objContact.Contact_ID = new ContactID(m_strReaderID, m_strMailboxID, p_objFolderID.m_strFolderID, l_strId, (FolderType)p_objFolderID.m_FolderType);
                FillItem(l_objContact, p_objItem, p_objFolderID, p_strFolderPath, l_strId);
                l_objContact.FirstName = l_objSource.GivenName;
                l_objContact.MiddleName = l_objSource.MiddleName;
                l_objContact.LastName = l_objSource.Surname;
                l_objContact.FullName = l_objSource.DisplayName;
                l_objContact.NickName = l_objSource.NickName;
                l_objContact.FileAs = l_objSource.FileAs;
                l_objContact.CompanyName = l_objSource.CompanyName;
                l_objContact.JobTitle = l_objSource.JobTitle;
                l_objContact.Department = l_objSource.Department;
                l_objContact.BusinessHomePage = l_objSource.BusinessHomePage;
                // A contact without a birthday or anniversary gets DateTime.MinValue instead of a
                // null value.
                l_objContact.Birthday = l_objSource.Birthday ?? DateTime.MinValue;
                l_objContact.Anniversary = l_objSource.WeddingAnniversary ?? DateTime.MinValue;
                // Runs after FillItem, so the display name is only a fallback when the EWS subject
                // is null or empty.
                if (string.IsNullOrEmpty(l_objContact.Subject))
                    l_objContact.Subject = l_objSource.DisplayName;
                EmailAddress l_objAddress;
                // Only the three EWS address slots are copied; a missing slot leaves its model
                // fields untouched. l_objAddress is reused for each lookup.
                if (l_objSource.EmailAddresses.TryGetValue(EmailAddressKey.EmailAddress1, out l_objAddress))
                {
                    l_objContact.Email1Address = l_objAddress.Address;
                    l_objContact.Email1DisplayName = l_objAddress.Name;
                    l_objContact.Email1AddressType = l_objAddress.RoutingType;
                }
                if (l_objSource.EmailAddresses.TryGetValue(EmailAddressKey.EmailAddress2, out l_objAddress))
                {
                    l_objContact.Email2Address = l_objAddress.Address;
                    l_objContact.Email2DisplayName = l_objAddress.Name;
                    l_objContact.Email2AddressType = l_objAddress.RoutingType;
                }
                if (l_objSource.EmailAddresses.TryGetValue(EmailAddressKey.EmailAddress3, out l_objAddress))
                {
                    l_objContact.Email3Address = l_objAddress.Address;
                    l_objContact.Email3DisplayName = l_objAddress.Name;
                    l_objContact.Email3AddressType = l_objAddress.RoutingType;
                }
                string l_strPhone;
                // Only business, home, mobile and business-fax numbers are copied; any other phone
                // kinds are dropped.
                if (l_objSource.PhoneNumbers.TryGetValue(PhoneNumberKey.BusinessPhone, out l_strPhone))
                    l_objContact.BusinessTelephoneNumber = l_strPhone;
                if (l_objSource.PhoneNumbers.TryGetValue(PhoneNumberKey.HomePhone, out l_strPhone))
                    l_objContact.HomeTelephoneNumber = l_strPhone;
                if (l_objSource.PhoneNumbers.TryGetValue(PhoneNumberKey.MobilePhone, out l_strPhone))
                    l_objContact.MobileTelephoneNumber = l_strPhone;
                if (l_objSource.PhoneNumbers.TryGetValue(PhoneNumberKey.BusinessFax, out l_strPhone))
                    l_objContact.BusinessFaxNumber = l_strPhone;
                PhysicalAddressEntry l_objPostal;
                // Each of the three address kinds is stored both as one joined string (JoinPostal)
                // and as separate parts.
                if (l_objSource.PhysicalAddresses.TryGetValue(PhysicalAddressKey.Business, out l_objPostal))
                {
                    l_objContact.BusinessAddress = JoinPostal(l_objPostal);
                    l_objContact.BusinessAddressStreet = l_objPostal.Street;
                    l_objContact.BusinessAddressCity = l_objPostal.City;
                    l_objContact.BusinessAddressState = l_objPostal.State;
                    l_objContact.BusinessAddressPostalCode = l_objPostal.PostalCode;
                    l_objContact.BusinessAddressCountry = l_objPostal.CountryOrRegion;
                }
                if (l_objSource.PhysicalAddresses.TryGetValue(PhysicalAddressKey.Home, out l_objPostal))
                {
                    l_objContact.HomeAddress = JoinPostal(l_objPostal);
                    l_objContact.HomeAddressStreet = l_objPostal.Street;
                    l_objContact.HomeAddressCity = l_objPostal.City;
                    l_objContact.HomeAddressState = l_objPostal.State;
                    l_objContact.HomeAddressPostalCode = l_objPostal.PostalCode;
                    l_objContact.HomeAddressCountry = l_objPostal.CountryOrRegion;
                }
                if (l_objSource.PhysicalAddresses.TryGetValue(PhysicalAddressKey.Other, out l_objPostal))
                {
                    l_objContact.OtherAddress = JoinPostal(l_objPostal);
                    l_objContact.OtherAddressStreet = l_objPostal.Street;
                    l_objContact.OtherAddressCity = l_objPostal.City;
                    l_objContact.OtherAddressState = l_objPostal.State;
                    l_objContact.OtherAddressPostalCode = l_objPostal.PostalCode;
                    l_objContact.OtherAddressCountry = l_objPostal.CountryOrRegion;
                }
                if (eveContactfound != null)
                    eveContactfound(l_objContact);
                // The returned status is discarded because this method returns void; callers learn
                // the result only from eventUpdateDownloadedItemsID.
                ReportItem(true, p_objItem);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->RetriveContact() :: " + p_strUserID, ex);
                ReportItem(false, p_objItem);
            }
        }

        /// <summary>
        /// Reads a contact group and raises eveContactfound with a DistListItem.
        /// </summary>
        public void RetriveContactgroup(Item p_objItem, FolderID p_objFolderID, string p_strFolderPath, ExchangeService p_objService, string p_strUserID)
        {
            try
            {
                // A non-ContactGroup item throws here and is reported as failed.
                ContactGroup l_objSource = (ContactGroup)p_objItem;
                DistListItem l_objDistList = new DistListItem();
                string l_strId = Guid.NewGuid().ToString();
                l_objDistList.DistList_ID = new DistributionListID(m_strReaderID, m_strMailboxID, p_objFolderID.m_strFolderID, l_strId, (FolderType)p_objFolderID.m_FolderType);
                FillItem(l_objDistList, p_objItem, p_objFolderID, p_strFolderPath, l_strId);
                l_objDistList.DLName = l_objSource.DisplayName;
                if (string.IsNullOrEmpty(l_objDistList.Subject))
                    l_objDistList.Subject = l_objSource.DisplayName;
                // Each member becomes a DistListEntry built from its AddressInformation, in the
                // group's order; the ArrayList takes the list of entries as its contents.
                l_objDistList.Members = new ArrayList(l_objSource.Members.Select(m => ToDistListEntry(m.AddressInformation)).ToList());
                if (eveContactfound != null)
                    eveContactfound(l_objDistList);
                ReportItem(true, p_objItem);
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Class-> " + m_ClassName + "->RetriveContactgroup() :: " + p_strUserID, ex);
                ReportItem(false, p_objItem);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Fills what every item kind shares: texts, body, codes, dates, folder path and attachments.
        /// </summary>
        private void FillItem(GenericOutlookItem p_objTarget, Item p_objSource, FolderID p_objFolderID, string p_strFolderPath, string p_strItemId)
        {
            p_objTarget.Subject = p_objSource.Subject;
            p_objTarget.MessageClass = p_objSource.ItemClass;
            // Removes every trailing backslash: "Inbox\Sub\\" becomes "Inbox\Sub". A null path
            // throws, which the calling Retrive method turns into a failed item.
            p_objTarget.FolderPath = p_strFolderPath.TrimEnd('\\');
            p_objTarget.SentOn = p_objSource.DateTimeSent;
            p_objTarget.ReceivedTime = p_objSource.DateTimeReceived;
            // The EWS enum numbers are passed through unchanged: Importance Low, Normal, High
            // gives 0, 1, 2, and Sensitivity Normal, Personal, Private, Confidential gives 0 to 3.
            p_objTarget.Importance = (int)p_objSource.Importance;
            p_objTarget.Sensitivity = (int)p_objSource.Sensitivity;
            p_objTarget.ReminderSet = p_objSource.IsReminderSet;
            // Categories "Red" and "Work" become "Red;Work"; with no categories the result is an
            // empty string.
            p_objTarget.Categories = string.Join(";", p_objSource.Categories);
            p_objTarget.Size = p_objSource.Size;
            MessageBody l_objBody = p_objSource.Body;
            // HTML bodies get format 2 and the UTF-8 code page (65001). For a Mail, the same text
            // is also stored as UTF-8 bytes. All other bodies are stored as plain text with format
            // 1.
            if (l_objBody.BodyType == BodyType.HTML)
            {
                p_objTarget.HTMLBody = l_objBody.Text;
                p_objTarget.BodyFormat = 2;
                p_objTarget.InternetCodepage = Encoding.UTF8.CodePage;
                Mail l_objMail = p_objTarget as Mail;
                if (l_objMail != null && l_objBody.Text != null)
                    l_objMail.ByteArrHtmlBody = Encoding.UTF8.GetBytes(l_objBody.Text);
            }
            else
            {
                p_objTarget.Body = l_objBody.Text;
                p_objTarget.BodyFormat = 1;
            }
            // Zero-based position counter. Its string value is part of the AttachmentID, so the
            // attachments of one item get keys that differ only by "0", "1", and so on.
            int l_iPosition = 0;
            foreach (Microsoft.Exchange.WebServices.Data.Attachment l_objSourceAttachment in p_objSource.Attachments)
            {
                TORTEZA.SysMessagingItems.Attachment l_objAttachment = new TORTEZA.SysMessagingItems.Attachment();
                l_objAttachment.FileName = l_objAttachment.DisplayName = l_objSourceAttachment.Name;
                // A null name becomes "" so that GetExtension returns "" rather than null;
                // "report.pdf" gives ".pdf".
                l_objAttachment.Extension = Path.GetExtension(l_objSourceAttachment.Name ?? "");
                l_objAttachment.ContentType = l_objSourceAttachment.ContentType;
                l_objAttachment.Position = l_iPosition++;
                // File attachments carry their bytes. Any other attachment is cast to
                // ItemAttachment, and its item is converted into an embedded model item by
                // ToEmbeddedItem.
                FileAttachment l_objFile = l_objSourceAttachment as FileAttachment;
                if (l_objFile != null)
                    l_objAttachment.AsArray = l_objFile.Content;
                else
                {
                    l_objAttachment.IsEmbeded = true;
                    l_objAttachment.EmbeddedMessage = ToEmbeddedItem(((ItemAttachment)l_objSourceAttachment).Item, p_objFolderID, p_strFolderPath);
                }
                p_objTarget.Attachments.Add(l_objAttachment);
                // The id uses l_strId, the model's fresh Guid, rather than the EWS id. Together
                // with the position, the item's IPM class type and the folder, it makes the key
                // passed to eventUpdateAttachmentEntry.
                AttachmentID l_objAttachmentID = new AttachmentID(m_strReaderID, m_strMailboxID, p_objFolderID.m_strFolderID, p_strItemId,
                    l_objAttachment.Position.ToString(), p_objTarget.m_objIPMClassType, (FolderType)p_objFolderID.m_FolderType);
                if (eventUpdateAttachmentEntry != null)
                    eventUpdateAttachmentEntry(l_objAttachmentID.GetUniqueID(), new AttachmentEntry { attachment = l_objAttachment });
            }
            // Set after the loop so that it matches the number of attachments actually added.
            p_objTarget.AttachmentCount = p_objTarget.Attachments.Count;
        }

        /// <summary>
        /// The model item of an embedded item, read through a downloader of its own so that only this item is reported.
        /// </summary>
        private GenericMessageItem ToEmbeddedItem(Item p_objItem, FolderID p_objFolderID, string p_strFolderPath)
        {
            // Stays null when the inner read throws, because the inner method then catches the
            // error and raises no found event; the attachment then has a null EmbeddedMessage.
            GenericMessageItem l_objResult = null;
            // The inner instance gets only the three ids. Nothing is subscribed to its
            // eventUpdateDownloadedItemsID or eventUpdateAttachmentEntry, so the embedded item and
            // its own attachments are never reported to the outer subscribers. Leaving the using
            // block calls Dispose, which clears these handlers.
            using (DownloadO365Mails l_objInner = new DownloadO365Mails { m_strReaderID = m_strReaderID, m_strMailboxID = m_strMailboxID, m_GUID = m_GUID })
            {
                // Each read raises at most one of these three events, so l_objResult takes
                // whichever model item that read produced.
                l_objInner.eventMail += delegate (Mail p_objMail) { l_objResult = p_objMail; };
                l_objInner.eveCalendarFound += delegate (AppointmentItem p_objAppointment) { l_objResult = p_objAppointment; };
                l_objInner.eveContactfound += delegate (object p_objContact) { l_objResult = (GenericMessageItem)p_objContact; };
                // Appointments, contact groups and contacts go to their own converters; any other
                // item, EmailMessage or not, goes through the mail path. The service and user
                // arguments are null because the converters do not use the service and only log
                // the user.
                if (p_objItem is Appointment)
                    l_objInner.RetriveO365Appointment(p_objItem, p_objFolderID, p_strFolderPath, null, null);
                else if (p_objItem is ContactGroup)
                    l_objInner.RetriveContactgroup(p_objItem, p_objFolderID, p_strFolderPath, null, null);
                else if (p_objItem is Contact)
                    l_objInner.RetriveContact(p_objItem, p_objFolderID, p_strFolderPath, null, null);
                else
                    l_objInner.RetriveO365MailValues(p_objItem, p_objFolderID, p_strFolderPath, null);
            }
            return l_objResult;
        }

        /// <summary>
        /// Reports an item as read or failed (by its EWS unique id) and returns the status.
        /// </summary>
        private bool ReportItem(bool p_bStatus, Item p_objItem)
        {
            // Embedded items may have no Id, so a null Id skips the event. The status is returned
            // either way, which lets callers write return ReportItem(...).
            if (eventUpdateDownloadedItemsID != null && p_objItem != null && p_objItem.Id != null)
                eventUpdateDownloadedItemsID(p_bStatus, p_objItem.Id.UniqueId);
            return p_bStatus;
        }

        private static string JoinAddresses(EmailAddressCollection p_objAddresses)
        {
            // For example, two recipients with the addresses a@x and b@y give "a@x; b@y".
            return string.Join("; ", p_objAddresses.Select(a => a.Address));
        }

        private static string JoinPostal(PhysicalAddressEntry p_objPostal)
        {
            // Null or empty parts are skipped along with their separators: street "Street A", city
            // "City B", a null state, postal code "P1" and an empty country give "Street A, City
            // B, P1".
            return string.Join(", ", new[] { p_objPostal.Street, p_objPostal.City, p_objPostal.State, p_objPostal.PostalCode, p_objPostal.CountryOrRegion }
                .Where(p => !string.IsNullOrEmpty(p)));
        }

        private static DistListEntry ToDistListEntry(EmailAddress p_objAddress)
        {
            // Every entry is given flags "0"; the entry keeps the name, the address and the
            // routing type.
            return new DistListEntry { Name = p_objAddress.Name, EmailID = p_objAddress.Address, Type = p_objAddress.RoutingType, flags = "0" };
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Drops the subscribers and the parameters.
        /// </summary>
        public void Dispose()
        {
            // Once these are null, later calls on this instance still convert items but raise no
            // events.
            eventUpdateDownloadedItemsID = null;
            eventUpdateAttachmentEntry = null;
            eveContactfound = null;
            eveCalendarFound = null;
            eventMail = null;
            // Only the parameters are dropped; the ids and paths set on the instance stay as they
            // were.
            m_downloadParams = null;
        }
        #endregion
    }
}
