/*
 * Copies one ContactItem onto an existing Redemption RDOContactItem supplied by the caller.
 * Attachments are handled first: each is written to a file with SaveAttachToFile, then turned into
 * a contact picture, an embedded item or an attached file, and the file is deleted again. After
 * that, scalar properties are copied one by one, and many more go through set_Fields. Values that
 * are empty, equal the date 1/1/4500 12:00:00 AM, are out of range or are false are skipped, so
 * the target keeps whatever it already holds for them. Errors are logged through m_objLogFile and
 * turn the result into false, but properties already written stay on the target.
 */
namespace PSTWriter
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using TORTEZA.SysMessagingItems;
    using Redemption;

    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Keeps the JIT from inlining the method, so it appears as its own frame in the stack
        /// traces logged below. Returns true only when the whole copy runs without an uncaught
        /// exception. rdoContObj is passed by ref but is never reassigned here, so the caller's
        /// reference is unchanged. The method never calls Save on rdoContObj; only the attachment
        /// objects it creates are saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContactItemToRDOCont(ContactItem p_ContactItemObj, ref RDOContactItem rdoContObj)
        {
            // A null source or target returns false at once, with nothing logged and nothing
            // written.
            if (p_ContactItemObj == null || rdoContObj == null) return false;
            // Any exception not caught by one of the inner try blocks lands in the outer catch,
            // which logs it and returns false. Every property assignment after the failing one is
            // then skipped.
            try
            {
                // Boolean flags here and below are copied only when true. A false source value
                // writes nothing, so the target keeps its current value; ReminderSet is the one
                // boolean that is written both ways.
                if (p_ContactItemObj.AlternateRecipientAllowed) rdoContObj.AlternateRecipientAllowed = p_ContactItemObj.AlternateRecipientAllowed;
                // The source uses the date 1/1/4500 12:00:00 AM to mean that no date is set. For
                // example, an Anniversary equal to that date is not copied, and any other date is.
                // The string is parsed again for every comparison; the day and month are both 1,
                // so either day-month order reads the same date.
                if (p_ContactItemObj.Anniversary != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.Anniversary = p_ContactItemObj.Anniversary;
                if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantName)) rdoContObj.AssistantName = p_ContactItemObj.AssistantName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.AssistantTelephoneNumber)) rdoContObj.AssistantTelephoneNumber = p_ContactItemObj.AssistantTelephoneNumber;

                // The attachment block runs only for a non-null, non-empty collection. Inside it,
                // iAttachCID can therefore match the total only when at least one attachment
                // passed the inline test.
                if (p_ContactItemObj.Attachments != null && p_ContactItemObj.Attachments.Count > 0)
                {
                    // These two references are created per iteration and released and set back to
                    // null in the finally block. Because of that, a later iteration cannot save or
                    // release an object left over from an earlier one.
                    RDOAttachment rdoMsgtAttachmentObj = null;
                    RDOAttachments rdoMsgAttachmentsObj = null;
                    // Counts the attachments that have a ContentID and are either referenced from
                    // the HTML body or belong to an item with no HTML body. It is compared with
                    // the total attachment count after the loop.
                    int iAttachCID = 0;
                    // Holds the file path returned by SaveAttachToFile. It is passed back in on
                    // the next call and is deleted in the finally block of every iteration.
                    string tortezaAttachmentPath = string.Empty;

                    foreach (Attachment omsgAttachment in p_ContactItemObj.Attachments)
                    {
                        // Each attachment has its own try, so one failing attachment is logged and
                        // skipped while the rest are still processed.
                        try
                        {
                            // Skips attachments that are neither embedded nor carry byte data.
                            // Embedded attachments go on even when AsArray is null. The finally
                            // block still runs for a skipped attachment, but the path it checks is
                            // the one from the previous iteration, which has already been deleted.
                            if (!omsgAttachment.IsEmbeded && null == omsgAttachment.AsArray)
                            {
                                continue;
                            }
                            // Every attachment that is not skipped is first written out to a file.
                            // All three branches below work from this path: AddPicture and
                            // Attachments.Add are given the path directly.
                            tortezaAttachmentPath = this.SaveAttachToFile(tortezaAttachmentPath, omsgAttachment);
                            // A contact photo becomes the contact's picture rather than an
                            // attachment entry. No attachment object is created in this branch, so
                            // the Save below does not run for it.
                            if (omsgAttachment.AttachmentContactPhoto)
                            {
                                rdoContObj.AddPicture(tortezaAttachmentPath);
                            }
                            else
                            {
                                // Embedded messages are handed to MapToRDOEmbeddedAttachmentObject
                                // together with the target as an object reference and a subtype
                                // string. The continue skips the Save below, but the finally block
                                // still releases whatever attachment object that call left in
                                // rdoMsgtAttachmentObj.
                                if (omsgAttachment.IsEmbeded && null != omsgAttachment.EmbeddedMessage)
                                {
                                    string MapiSubType = "torteza.sysmessagingitems.contactitem";
                                    // A ref argument must be a variable of the parameter's type,
                                    // so the target is first assigned to an object-typed local.
                                    object MapiSrcObject = rdoContObj;
                                    MapToRDOEmbeddedAttachmentObject(MapiSubType, ref MapiSrcObject, ref rdoMsgtAttachmentObj, omsgAttachment);
                                    continue;
                                }
                                else
                                {
                                    // The Attachments collection is kept in its own variable so
                                    // the finally block can release it as well as the new
                                    // attachment.
                                    rdoMsgAttachmentsObj = rdoContObj.Attachments;
                                    // Adds the saved file by value, using the source attachment's
                                    // Position and FileName.
                                    rdoMsgtAttachmentObj = rdoMsgAttachmentsObj.Add(tortezaAttachmentPath, rdoAttachmentType.olByValue, omsgAttachment.Position, omsgAttachment.FileName);
                                    if (!string.IsNullOrEmpty(omsgAttachment.ContentID))
                                    {
                                        // Writes the attachment's ContentID into a property set by
                                        // numeric tag.
                                        rdoMsgtAttachmentObj.set_Fields(0x3712001E, omsgAttachment.ContentID);
                                        // Because && binds tighter than ||, this reads as "no HTML
                                        // body, or an HTML body that contains the ContentID". For
                                        // example, with HTMLBody null every attachment that has a
                                        // ContentID is hidden and counted; with HTMLBody "<img
                                        // src=cid:a1>" only the attachment with ContentID "a1" is.
                                        if (p_ContactItemObj.HTMLBody == null || p_ContactItemObj.HTMLBody != null && p_ContactItemObj.HTMLBody.IndexOf(omsgAttachment.ContentID) != -1)
                                        {
                                            rdoMsgtAttachmentObj.Hidden = true;
                                            iAttachCID++;
                                        }
                                    }
                                }
                            }
                            // Saves the attachment created in this iteration. It is null after a
                            // photo, so nothing is saved then.
                            if (rdoMsgtAttachmentObj != null)
                                rdoMsgtAttachmentObj.Save();
                        }
                        catch (Exception ex)
                        {
                            // Logs a fixed marker line, then the message and the stack trace. The
                            // continue passes control to the finally block, and the loop moves on
                            // to the next attachment.
                            m_objLogFile.LogInformation("In Attachment loop");
                            m_objLogFile.LogInformation(ex.Message);
                            m_objLogFile.LogInformation(ex.StackTrace);
                            continue;
                        }
                        finally
                        {
                            // Releases the runtime callable wrappers for the attachment and the
                            // collection, and deletes the file written in this iteration. This
                            // runs on success, on continue and after a caught exception alike.
                            if (!(null == rdoMsgtAttachmentObj))
                                Marshal.ReleaseComObject(rdoMsgtAttachmentObj);
                            if (!(null == rdoMsgAttachmentsObj))
                                Marshal.ReleaseComObject(rdoMsgAttachmentsObj);
                            rdoMsgAttachmentsObj = null;
                            rdoMsgtAttachmentObj = null;
                            //remove the orig. attachment file
                            if (!string.IsNullOrEmpty(tortezaAttachmentPath) && File.Exists(tortezaAttachmentPath))
                                File.Delete(tortezaAttachmentPath);
                        }
                    }

                    // The flag is written only when every attachment was counted as an inline
                    // ContentID attachment. For example, with three attachments all referenced
                    // from the HTML body, 3 equals 3 and the flag is set to true. With one of the
                    // three being a contact photo or a skipped attachment, 2 does not equal 3 and
                    // nothing is written. A failure here is only logged and does not stop the
                    // property copy.
                    try
                    {
                        if (iAttachCID == (p_ContactItemObj.Attachments.Count))
                            rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B", true);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogInformation(ex.Message);
                        m_objLogFile.LogInformation(ex.StackTrace);
                    }
                }

                // String properties are copied only when not null or empty, so an empty source
                // string never clears a value already on the target.
                if (p_ContactItemObj.AutoForwarded) rdoContObj.AutoForwarded = p_ContactItemObj.AutoForwarded;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BCC)) rdoContObj.BCC = p_ContactItemObj.BCC;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BillingInformation)) rdoContObj.BillingInformation = p_ContactItemObj.BillingInformation;
                // Birthday uses the same 1/1/4500 sentinel as the other date fields: a value equal
                // to it is left unset on the target.
                if (p_ContactItemObj.Birthday != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.Birthday = p_ContactItemObj.Birthday;
                // Body, HTMLBody and RTFBody are assigned in that order, each only when non-empty,
                // so when several are present the later assignments run after the earlier ones.
                if (!string.IsNullOrEmpty(p_ContactItemObj.Body)) rdoContObj.Body = p_ContactItemObj.Body;
                // Only BodyFormat values 1 to 3 are copied; 0, negatives and anything above 3 are
                // ignored.
                if (p_ContactItemObj.BodyFormat > 0 && p_ContactItemObj.BodyFormat < 4) rdoContObj.BodyFormat = p_ContactItemObj.BodyFormat;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Business2TelephoneNumber)) rdoContObj.Business2TelephoneNumber = p_ContactItemObj.Business2TelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCity)) rdoContObj.BusinessAddressCity = p_ContactItemObj.BusinessAddressCity;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressCountry)) rdoContObj.BusinessAddressCountry = p_ContactItemObj.BusinessAddressCountry;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostalCode)) rdoContObj.BusinessAddressPostalCode = p_ContactItemObj.BusinessAddressPostalCode;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressPostOfficeBox)) rdoContObj.BusinessAddressPostOfficeBox = p_ContactItemObj.BusinessAddressPostOfficeBox;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressState)) rdoContObj.BusinessAddressState = p_ContactItemObj.BusinessAddressState;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddressStreet)) rdoContObj.BusinessAddressStreet = p_ContactItemObj.BusinessAddressStreet;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessAddress)) rdoContObj.BusinessAddress = p_ContactItemObj.BusinessAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessFaxNumber)) rdoContObj.BusinessFaxNumber = p_ContactItemObj.BusinessFaxNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessHomePage)) rdoContObj.BusinessHomePage = p_ContactItemObj.BusinessHomePage;
                if (!string.IsNullOrEmpty(p_ContactItemObj.BusinessTelephoneNumber)) rdoContObj.BusinessTelephoneNumber = p_ContactItemObj.BusinessTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.CallbackTelephoneNumber)) rdoContObj.CallbackTelephoneNumber = p_ContactItemObj.CallbackTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.CarTelephoneNumber)) rdoContObj.CarTelephoneNumber = p_ContactItemObj.CarTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Categories)) rdoContObj.Categories = p_ContactItemObj.Categories;
                if (!string.IsNullOrEmpty(p_ContactItemObj.CC)) rdoContObj.CC = p_ContactItemObj.CC;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Children)) rdoContObj.Children = p_ContactItemObj.Children;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Companies)) rdoContObj.Companies = p_ContactItemObj.Companies;
                if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyMainTelephoneNumber)) rdoContObj.CompanyMainTelephoneNumber = p_ContactItemObj.CompanyMainTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.CompanyName)) rdoContObj.CompanyName = p_ContactItemObj.CompanyName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ComputerNetworkName)) rdoContObj.ComputerNetworkName = p_ContactItemObj.ComputerNetworkName;
                // Contacts is written through set_Fields with a named-property string rather than
                // a typed property. The same assignment is repeated near the end of the method,
                // there inside a try that discards errors.
                if (!string.IsNullOrEmpty(p_ContactItemObj.Contacts)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F", p_ContactItemObj.Contacts);
                if (!string.IsNullOrEmpty(p_ContactItemObj.ContactAccount)) rdoContObj.ContactAccount = p_ContactItemObj.ContactAccount;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ConversationTopic)) rdoContObj.ConversationTopic = p_ContactItemObj.ConversationTopic;
                if (!string.IsNullOrEmpty(p_ContactItemObj.CustomerID)) rdoContObj.CustomerID = p_ContactItemObj.CustomerID;

                // ContactItemData is a comma-separated list of integers, written as one
                // multi-valued named property. For example, "5,7" becomes an object array holding
                // 5L and 7L.
                if (!string.IsNullOrEmpty(p_ContactItemObj.ContactItemData))
                {
                    // String.Split always returns at least one element, so the length check below
                    // is always true for a non-empty string.
                    string[] ItemArray = p_ContactItemObj.ContactItemData.Split(',');
                    if (ItemArray.Length > 0)
                    {
                        object[] ContactItemArray = new object[ItemArray.Length];
                        int Index = 0;
                        foreach (string temparray in ItemArray)
                        {
                            // Int64.Parse throws on any entry that is not a whole number, such as
                            // the empty entry in "1,,2" or " 3" with a space. That exception
                            // reaches the outer catch, so the method returns false and every
                            // property after this point is skipped.
                            ContactItemArray[Index++] = Int64.Parse(temparray);
                        }
                        rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80071003",
                            ContactItemArray);
                    }
                }


                if (p_ContactItemObj.DeferredDeliveryTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.DeferredDeliveryTime = p_ContactItemObj.DeferredDeliveryTime;
                if (p_ContactItemObj.DeleteAfterSubmit) rdoContObj.DeleteAfterSubmit = p_ContactItemObj.DeleteAfterSubmit;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Department)) rdoContObj.Department = p_ContactItemObj.Department;
                if (p_ContactItemObj.DownloadPictures) rdoContObj.DownloadPictures = p_ContactItemObj.DownloadPictures;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email1Address)) rdoContObj.Email1Address = p_ContactItemObj.Email1Address;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email1AddressType)) rdoContObj.Email1AddressType = p_ContactItemObj.Email1AddressType;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email1DisplayName)) rdoContObj.Email1DisplayName = p_ContactItemObj.Email1DisplayName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email1EntryID)) rdoContObj.Email1EntryID = p_ContactItemObj.Email1EntryID;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email2Address)) rdoContObj.Email2Address = p_ContactItemObj.Email2Address;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email2AddressType)) rdoContObj.Email2AddressType = p_ContactItemObj.Email2AddressType;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email2DisplayName)) rdoContObj.Email2DisplayName = p_ContactItemObj.Email2DisplayName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email2EntryID)) rdoContObj.Email2EntryID = p_ContactItemObj.Email2EntryID;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email3Address)) rdoContObj.Email3Address = p_ContactItemObj.Email3Address;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email3AddressType)) rdoContObj.Email3AddressType = p_ContactItemObj.Email3AddressType;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email3DisplayName)) rdoContObj.Email3DisplayName = p_ContactItemObj.Email3DisplayName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Email3EntryID)) rdoContObj.Email3EntryID = p_ContactItemObj.Email3EntryID;
                if (p_ContactItemObj.ExpiryTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.ExpiryTime = p_ContactItemObj.ExpiryTime;
                if (!string.IsNullOrEmpty(p_ContactItemObj.FileAs)) rdoContObj.FileAs = p_ContactItemObj.FileAs;
                if (!string.IsNullOrEmpty(p_ContactItemObj.FirstName)) rdoContObj.FirstName = p_ContactItemObj.FirstName;
                if (p_ContactItemObj.FlagDueBy != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.FlagDueBy = p_ContactItemObj.FlagDueBy;
                // FlagIcon is copied only for 1 to 6, and FlagStatus below only for values above
                // 0.
                if (p_ContactItemObj.FlagIcon > 0 && p_ContactItemObj.FlagIcon <= 6) rdoContObj.FlagIcon = p_ContactItemObj.FlagIcon;
                if (!string.IsNullOrEmpty(p_ContactItemObj.FlagRequest)) rdoContObj.FlagRequest = p_ContactItemObj.FlagRequest;
                if (p_ContactItemObj.FlagStatus > 0) rdoContObj.FlagStatus = p_ContactItemObj.FlagStatus;
                if (!string.IsNullOrEmpty(p_ContactItemObj.FTPSite)) rdoContObj.FTPSite = p_ContactItemObj.FTPSite;
                if (!string.IsNullOrEmpty(p_ContactItemObj.FullName)) rdoContObj.FullName = p_ContactItemObj.FullName;
                // Only 1 and 2 are cast to rdoGender; 0 and other values leave the target's gender
                // unchanged.
                if (p_ContactItemObj.Gender > 0 && p_ContactItemObj.Gender < 3) rdoContObj.Gender = (rdoGender)p_ContactItemObj.Gender;
                if (!string.IsNullOrEmpty(p_ContactItemObj.GovernmentIDNumber)) rdoContObj.GovernmentIDNumber = p_ContactItemObj.GovernmentIDNumber;
                if (p_ContactItemObj.HidePaperClip) rdoContObj.HidePaperClip = p_ContactItemObj.HidePaperClip;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Hobby)) rdoContObj.Hobby = p_ContactItemObj.Hobby;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Home2TelephoneNumber)) rdoContObj.Home2TelephoneNumber = p_ContactItemObj.Home2TelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCity)) rdoContObj.HomeAddressCity = p_ContactItemObj.HomeAddressCity;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountry)) rdoContObj.HomeAddressCountry = p_ContactItemObj.HomeAddressCountry;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostalCode)) rdoContObj.HomeAddressPostalCode = p_ContactItemObj.HomeAddressPostalCode;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressPostOfficeBox)) rdoContObj.HomeAddressPostOfficeBox = p_ContactItemObj.HomeAddressPostOfficeBox;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressState)) rdoContObj.HomeAddressState = p_ContactItemObj.HomeAddressState;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressStreet)) rdoContObj.HomeAddressStreet = p_ContactItemObj.HomeAddressStreet;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddress)) rdoContObj.HomeAddress = p_ContactItemObj.HomeAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeFaxNumber)) rdoContObj.HomeFaxNumber = p_ContactItemObj.HomeFaxNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HomeTelephoneNumber)) rdoContObj.HomeTelephoneNumber = p_ContactItemObj.HomeTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.HTMLBody)) rdoContObj.HTMLBody = p_ContactItemObj.HTMLBody;
                if (!string.IsNullOrEmpty(p_ContactItemObj.IMAddress)) rdoContObj.IMAddress = p_ContactItemObj.IMAddress;
                // Importance 0 is excluded here, unlike Sensitivity further down, which also
                // accepts 0.
                if (p_ContactItemObj.Importance > 0 && p_ContactItemObj.Importance <= 2) rdoContObj.Importance = p_ContactItemObj.Importance;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Initials)) rdoContObj.Initials = p_ContactItemObj.Initials;
                // InternetCodepage is copied only when positive.
                if (p_ContactItemObj.InternetCodepage > 0) rdoContObj.InternetCodepage = p_ContactItemObj.InternetCodepage;
                if (!string.IsNullOrEmpty(p_ContactItemObj.InternetFreeBusyAddress)) rdoContObj.InternetFreeBusyAddress = p_ContactItemObj.InternetFreeBusyAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ISDNNumber)) rdoContObj.ISDNNumber = p_ContactItemObj.ISDNNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.JobTitle)) rdoContObj.JobTitle = p_ContactItemObj.JobTitle;
                if (p_ContactItemObj.Journal) rdoContObj.Journal = p_ContactItemObj.Journal;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Language)) rdoContObj.Language = p_ContactItemObj.Language;
                if (!string.IsNullOrEmpty(p_ContactItemObj.LastName)) rdoContObj.LastName = p_ContactItemObj.LastName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddressCity)) rdoContObj.MailingAddressCity = p_ContactItemObj.MailingAddressCity;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddressCountry)) rdoContObj.MailingAddressCountry = p_ContactItemObj.MailingAddressCountry;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddressPostalCode)) rdoContObj.MailingAddressPostalCode = p_ContactItemObj.MailingAddressPostalCode;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddressPostOfficeBox)) rdoContObj.MailingAddressPostOfficeBox = p_ContactItemObj.MailingAddressPostOfficeBox;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddressState)) rdoContObj.MailingAddressState = p_ContactItemObj.MailingAddressState;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddressStreet)) rdoContObj.MailingAddressStreet = p_ContactItemObj.MailingAddressStreet;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MailingAddress)) rdoContObj.MailingAddress = p_ContactItemObj.MailingAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ManagerName)) rdoContObj.ManagerName = p_ContactItemObj.ManagerName;
                // The target always ends up with the class "IPM.Contact". An exact match is
                // copied, and anything else, including "IPM.Contact.Custom", a different casing or
                // an empty value, is replaced with that same string.
                if (!string.IsNullOrEmpty(p_ContactItemObj.MessageClass) && "IPM.Contact" == p_ContactItemObj.MessageClass)
                    rdoContObj.MessageClass = p_ContactItemObj.MessageClass;
                else
                    rdoContObj.MessageClass = "IPM.Contact";
                if (!string.IsNullOrEmpty(p_ContactItemObj.MiddleName)) rdoContObj.MiddleName = p_ContactItemObj.MiddleName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Mileage)) rdoContObj.Mileage = p_ContactItemObj.Mileage;
                if (!string.IsNullOrEmpty(p_ContactItemObj.MobileTelephoneNumber)) rdoContObj.MobileTelephoneNumber = p_ContactItemObj.MobileTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.NetMeetingAlias)) rdoContObj.NetMeetingAlias = p_ContactItemObj.NetMeetingAlias;
                if (!string.IsNullOrEmpty(p_ContactItemObj.NetMeetingServer)) rdoContObj.NetMeetingServer = p_ContactItemObj.NetMeetingServer;
                if (!string.IsNullOrEmpty(p_ContactItemObj.NickName)) rdoContObj.NickName = p_ContactItemObj.NickName;
                if (p_ContactItemObj.NoAging) rdoContObj.NoAging = p_ContactItemObj.NoAging;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OfficeLocation)) rdoContObj.OfficeLocation = p_ContactItemObj.OfficeLocation;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OrganizationalIDNumber)) rdoContObj.OrganizationalIDNumber = p_ContactItemObj.OrganizationalIDNumber;
                if (p_ContactItemObj.OriginatorDeliveryReportRequested) rdoContObj.OriginatorDeliveryReportRequested = p_ContactItemObj.OriginatorDeliveryReportRequested;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCity)) rdoContObj.OtherAddressCity = p_ContactItemObj.OtherAddressCity;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountry)) rdoContObj.OtherAddressCountry = p_ContactItemObj.OtherAddressCountry;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostalCode)) rdoContObj.OtherAddressPostalCode = p_ContactItemObj.OtherAddressPostalCode;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressPostOfficeBox)) rdoContObj.OtherAddressPostOfficeBox = p_ContactItemObj.OtherAddressPostOfficeBox;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressState)) rdoContObj.OtherAddressState = p_ContactItemObj.OtherAddressState;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressStreet)) rdoContObj.OtherAddressStreet = p_ContactItemObj.OtherAddressStreet;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddress)) rdoContObj.OtherAddress = p_ContactItemObj.OtherAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherFaxNumber)) rdoContObj.OtherFaxNumber = p_ContactItemObj.OtherFaxNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.OtherTelephoneNumber)) rdoContObj.OtherTelephoneNumber = p_ContactItemObj.OtherTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.PagerNumber)) rdoContObj.PagerNumber = p_ContactItemObj.PagerNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.PersonalHomePage)) rdoContObj.PersonalHomePage = p_ContactItemObj.PersonalHomePage;
                if (!string.IsNullOrEmpty(p_ContactItemObj.PrimaryTelephoneNumber)) rdoContObj.PrimaryTelephoneNumber = p_ContactItemObj.PrimaryTelephoneNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Profession)) rdoContObj.Profession = p_ContactItemObj.Profession;
                if (!string.IsNullOrEmpty(p_ContactItemObj.RadioTelephoneNumber)) rdoContObj.RadioTelephoneNumber = p_ContactItemObj.RadioTelephoneNumber;
                if (p_ContactItemObj.ReadReceiptRequested) rdoContObj.ReadReceiptRequested = p_ContactItemObj.ReadReceiptRequested;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ReceivedByName)) rdoContObj.ReceivedByName = p_ContactItemObj.ReceivedByName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ReceivedOnBehalfOfName)) rdoContObj.ReceivedOnBehalfOfName = p_ContactItemObj.ReceivedOnBehalfOfName;
                if (p_ContactItemObj.ReceivedTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.ReceivedTime = p_ContactItemObj.ReceivedTime;
                if (p_ContactItemObj.RecipientReassignmentProhibited) rdoContObj.RecipientReassignmentProhibited = p_ContactItemObj.RecipientReassignmentProhibited;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy)) rdoContObj.ReferredBy = p_ContactItemObj.ReferredBy;
                if (p_ContactItemObj.ReminderOverrideDefault) rdoContObj.ReminderOverrideDefault = p_ContactItemObj.ReminderOverrideDefault;
                if (p_ContactItemObj.ReminderPlaySound) rdoContObj.ReminderPlaySound = p_ContactItemObj.ReminderPlaySound;
                // The only boolean written in both states, so a false source explicitly clears
                // ReminderSet on the target.
                if (p_ContactItemObj.ReminderSet) rdoContObj.ReminderSet = true; else rdoContObj.ReminderSet = false;
                if (!string.IsNullOrEmpty(p_ContactItemObj.ReminderSoundFile)) rdoContObj.ReminderSoundFile = p_ContactItemObj.ReminderSoundFile;
                if (p_ContactItemObj.ReminderTime != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.ReminderTime = p_ContactItemObj.ReminderTime;
                if (!string.IsNullOrEmpty(p_ContactItemObj.RTFBody)) rdoContObj.RTFBody = p_ContactItemObj.RTFBody;
                // Values 1 to 3 are cast to rdoMailingAddress; 0 and out-of-range values are
                // skipped.
                if (p_ContactItemObj.SelectedMailingAddress > 0 && p_ContactItemObj.SelectedMailingAddress < 4) rdoContObj.SelectedMailingAddress = (rdoMailingAddress)p_ContactItemObj.SelectedMailingAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SenderEmailAddress)) rdoContObj.SenderEmailAddress = p_ContactItemObj.SenderEmailAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SenderEmailType)) rdoContObj.SenderEmailType = p_ContactItemObj.SenderEmailType;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SenderEntryID)) rdoContObj.SenderEntryID = p_ContactItemObj.SenderEntryID;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SenderName)) rdoContObj.SenderName = p_ContactItemObj.SenderName;
                // Sensitivity accepts 0 through 3, so 0 is written, unlike most other numeric
                // fields here.
                if (p_ContactItemObj.Sensitivity >= 0 && p_ContactItemObj.Sensitivity < 4) rdoContObj.Sensitivity = p_ContactItemObj.Sensitivity;
                if (p_ContactItemObj.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM")) rdoContObj.SentOn = p_ContactItemObj.SentOn;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SentOnBehalfOfEmailAddress)) rdoContObj.SentOnBehalfOfEmailAddress = p_ContactItemObj.SentOnBehalfOfEmailAddress;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SentOnBehalfOfEmailType)) rdoContObj.SentOnBehalfOfEmailType = p_ContactItemObj.SentOnBehalfOfEmailType;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SentOnBehalfOfEntryID)) rdoContObj.SentOnBehalfOfEntryID = p_ContactItemObj.SentOnBehalfOfEntryID;
                if (!string.IsNullOrEmpty(p_ContactItemObj.SentOnBehalfOfName)) rdoContObj.SentOnBehalfOfName = p_ContactItemObj.SentOnBehalfOfName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Spouse)) rdoContObj.Spouse = p_ContactItemObj.Spouse;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Subject)) rdoContObj.Subject = p_ContactItemObj.Subject;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Suffix)) rdoContObj.Suffix = p_ContactItemObj.Suffix;
                if (!string.IsNullOrEmpty(p_ContactItemObj.TelexNumber)) rdoContObj.TelexNumber = p_ContactItemObj.TelexNumber;
                if (!string.IsNullOrEmpty(p_ContactItemObj.Title)) rdoContObj.Title = p_ContactItemObj.Title;
                if (!string.IsNullOrEmpty(p_ContactItemObj.To)) rdoContObj.To = p_ContactItemObj.To;
                if (!string.IsNullOrEmpty(p_ContactItemObj.TTYTDDTelephoneNumber)) rdoContObj.TTYTDDTelephoneNumber = p_ContactItemObj.TTYTDDTelephoneNumber;
                if (p_ContactItemObj.UnRead) rdoContObj.UnRead = p_ContactItemObj.UnRead;
                if (!string.IsNullOrEmpty(p_ContactItemObj.User1)) rdoContObj.User1 = p_ContactItemObj.User1;
                if (!string.IsNullOrEmpty(p_ContactItemObj.User2)) rdoContObj.User2 = p_ContactItemObj.User2;
                if (!string.IsNullOrEmpty(p_ContactItemObj.User3)) rdoContObj.User3 = p_ContactItemObj.User3;
                if (!string.IsNullOrEmpty(p_ContactItemObj.User4)) rdoContObj.User4 = p_ContactItemObj.User4;
                if (!string.IsNullOrEmpty(p_ContactItemObj.UserCertificate)) rdoContObj.UserCertificate = p_ContactItemObj.UserCertificate;
                if (!string.IsNullOrEmpty(p_ContactItemObj.VotingOptions)) rdoContObj.VotingOptions = p_ContactItemObj.VotingOptions;
                if (!string.IsNullOrEmpty(p_ContactItemObj.VotingResponse)) rdoContObj.VotingResponse = p_ContactItemObj.VotingResponse;
                if (!string.IsNullOrEmpty(p_ContactItemObj.WebPage)) rdoContObj.WebPage = p_ContactItemObj.WebPage;
                if (!string.IsNullOrEmpty(p_ContactItemObj.YomiCompanyName)) rdoContObj.YomiCompanyName = p_ContactItemObj.YomiCompanyName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.YomiFirstName)) rdoContObj.YomiFirstName = p_ContactItemObj.YomiFirstName;
                if (!string.IsNullOrEmpty(p_ContactItemObj.YomiLastName)) rdoContObj.YomiLastName = p_ContactItemObj.YomiLastName;
                // Flags is written on every call with no check, converted to long. If this
                // set_Fields throws, the outer catch returns false before any of the set_Fields
                // calls below run.
                rdoContObj.set_Fields(0x0E070003, (long)p_ContactItemObj.Flags);
                // From here to the end, each set_Fields call has its own try whose catch discards
                // the exception. A property the store rejects is silently lost while the rest are
                // still written. Some tags are passed as strings such as "0x0C17000B" rather than
                // as numbers.
                try { if (p_ContactItemObj.ReplyRequested) rdoContObj.set_Fields("0x0C17000B", p_ContactItemObj.ReplyRequested); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (p_ContactItemObj.ResponseRequested) rdoContObj.set_Fields("0x0063000B", p_ContactItemObj.ResponseRequested); }
                catch (Exception ex) { Exception eObj = ex; }
                // ReminderMinutesBeforeStart and TaskMode are written only when greater than 0,
                // cast to int.
                try { if (p_ContactItemObj.ReminderMinutesBeforeStart > 0) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85010003", (int)p_ContactItemObj.ReminderMinutesBeforeStart); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (p_ContactItemObj.TaskMode > 0) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85180003", (int)p_ContactItemObj.TaskMode); }
                catch (Exception ex) { Exception eObj = ex; }

                // The three fax entries are written through named properties as an email address,
                // an address type and an original display name, each only when non-empty.
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax2EmailAddress)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80C3001F", p_ContactItemObj.Fax2EmailAddress); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax3EmailAddress)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80D3001F", p_ContactItemObj.Fax3EmailAddress); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax1EmailAddress)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80B3001F", p_ContactItemObj.Fax1EmailAddress); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax2AddrType)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80C2001F", p_ContactItemObj.Fax2AddrType); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax3AddrType)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80D2001F", p_ContactItemObj.Fax3AddrType); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax1AddrType)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80B2001F", p_ContactItemObj.Fax1AddrType); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax2OriginalDisplayName)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80C4001F", p_ContactItemObj.Fax2OriginalDisplayName); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax3OriginalDisplayName)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80D4001F", p_ContactItemObj.Fax3OriginalDisplayName); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Fax1OriginalDisplayName)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80B4001F", p_ContactItemObj.Fax1OriginalDisplayName); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.ReferredBy2)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/800E001F", p_ContactItemObj.ReferredBy2); }
                catch (Exception ex) { Exception eObj = ex; }
                // The work, home, other and mailing address country codes each go to their own
                // named property, only when non-empty.
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.WorkAddressCountryCode)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80DB001F", p_ContactItemObj.WorkAddressCountryCode); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.HomeAddressCountryCode)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80DA001F", p_ContactItemObj.HomeAddressCountryCode); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.OtherAddressCountryCode)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80DC001F", p_ContactItemObj.OtherAddressCountryCode); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.AddressCountryCode)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80DD001F", p_ContactItemObj.AddressCountryCode); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Location)) rdoContObj.set_Fields("0x3A0D001F", p_ContactItemObj.Location); }
                catch (Exception ex) { Exception eObj = ex; }
                // ContactCharSet is written only when greater than 0, but ConfDefServerIndex below
                // is written when 0 or greater, so an index of 0 is stored.
                try { if (p_ContactItemObj.ContactCharSet > 0) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80230003", (int)p_ContactItemObj.ContactCharSet); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (p_ContactItemObj.ConfDefServerIndex >= 0) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/80570003", (int)p_ContactItemObj.ConfDefServerIndex); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.ConfServerNames)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/8056101F", p_ContactItemObj.ConfServerNames); }
                catch (Exception ex) { Exception eObj = ex; }
                try { if (!string.IsNullOrEmpty(p_ContactItemObj.Contacts)) rdoContObj.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F", p_ContactItemObj.Contacts); }
                catch (Exception ex) { Exception eObj = ex; }
                // Reached only when every step outside the inner swallowing try blocks succeeded.
                // Attachment failures caught in the loop do not change this result.
                return true;
            }
            catch (Exception ex)
            {
                // Logs the message and the stack trace, then reports failure. The target keeps
                // every property set before the exception, since nothing here undoes them.
                Exception eObj = ex;
                m_objLogFile.LogInformation(eObj.Message);
                m_objLogFile.LogInformation(eObj.StackTrace);
                return false;
            }
        }
    }
}
