/*
 * Writes contact items from the TORTEZA.SysMessagingItems model into a PST store through
 * Redemption, and provides two attachment helpers for mail. SaveContactToPST creates a contact in
 * the folder returned by CreateFolderIfNotPresent. It fills the contact either by importing the
 * item's vCard file or by copying fields one by one through SetContactProperties, then saves it in
 * a retry loop that keeps going after disk-full errors while base.DiskFullContinue stays true.
 * SetContactProperties writes attachments to m_strTempFolderPath and adds them from there, or
 * passes embedded items to MapToRDOEmbeddedAttachmentObject. Errors are logged through
 * m_objLogFile and turned into false results rather than thrown to the caller.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using TORTEZA.SysMessagingItems;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void constructweekdaysstring()
        {
           
        }



        /// <summary>
        /// Returns true only when a Save call on the new contact succeeds. It returns false if the
        /// item is not a ContactItem, if folder or item creation fails, if a non-disk-full save
        /// error occurs, or if base.DiskFullContinue is already false when a save loop starts,
        /// because then no save is attempted. The folder and contact COM objects are released in
        /// the finally block on every path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveContactToPST(GenericMessageItem p_messageItem, string FolderPath)
        {

            // Passed to every LogError call so that log entries from this method name it.
            string strMethodName = "SaveContactToPST";
            // These are declared outside the try so the finally block can release whichever COM
            // objects were created before a failure.
            Redemption.RDOFolder objRDOFolder = null;
            ContactItem objSysContact = null;
            Redemption.RDOContactItem objRDOContact = null;

            // Stays false unless a save succeeds, so every early failure path returns false
            // without setting it.
            bool blnResult = false;

            try
            {
                // The folder path is created when it is missing, so a first contact for a new path
                // still has a target folder.
                objRDOFolder = CreateFolderIfNotPresent(FolderPath);
                // The direct cast throws InvalidCastException for a non-contact item; the outer
                // catch logs it and the method returns false.
                objSysContact = (ContactItem)p_messageItem;
                // Items.Add creates the contact in the folder. It becomes persistent only after
                // one of the Save calls below succeeds.
                objRDOContact = (Redemption.RDOContactItem)objRDOFolder.Items.Add(Redemption.rdoItemType.olContactItem);
                // This inner try makes a failed vCard import fall back to copying the fields one
                // by one, instead of abandoning the contact.
                try
                {
                    // The vCard route is taken only when a path is present and Size is below 50 *
                    // 1024 * 1024 = 52,428,800. For example, a Size of 60,000,000 falls through to
                    // SetContactProperties even when a vCard path exists.
                    if (!string.IsNullOrEmpty(objSysContact.VCardPath) && (objSysContact.Size < 50 * 1024 * 1024))
                    {
                        //Read VCard from Path
                        objRDOContact.Import(objSysContact.VCardPath, Redemption.rdoSaveAsType.olVCard);
                        // Retries the save while base.DiskFullContinue is true. A disk-full error
                        // raises the drive-full event and loops again, so the loop ends on
                        // success, on any other error, or once the flag turns false.
                        while (base.DiskFullContinue)
                        {
                            try
                            {
                                // A success sets the result and leaves the loop at once.
                                objRDOContact.Save();
                                blnResult = true;
                                break;
                            }
                            catch (Exception exHandledDriveFull)
                            {
                                // Disk-full is detected by the MAPI error name appearing in the
                                // exception message text. Any other message counts as a hard
                                // failure.
                                if (exHandledDriveFull.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                    base.RaiseOnExportDriveFull();
                                else
                                {
                                    // A hard failure is logged and ends the loop with a false
                                    // result, because retrying would not change the outcome.
                                    m_objLogFile.LogError("RedemptionWriter", strMethodName, exHandledDriveFull);
                                    blnResult = false;
                                    break;
                                }

                                // After a disk-full event the result is reset to false, so it
                                // becomes true only if a later retry succeeds.
                                blnResult = false;
                            }
                        }
                    }

                    else
                    {
                        // Without a usable vCard, every field and attachment is copied from the
                        // source item. SetContactProperties logs its own errors and does not
                        // throw.
                        SetContactProperties(objSysContact, ref objRDOContact);
                    }
                }
                catch (Exception exVCardImportFailed)
                {
                    // Reached mainly when Import throws, because the save loop above catches its
                    // own exceptions. The contact is then filled from the source fields instead.
                    m_objLogFile.LogError("RedemptionWriter", strMethodName, " Exception :" + exVCardImportFailed);
                    // If Import failed after partly setting fields, values copied here replace
                    // them one by one, while fields the copy skips, such as sentinel dates, keep
                    // whatever the import left.
                    SetContactProperties(objSysContact, ref objRDOContact);
                }

                // This loop runs on every path that reaches it, including after the vCard branch.
                // Disk-full errors are handled in the same way as in the first loop: retry while
                // base.DiskFullContinue is true, otherwise log and stop.
                while (base.DiskFullContinue)
                {
                    try
                    {
                        objRDOContact.Save();
                        blnResult = true;
                        break;
                    }
                    catch (Exception exHandledDriveFull)
                    {
                        if (exHandledDriveFull.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                            base.RaiseOnExportDriveFull();
                        else
                        {
                            m_objLogFile.LogError("RedemptionWriter", strMethodName, exHandledDriveFull);
                            blnResult = false;
                            break;
                        }
                        blnResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A disk-full error that escapes the inner handling, for example from Items.Add,
                // still raises the drive-full event before being logged, so listeners are told
                // even on this path.
                if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                {
                    base.RaiseOnExportDriveFull();
                }
                m_objLogFile.LogError("RedemptionWriter", strMethodName, " Exception :" + ex);
                blnResult = false;
            }
            finally
            {
                // Marshal.ReleaseComObject drops the runtime callable wrapper's reference right
                // away instead of waiting for garbage collection. Releasing the folder here means
                // each call to this method holds the folder only for its own duration.
                if (null != objRDOFolder)
                {
                    Marshal.ReleaseComObject(objRDOFolder);
                    objRDOFolder = null;
                }
                if (null != objRDOContact)
                {
                    Marshal.ReleaseComObject(objRDOContact);
                    objRDOContact = null;
                }
                // Setting these to null only clears this method's references; the caller's item is
                // not affected.
                objSysContact = null;
                p_messageItem = null;
            }

            return blnResult;
        }

        /// <summary>
        /// Copies the fields of a ContactItem onto a Redemption contact and then adds its
        /// attachments. The whole copy sits in one try, so an exception from any setter stops all
        /// later fields and attachments and is only logged. Categories and each attachment have
        /// their own try blocks, so their failures are skipped and the copy goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetContactProperties(ContactItem f_contactItem, ref Redemption.RDOContactItem f_objRDOContact)
        {
            try
            {
                // The body fields are copied only when non-empty, so an empty source body does not
                // overwrite what the new item already holds.
                if (!string.IsNullOrEmpty(f_contactItem.Body))
                    f_objRDOContact.Body = f_contactItem.Body;
                if (!string.IsNullOrEmpty(f_contactItem.HTMLBody))
                    f_objRDOContact.HTMLBody = f_contactItem.HTMLBody;
                // RTFBody is copied only when the source Body is null, so in that case the RTF
                // text is the body source that gets copied.
                if (!string.IsNullOrEmpty(f_contactItem.RTFBody) && f_contactItem.Body == null)
                    f_objRDOContact.RTFBody = f_contactItem.RTFBody;

                f_objRDOContact.AlternateRecipientAllowed = f_contactItem.AlternateRecipientAllowed;
                // DateTime.MinValue and DateTime.MaxValue are treated as "not set". Dates equal to
                // either are skipped and the Redemption item keeps its own value. The same rule
                // applies to every date below.
                if (f_contactItem.Anniversary != DateTime.MinValue && f_contactItem.Anniversary != DateTime.MaxValue)
                    f_objRDOContact.Anniversary = f_contactItem.Anniversary;
                f_objRDOContact.AssistantName = f_contactItem.AssistantName;
                f_objRDOContact.AssistantTelephoneNumber = f_contactItem.AssistantTelephoneNumber;
                f_objRDOContact.AutoForwarded = f_contactItem.AutoForwarded;
                f_objRDOContact.BCC = f_contactItem.BCC;
                f_objRDOContact.BillingInformation = f_contactItem.BillingInformation;
                if (f_contactItem.Birthday != DateTime.MinValue && f_contactItem.Birthday != DateTime.MaxValue)
                    f_objRDOContact.Birthday = f_contactItem.Birthday;
                f_objRDOContact.Business2TelephoneNumber = f_contactItem.Business2TelephoneNumber;
                f_objRDOContact.BusinessAddress = f_contactItem.BusinessAddress;
                f_objRDOContact.BusinessAddressCity = f_contactItem.BusinessAddressCity;
                f_objRDOContact.BusinessAddressCountry = f_contactItem.BusinessAddressCountry;
                f_objRDOContact.BusinessAddressPostalCode = f_contactItem.BusinessAddressPostalCode;
                f_objRDOContact.BusinessAddressPostOfficeBox = f_contactItem.BusinessAddressPostOfficeBox;
                f_objRDOContact.BusinessAddressState = f_contactItem.BusinessAddressState;
                f_objRDOContact.BusinessAddressStreet = f_contactItem.BusinessAddressStreet;
                f_objRDOContact.BusinessFaxNumber = f_contactItem.BusinessFaxNumber;
                f_objRDOContact.BusinessHomePage = f_contactItem.BusinessHomePage;
                f_objRDOContact.BusinessTelephoneNumber = f_contactItem.BusinessTelephoneNumber;
                f_objRDOContact.CallbackTelephoneNumber = f_contactItem.CallbackTelephoneNumber;
                f_objRDOContact.CarTelephoneNumber = f_contactItem.CarTelephoneNumber;
                try
                {
                    // Categories is wrapped in its own try so that a rejected value is logged and
                    // the rest of the fields are still copied.
                    f_objRDOContact.Categories = f_contactItem.Categories;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("RedemptionWriter", "SetContactProperties", "error in setting categories", ex);
                }
                f_objRDOContact.CC = f_contactItem.CC;
                f_objRDOContact.Children = f_contactItem.Children;
                if (!string.IsNullOrEmpty(f_contactItem.Companies))
                    f_objRDOContact.Companies = f_contactItem.Companies;
                if (!string.IsNullOrEmpty(f_contactItem.CompanyName))
                    f_objRDOContact.CompanyName = f_contactItem.CompanyName;
                f_objRDOContact.CompanyMainTelephoneNumber = f_contactItem.CompanyMainTelephoneNumber;
                f_objRDOContact.CompanyName = f_contactItem.CompanyName;
                f_objRDOContact.ComputerNetworkName = f_contactItem.ComputerNetworkName;
                f_objRDOContact.ContactAccount = f_contactItem.ContactAccount;
                f_objRDOContact.ConversationTopic = f_contactItem.ConversationTopic;
                f_objRDOContact.CustomerID = f_contactItem.CustomerID;
                if (f_contactItem.DeferredDeliveryTime != DateTime.MaxValue && f_contactItem.DeferredDeliveryTime != DateTime.MinValue)
                    f_objRDOContact.DeferredDeliveryTime = f_contactItem.DeferredDeliveryTime;
                f_objRDOContact.DeleteAfterSubmit = f_contactItem.DeleteAfterSubmit;
                f_objRDOContact.Department = f_contactItem.Department;
                f_objRDOContact.DownloadPictures = f_contactItem.DownloadPictures;
                f_objRDOContact.Email1Address = f_contactItem.Email1Address;
                f_objRDOContact.Email2Address = f_contactItem.Email2Address;
                f_objRDOContact.Email3Address = f_contactItem.Email3Address;
                if (f_contactItem.ExpiryTime != DateTime.MaxValue && f_contactItem.ExpiryTime != DateTime.MinValue)
                    f_objRDOContact.ExpiryTime = f_contactItem.ExpiryTime;
                f_objRDOContact.FileAs = f_contactItem.FileAs;
                // FileUnderId, Gender and SelectedMailingAddress are converted to Redemption enums
                // by a plain numeric cast. Values pass through unchanged by number, with no check
                // that they match a defined member.
                f_objRDOContact.FileUnderId = (Redemption.rdoFileUnderId)f_contactItem.FileUnderId;
                f_objRDOContact.FirstName = f_contactItem.FirstName;
                if (f_contactItem.FlagDueBy != DateTime.MinValue && f_contactItem.FlagDueBy != DateTime.MaxValue)
                    f_objRDOContact.FlagDueBy = f_contactItem.FlagDueBy;
                f_objRDOContact.FlagIcon = f_contactItem.FlagIcon;
                f_objRDOContact.FlagRequest = f_contactItem.FlagRequest;
                f_objRDOContact.FTPSite = f_contactItem.FTPSite;
                f_objRDOContact.FullName = f_contactItem.FullName;
                f_objRDOContact.Gender = (Redemption.rdoGender)f_contactItem.Gender;
                f_objRDOContact.GovernmentIDNumber = f_contactItem.GovernmentIDNumber;
                f_objRDOContact.HidePaperClip = f_contactItem.HidePaperClip;
                f_objRDOContact.Hobby = f_contactItem.Hobby;
                f_objRDOContact.Home2TelephoneNumber = f_contactItem.Home2TelephoneNumber;
                f_objRDOContact.HomeAddress = f_contactItem.HomeAddress;
                f_objRDOContact.HomeAddressCity = f_contactItem.HomeAddressCity;
                f_objRDOContact.HomeAddressCountry = f_contactItem.HomeAddressCountry;
                f_objRDOContact.HomeAddressPostalCode = f_contactItem.HomeAddressPostalCode;
                f_objRDOContact.HomeAddressPostOfficeBox = f_contactItem.HomeAddressPostOfficeBox;
                f_objRDOContact.HomeAddressState = f_contactItem.HomeAddressState;
                f_objRDOContact.HomeAddressStreet = f_contactItem.HomeAddressStreet;
                f_objRDOContact.HomeFaxNumber = f_contactItem.HomeFaxNumber;
                f_objRDOContact.HomeTelephoneNumber = f_contactItem.HomeTelephoneNumber;
                f_objRDOContact.IMAddress = f_contactItem.IMAddress;
                // Only importance values 0, 1 and 2 are copied. A source value of 3 or -1 is
                // skipped and the item keeps its default.
                if (f_contactItem.Importance >= 0 && f_contactItem.Importance <= 2)
                    f_objRDOContact.Importance = f_contactItem.Importance;
                f_objRDOContact.Initials = f_contactItem.Initials;
                f_objRDOContact.InternetCodepage = f_contactItem.InternetCodepage;
                f_objRDOContact.InternetFreeBusyAddress = f_contactItem.InternetFreeBusyAddress;
                f_objRDOContact.ISDNNumber = f_contactItem.ISDNNumber;
                f_objRDOContact.JobTitle = f_contactItem.JobTitle;
                f_objRDOContact.Journal = f_contactItem.Journal;
                f_objRDOContact.Language = f_contactItem.Language;
                f_objRDOContact.LastName = f_contactItem.LastName;
                f_objRDOContact.MailingAddress = f_contactItem.MailingAddress;
                f_objRDOContact.MailingAddressCity = f_contactItem.MailingAddressCity;
                f_objRDOContact.MailingAddressCountry = f_contactItem.MailingAddressCountry;
                f_objRDOContact.MailingAddressPostalCode = f_contactItem.MailingAddressPostalCode;
                f_objRDOContact.MailingAddressPostOfficeBox = f_contactItem.MailingAddressPostOfficeBox;
                f_objRDOContact.MailingAddressState = f_contactItem.MailingAddressState;
                f_objRDOContact.MailingAddressStreet = f_contactItem.MailingAddressStreet;
                f_objRDOContact.ManagerName = f_contactItem.ManagerName;
                // The message class is always set to IPM.Contact, whatever class the source item
                // carries.
                f_objRDOContact.MessageClass = "IPM.Contact";
                f_objRDOContact.MiddleName = f_contactItem.MiddleName;
                f_objRDOContact.Mileage = f_contactItem.Mileage;
                f_objRDOContact.MobileTelephoneNumber = f_contactItem.MobileTelephoneNumber;
                f_objRDOContact.NetMeetingAlias = f_contactItem.NetMeetingAlias;
                f_objRDOContact.NetMeetingServer = f_contactItem.NetMeetingServer;
                f_objRDOContact.NickName = f_contactItem.NickName;
                f_objRDOContact.NoAging = f_contactItem.NoAging;
                f_objRDOContact.OfficeLocation = f_contactItem.OfficeLocation;
                f_objRDOContact.OrganizationalIDNumber = f_contactItem.OrganizationalIDNumber;
                f_objRDOContact.OriginatorDeliveryReportRequested = f_contactItem.OriginatorDeliveryReportRequested;
                f_objRDOContact.OtherAddress = f_contactItem.OtherAddress;
                f_objRDOContact.OtherAddressCity = f_contactItem.OtherAddressCity;
                f_objRDOContact.OtherAddressCountry = f_contactItem.OtherAddressCountry;
                f_objRDOContact.OtherAddressPostalCode = f_contactItem.OtherAddressPostalCode;
                f_objRDOContact.OtherAddressPostOfficeBox = f_contactItem.OtherAddressPostOfficeBox;
                f_objRDOContact.OtherAddressState = f_contactItem.OtherAddressState;
                f_objRDOContact.OtherAddressStreet = f_contactItem.OtherAddressStreet;
                f_objRDOContact.OtherFaxNumber = f_contactItem.OtherFaxNumber;
                f_objRDOContact.OtherTelephoneNumber = f_contactItem.OtherTelephoneNumber;
                f_objRDOContact.PagerNumber = f_contactItem.PagerNumber;
                f_objRDOContact.PersonalHomePage = f_contactItem.PersonalHomePage;
                f_objRDOContact.PrimaryTelephoneNumber = f_contactItem.PrimaryTelephoneNumber;
                f_objRDOContact.Profession = f_contactItem.Profession;
                f_objRDOContact.RadioTelephoneNumber = f_contactItem.RadioTelephoneNumber;
                f_objRDOContact.ReadReceiptRequested = f_contactItem.ReadReceiptRequested;
                f_objRDOContact.ReceivedByEntryID = f_contactItem.ReceivedByEntryID;
                f_objRDOContact.ReceivedByName = f_contactItem.ReceivedByName;
                f_objRDOContact.ReceivedOnBehalfOfEntryID = f_contactItem.ReceivedOnBehalfOfEntryID;
                f_objRDOContact.ReceivedOnBehalfOfName = f_contactItem.ReceivedOnBehalfOfName;
                if (f_contactItem.ReceivedTime != DateTime.MinValue && f_contactItem.ReceivedTime != DateTime.MaxValue)
                    f_objRDOContact.ReceivedTime = f_contactItem.ReceivedTime;
                f_objRDOContact.RecipientReassignmentProhibited = f_contactItem.RecipientReassignmentProhibited;

                f_objRDOContact.ReferredBy = f_contactItem.ReferredBy;
                // Reminder fields are copied only when the source has ReminderSet true. Otherwise
                // none of them are written, even if the source holds values for them.
                if (f_contactItem.ReminderSet)
                {
                    f_objRDOContact.ReminderOverrideDefault = f_contactItem.ReminderOverrideDefault;
                    f_objRDOContact.ReminderPlaySound = f_contactItem.ReminderPlaySound;
                    f_objRDOContact.ReminderSet = f_contactItem.ReminderSet;
                    f_objRDOContact.ReminderSoundFile = f_contactItem.ReminderSoundFile;
                    if (f_contactItem.ReminderTime != DateTime.MaxValue && f_contactItem.ReminderTime != DateTime.MinValue)
                        f_objRDOContact.ReminderTime = f_contactItem.ReminderTime;
                }
                f_objRDOContact.SelectedMailingAddress = (Redemption.rdoMailingAddress)f_contactItem.SelectedMailingAddress;
                f_objRDOContact.SenderEmailAddress = f_contactItem.SenderEmailAddress;
                f_objRDOContact.SenderEmailType = f_contactItem.SenderEmailType;
                f_objRDOContact.SenderEntryID = f_contactItem.SenderEntryID;
                f_objRDOContact.SenderName = f_contactItem.SenderName;
                f_objRDOContact.Sensitivity = f_contactItem.Sensitivity;
                f_objRDOContact.Sent = f_contactItem.Sent;
                if (f_contactItem.SentOn != DateTime.MaxValue && f_contactItem.SentOn != DateTime.MinValue)
                    f_objRDOContact.SentOn = f_contactItem.SentOn;
                f_objRDOContact.SentOnBehalfOfEmailAddress = f_contactItem.SentOnBehalfOfEmailAddress;
                f_objRDOContact.SentOnBehalfOfEmailType = f_contactItem.SentOnBehalfOfEmailType;
                f_objRDOContact.SentOnBehalfOfEntryID = f_contactItem.SentOnBehalfOfEntryID;
                f_objRDOContact.SentOnBehalfOfName = f_contactItem.SentOnBehalfOfName;
                f_objRDOContact.Spouse = f_contactItem.Spouse;
                f_objRDOContact.Subject = f_contactItem.Subject;
                f_objRDOContact.Suffix = f_contactItem.Suffix;
                f_objRDOContact.TelexNumber = f_contactItem.TelexNumber;
                f_objRDOContact.Title = f_contactItem.Title;
                f_objRDOContact.To = f_contactItem.To;
                f_objRDOContact.TTYTDDTelephoneNumber = f_contactItem.TTYTDDTelephoneNumber;
                f_objRDOContact.UnRead = f_contactItem.UnRead;
                f_objRDOContact.User1 = f_contactItem.User1;
                f_objRDOContact.User2 = f_contactItem.User2;
                f_objRDOContact.User3 = f_contactItem.User3;
                f_objRDOContact.User4 = f_contactItem.User4;
                f_objRDOContact.UserCertificate = f_contactItem.UserCertificate;
                f_objRDOContact.VotingOptions = f_contactItem.VotingOptions;
                f_objRDOContact.VotingResponse = f_contactItem.VotingResponse;
                f_objRDOContact.WebPage = f_contactItem.WebPage;
                f_objRDOContact.YomiCompanyName = f_contactItem.YomiCompanyName;
                f_objRDOContact.YomiFirstName = f_contactItem.YomiFirstName;
                f_objRDOContact.YomiLastName = f_contactItem.YomiLastName;

                // Attachments are added in source order. Position i is used for by-value files and
                // the source Position for OLE objects.
                if (f_contactItem.Attachments != null && f_contactItem.Attachments.Count > 0)
                {

                    // Declared outside the loop so that the finally block of each iteration can
                    // release it. That also resets it to null before the next attachment.
                    Redemption.RDOAttachment objRDOAttachment = null;
                    for (int i = 0; i < f_contactItem.Attachments.Count; i++)
                    {

                        // Each attachment has its own try, so one bad attachment is logged and
                        // skipped while the rest are still added.
                        try
                        {
                            Attachment objSysAttachment = (Attachment)f_contactItem.Attachments[i];
                            if (null != objSysAttachment)
                            {
                                // File-based handling covers every attachment that is not
                                // embedded, and OLE objects even when they are also flagged as
                                // embedded. Only embedded attachments that are not OLE go to the
                                // branch below.
                                if (!objSysAttachment.IsEmbeded || objSysAttachment.IsOLEObject)
                                {
                                    //attachment is oleobject, regular object, or has inline images
                                    string strPath = m_strTempFolderPath;
                                    // The file name falls back in this order: FileName, then
                                    // DisplayName, then "Sys_Recovered" plus Extension, then plain
                                    // "Sys_Recovered". For example, empty FileName and DisplayName
                                    // with Extension ".vcf" give "Sys_Recovered.vcf".
                                    string strFileName = string.Empty;
                                    if (!string.IsNullOrEmpty(objSysAttachment.FileName))
                                        strFileName = objSysAttachment.FileName;
                                    else if (!string.IsNullOrEmpty(objSysAttachment.DisplayName))
                                        strFileName = objSysAttachment.DisplayName;
                                    else if (!string.IsNullOrEmpty(objSysAttachment.Extension))
                                        strFileName = "Sys_Recovered" + objSysAttachment.Extension;
                                    else
                                        strFileName = "Sys_Recovered";
                                    // Characters that cannot appear in a file name are stripped by
                                    // removeInvalidChar, so the temp path stays a valid file name.
                                    strFileName = removeInvalidChar(strFileName);

                                    // Each branch builds the same temp folder + separator +
                                    // cleaned name path.
                                    if (!string.IsNullOrEmpty(objSysAttachment.FileName))
                                        strPath += System.IO.Path.DirectorySeparatorChar + strFileName;
                                    else if (!string.IsNullOrEmpty(objSysAttachment.DisplayName))
                                        strPath += System.IO.Path.DirectorySeparatorChar + strFileName;
                                    else
                                        strPath += System.IO.Path.DirectorySeparatorChar + strFileName;
                                    // The attachment content is written to the temp path because
                                    // Redemption attaches and adds pictures from a file path.
                                    byte[] byteFileContent = objSysAttachment.AsArray;

                                    try
                                    {
                                        // A write failure is only logged. The code still tries to
                                        // add the path, and if that add fails, the per-attachment
                                        // catch logs it.
                                        System.IO.File.WriteAllBytes(strPath, byteFileContent);
                                    }
                                    catch (Exception exWriteBytes)
                                    {
                                        m_objLogFile.LogError("RedemptionWriter", "SetContactProperties", "Exception in write bytes", exWriteBytes);
                                    }

                                    // A contact photo is set as the contact's picture through
                                    // AddPicture instead of being added as an ordinary attachment,
                                    // so no attachment object is created for it.
                                    if (objSysAttachment.AttachmentContactPhoto)
                                    {
                                        f_objRDOContact.AddPicture(strPath);
                                    }
                                    else
                                    {
                                        // Regular files are attached by value. OLE objects are
                                        // attached as olOLE at their recorded position. Both keep
                                        // the source FileName as the display name.
                                        if (!objSysAttachment.IsOLEObject)
                                            objRDOAttachment = (Redemption.RDOAttachment)f_objRDOContact.Attachments.Add(strPath, Redemption.rdoAttachmentType.olByValue, i, objSysAttachment.FileName);
                                        else if (objSysAttachment.IsOLEObject)
                                        {
                                            objRDOAttachment = (Redemption.RDOAttachment)f_objRDOContact.Attachments.Add(strPath, Redemption.rdoAttachmentType.olOLE, objSysAttachment.Position, objSysAttachment.FileName);
                                        }
                                    }

                                    // Only an attachment created in this iteration is saved. For
                                    // photos the variable is still null from the previous finally
                                    // block, so nothing is saved here.
                                    if (null != (objRDOAttachment as object))
                                        objRDOAttachment.Save();
                                }
                                else if (objSysAttachment.IsEmbeded)
                                {

                                    // The contact is passed as a plain object by ref because
                                    // MapToRDOEmbeddedAttachmentObject takes a generic parent and
                                    // a type string naming the source item type. The local is
                                    // cleared afterwards, so only the caller's reference to the
                                    // contact remains.
                                    object objParent = f_objRDOContact;
                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.contactitem", ref objParent, ref objRDOAttachment, objSysAttachment);
                                    objParent = null;
                                }

                            }
                            objSysAttachment = null;

                        }
                        catch (Exception exAddAttachment)
                        {
                            m_objLogFile.LogError("RedemptionWriter", "SetContactProperties", "While adding attachment :: ", exAddAttachment);
                        }
                        finally
                        {
                            // Releases the COM attachment created in this iteration, whether it
                            // succeeded or failed, so each iteration holds at most one attachment
                            // wrapper.
                            if (null != (objRDOAttachment as object))
                            {
                                Marshal.ReleaseComObject(objRDOAttachment);
                                objRDOAttachment = null;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", "SetContactProperties", ex);
            }
        }

        /// <summary>
        /// Reports whether a source Mail has an attachment that is an embedded message or a file
        /// whose name ends in ".eml". It returns false for a null mail, for no attachments, and
        /// when every attachment check throws. A failing attachment is logged and the scan moves on
        /// to the next one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsEmbeddedItemsPresent(Mail p_objMail)
        {
            bool blnResult = false;
            string strMethodName = "IsEmbeddedItemsPresent";
            try
            {
                // Null or empty input returns false before any attachment is touched.
                if (null == p_objMail || null == p_objMail.Attachments || 0 == p_objMail.Attachments.Count)
                    return blnResult;

                int iAttachCount = p_objMail.Attachments.Count;

                // This collection is indexed from 0, unlike the Redemption collection in
                // RemoveAllEmbededEMLAttachments, which is read from 1.
                for (short index = 0; index < iAttachCount; index++)
                {
                    try
                    {
                        Attachment objAttachment = (Attachment)p_objMail.Attachments[index];
                        // An embedded attachment counts only if its EmbeddedMessage cast gives a
                        // non-null item. An embedded attachment with no message falls through and
                        // the scan continues.
                        if (null != objAttachment && objAttachment.IsEmbeded)
                        {
                            GenericMessageItem objEmbeddedMessage = (GenericMessageItem)objAttachment.EmbeddedMessage;
                            if (null != (objEmbeddedMessage as object))
                            {
                                blnResult = true;
                                break;
                            }
                        }
                        else if (null != objAttachment && !string.IsNullOrEmpty(objAttachment.FileName) && objAttachment.FileName.EndsWith(".eml"))
                        {
                            // The first match ends the scan, since one hit is enough for a true
                            // result.
                            blnResult = true;
                            break;
                        }
                    }
                    catch (Exception exAttachment)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", strMethodName, exAttachment);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName, ex);
            }
            return blnResult;
        }

        /// <summary>
        /// Removes every attachment from a Redemption mail whose file name matches a name ending in
        /// ".eml" or ".dat". It works in two passes: the first collects the matching names, the
        /// second removes by name. It returns true when the first pass found any match, even if a
        /// later removal fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveAllEmbededEMLAttachments(ref Redemption.RDOMail p_objMail)
        {
            string strMethodName = "RemoveAllEmbededEMLAttachments";
            bool blnResult = false;
            ArrayList listOfPlainTextEMLs = null;
            int iAttachCount = 0;
            try
            {
                // Null mail, null collection or zero attachments return false without changes.
                if (null == p_objMail || null == p_objMail.Attachments || 0 == p_objMail.Attachments.Count)
                    return blnResult;
                iAttachCount = p_objMail.Attachments.Count;
                listOfPlainTextEMLs = new ArrayList();
                // Redemption attachment indexes start at 1, so the loop runs from 1 to the count
                // inclusive.
                for (short index = 1; index <= iAttachCount; index++)
                {
                    try
                    {
                        Redemption.RDOAttachment objRDOAttachment = (Redemption.RDOAttachment)p_objMail.Attachments[index];
                        // A null FileName makes EndsWith throw. The catch logs that attachment and
                        // continues with the next one.
                        if (objRDOAttachment.FileName.EndsWith(".eml") || objRDOAttachment.FileName.EndsWith(".dat"))
                        {
                            blnResult = true;
                            // Names are collected first and removal happens in a second pass, so
                            // the removals do not shift indexes under this scan.
                            listOfPlainTextEMLs.Add(objRDOAttachment.FileName);
                        }

                    }
                    catch (Exception exAttachment)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", strMethodName, exAttachment);
                    }
                }

                //Remove all of these now

                for (short index = 1; index <= iAttachCount; index++)
                {
                    try
                    {
                        Redemption.RDOAttachment objRDOAttachment = (Redemption.RDOAttachment)p_objMail.Attachments[index];
                        // Matching is by file name, so any attachment sharing a name with a
                        // collected .eml or .dat entry is removed too.
                        if (null != (objRDOAttachment as object) && listOfPlainTextEMLs.Contains(objRDOAttachment.FileName))
                        {
                            // Removing shifts later attachments down by one, so the scan restarts:
                            // index is set to 0, the loop increment brings it back to 1, and the
                            // count is refreshed. For example, with [a.eml, b.txt, c.dat], a.eml
                            // is removed and the scan restarts, then c.dat is removed and the scan
                            // restarts, leaving only b.txt.
                            p_objMail.Attachments.Remove(index);
                            index = 0;
                            iAttachCount = p_objMail.Attachments.Count;
                        }
                    }
                    catch (Exception exAttachment)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", strMethodName, exAttachment);
                    }
                }



            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", strMethodName, ex);

            }
            finally
            {
                // The list of names is cleared and dropped on every exit, including the early
                // returns, where it is still null and skipped.
                if (null != (listOfPlainTextEMLs as object))
                {
                    listOfPlainTextEMLs.Clear();
                    listOfPlainTextEMLs = null;
                }
            }
            return blnResult;
        }
    }
}
