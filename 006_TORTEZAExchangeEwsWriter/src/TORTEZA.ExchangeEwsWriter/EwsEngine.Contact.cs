/*
 * Turns an attachment's embedded item into an Exchange item attachment, and maps a contact item
 * field by field onto an Independentsoft EWS Contact. addAttachment picks a converter by the
 * embedded item's runtime type name and wraps the converted item in an ItemAttachment. It creates
 * that attachment through m_services under the parent id, then passes each nested attachment to
 * addEmbededAttachment together with the new attachment id. m_RetryCount is reset to 1 before each
 * of those calls. convertContactItemToEwsContact copies only strings that are neither null nor
 * empty, and sends most text through the shared regEx field. Both methods log exceptions to
 * m_objLogFile instead of throwing, so on failure callers get a null id or a partly filled
 * contact.
 */
using System;
using System.Linq;
using System.Text;
using System.Security;
using Independentsoft.Exchange;
using Independentsoft.Exchange.RuleActions;
using Independentsoft.Exchange.RuleConditions;
using System.Windows.Forms;
using TORTEZA.SysExchange;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysAttachments;
using TORTEZA.SysRecipients;
using TORTEZA.SysSender;
using TORTEZA.SysMessageProperties;
using TORTEZA.SysMessagingItemProperties;
using TORTEZA.AdExchange;
using TORTEZA.Logger;
using TORTEZA.MessageHelper;
using System.Net.NetworkInformation;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace TORTEZA.ExchangeEwsWriter
{
    partial class EwsEngine
    {
        #region "Attachment"
        /// <summary>
        /// Creates one item attachment from p_objAttachment.EmbeddedMessage on the item identified
        /// by p_attachID, then adds the embedded item's own attachments under it, and returns the
        /// id the service gave the new attachment. The result is null when the type matches no
        /// case, or when EmbeddedMessage is null (GetType throws and the catch logs it). It is also
        /// null when conversion or CreateAttachment throws. If creation succeeds and a nested
        /// attachment call throws, the already created id is still returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private AttachmentId addAttachment(AttachmentId p_attachID, Attachment p_objAttachment)
        {
            ItemAttachment objItemAtt = null;
            // Stays null until CreateAttachment returns, so a null result is the caller's only
            // sign that nothing was created.
            AttachmentId attID = null;
            try
            {
                // Matches on the full type name in lower case, so it depends on the exact
                // namespace and class name. A subclass, or a type with the same short name in
                // another namespace, falls to default.
                switch (p_objAttachment.EmbeddedMessage.GetType().ToString().ToLower())
                {
                    case "torteza.sysmessagingitems.contactitem":
                        {
                            ContactItem objContact = (ContactItem)p_objAttachment.EmbeddedMessage;
                            Independentsoft.Exchange.Contact objEwsContact = convertContactItemToEwsContact(objContact);
                            objItemAtt = new ItemAttachment(objEwsContact);
                            // The parent id goes to the service as its string form. The returned
                            // id is both this method's result and the parent for every nested
                            // attachment added below.
                            attID = m_services.CreateAttachment(objItemAtt, p_attachID.ToString());
                            // A null Attachments collection simply skips the nested step; the item
                            // attachment itself has already been created.
                            if (objContact.Attachments != null)
                            {
                                foreach (Attachment attachment in objContact.Attachments)
                                {
                                    // Reset before every nested call, so each nested attachment
                                    // starts from 1 whatever the previous call left in this shared
                                    // field.
                                    m_RetryCount = 1;
                                    // Passes null as the item id. Of the five cases, only the mail
                                    // case supplies one.
                                    addEmbededAttachment(null, attachment, attID);
                                }
                            }
                        }
                        break;
                    case "torteza.sysmessagingitems.appointmentitem":
                        {
                            AppointmentItem objCal = (AppointmentItem)p_objAttachment.EmbeddedMessage;
                            Independentsoft.Exchange.Appointment objEwsApp = convertCalenderItemToEwsCalender(objCal);
                            objItemAtt = new ItemAttachment(objEwsApp);
                            attID = m_services.CreateAttachment(objItemAtt, p_attachID.ToString());
                            if (objCal.Attachments != null)
                            {
                                foreach (Attachment attachment in objCal.Attachments)
                                {
                                    m_RetryCount = 1;
                                    addEmbededAttachment(null, attachment, attID);
                                }
                            }
                        }
                        break;
                    case "torteza.sysmessagingitems.mail":
                        {
                            Mail objMail = (Mail)p_objAttachment.EmbeddedMessage;
                            // Mail goes through convertGenericMessageToMessage rather than a
                            // mail-specific converter, and becomes an EWS Message inside the item
                            // attachment.
                            Independentsoft.Exchange.Message objEwsMsg = convertGenericMessageToMessage(objMail);
                            objItemAtt = new ItemAttachment(objEwsMsg);
                            attID = m_services.CreateAttachment(objItemAtt, p_attachID.ToString());
                            if (objMail.Attachments != null)
                            {
                                foreach (Attachment attachment in objMail.Attachments)
                                {
                                    m_RetryCount = 1;
                                    // Mail is the only case that builds an ItemId from the new
                                    // attachment id's string and passes it along with attID.
                                    ItemId itemId = new ItemId(attID.ToString());
                                    addEmbededAttachment(itemId, attachment, attID);
                                }
                            }
                        }
                        break;
                    case "torteza.sysmessagingitems.taskitem":
                        {
                            TaskItem objTask = (TaskItem)p_objAttachment.EmbeddedMessage;
                            Independentsoft.Exchange.Task objEwsTask = convertTaskItemToEwsTask(objTask);
                            objItemAtt = new ItemAttachment(objEwsTask);
                            attID = m_services.CreateAttachment(objItemAtt, p_attachID.ToString());
                            if (objTask.Attachments != null)
                            {
                                foreach (Attachment attachment in objTask.Attachments)
                                {
                                    m_RetryCount = 1;
                                    addEmbededAttachment(null, attachment, attID);
                                }
                            }
                        }
                        break;
                    case "torteza.sysmessagingitems.distlistitem":
                        {
                            DistListItem objContactGroup = (DistListItem)p_objAttachment.EmbeddedMessage;
                            // Distribution lists become an EWS DistributionList; nested
                            // attachments follow the same pattern as contacts, appointments and
                            // tasks.
                            Independentsoft.Exchange.DistributionList objEwsContactGroup = convertDistListItemToEwsContactGroup(objContactGroup);
                            objItemAtt = new ItemAttachment(objEwsContactGroup);
                            attID = m_services.CreateAttachment(objItemAtt, p_attachID.ToString());
                            if (objContactGroup.Attachments != null)
                            {
                                foreach (Attachment attachment in objContactGroup.Attachments)
                                {
                                    m_RetryCount = 1;
                                    addEmbededAttachment(null, attachment, attID);
                                }
                            }
                        }
                        break;
                    // Any other embedded type leaves attID null and creates nothing on the server.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The message and the stack trace are written as two separate entries under the
                // tag addAttachment_2. The exception does not reach the caller.
                m_objLogFile.LogError("EwsEngine", "addAttachment_2", ex.Message);
                m_objLogFile.LogError("EwsEngine", "addAttachment_2", ex.StackTrace);
            }
            return attID;

        }
        #endregion "Attachment"

        #region "convert"
        /// <summary>
        /// This method is used to create COntact item.
        /// </summary>
        /// <param name="f_sysContactItem">ContactItem.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Independentsoft.Exchange.Contact convertContactItemToEwsContact(ContactItem f_sysContactItem)
        {
            // Builds a new EWS Contact from f_sysContactItem without calling the server. The
            // contact is created before the try, so on an exception the fields mapped so far are
            // kept and the rest are skipped. Most text is cleaned with regEx and the replacement
            // field. The body, companies, IM address, job title, manager, email display names,
            // email 2 and 3 addresses and assistant name are cleaned with an empty replacement
            // instead. The method also rewrites f_sysContactItem.WebPage in place.
            Independentsoft.Exchange.Contact objEwsContact = new Independentsoft.Exchange.Contact();
            Independentsoft.Exchange.EmailAddress email = new Independentsoft.Exchange.EmailAddress();
            Independentsoft.Exchange.Flag emailFlag = new Independentsoft.Exchange.Flag();
            try
            {
                #region "Contact item"
                // The body source is taken in a fixed order: HTML, then RTF, then plain text, and
                // only the first non-null one is used. An HTML body therefore hides any RTF or
                // plain body, even when it is an empty string, because only null is tested here.
                if (f_sysContactItem.HTMLBody != null) objEwsContact.Body = new Body(this.regEx.Replace(f_sysContactItem.HTMLBody, ""), BodyType.Html);
                else if (f_sysContactItem.RTFBody != null)
                {
                    // Assigning Rtf makes the RichTextBox parse the source text, and reading Rtf
                    // back gives the control's own RTF output, which is what gets stored. Invalid
                    // RTF makes the setter throw ArgumentException. The outer catch logs it, and
                    // every field after this point stays unset.
                    RichTextBox objRTF = new RichTextBox();
                    objRTF.Rtf = f_sysContactItem.RTFBody;
                    // When the RTF read back from the control is empty, no body of any kind is set
                    // on the contact.
                    if (!string.IsNullOrEmpty(objRTF.Rtf))
                    {
                        // The RTF text is stored as UTF-8 bytes in BodyRtf. On this path Body
                        // itself is left unset.
                        byte[] rtfbyte = System.Text.Encoding.UTF8.GetBytes(objRTF.Rtf);
                        objEwsContact.BodyRtf = rtfbyte;
                        objRTF.Dispose();
                    }
                }
                else
                {
                    // The plain body is used only when it is not empty. It is sent with the Body
                    // constructor's default body type, not as HTML.
                    if (f_sysContactItem.Body != null && f_sysContactItem.Body != "")
                    {
                        objEwsContact.Body = new Body(this.regEx.Replace(f_sysContactItem.Body, ""));
                    }
                }
                // Each address part is copied first and then cleaned in place with regEx and
                // replacement. The cleaning reads the value the first assignment just wrote.
                if (f_sysContactItem.BusinessAddress != null && f_sysContactItem.BusinessAddress != "")
                {
                    objEwsContact.BusinessAddress = f_sysContactItem.BusinessAddress;
                    objEwsContact.BusinessAddress = this.regEx.Replace(objEwsContact.BusinessAddress, replacement);
                }
                if (f_sysContactItem.BusinessAddressCity != null && f_sysContactItem.BusinessAddressCity != "")
                {
                    objEwsContact.BusinessAddressCity = f_sysContactItem.BusinessAddressCity;
                    objEwsContact.BusinessAddressCity = this.regEx.Replace(objEwsContact.BusinessAddressCity, replacement);
                }
                if (f_sysContactItem.BusinessAddressCountry != null && f_sysContactItem.BusinessAddressCountry != "")
                {
                    objEwsContact.BusinessAddressCountry = f_sysContactItem.BusinessAddressCountry;
                    objEwsContact.BusinessAddressCountry = this.regEx.Replace(objEwsContact.BusinessAddressCountry, replacement);
                }
                if (f_sysContactItem.BusinessAddressPostalCode != null && f_sysContactItem.BusinessAddressPostalCode != "")
                {
                    objEwsContact.BusinessAddressPostalCode = f_sysContactItem.BusinessAddressPostalCode;
                    objEwsContact.BusinessAddressPostalCode = this.regEx.Replace(objEwsContact.BusinessAddressPostalCode, replacement);
                }
                if (f_sysContactItem.BusinessAddressState != null && f_sysContactItem.BusinessAddressState != "")
                {
                    objEwsContact.BusinessAddressState = f_sysContactItem.BusinessAddressState;
                    objEwsContact.BusinessAddressState = this.regEx.Replace(objEwsContact.BusinessAddressState, replacement);
                }
                if (f_sysContactItem.BusinessAddressStreet != null && f_sysContactItem.BusinessAddressStreet != "")
                {
                    objEwsContact.BusinessAddressStreet = f_sysContactItem.BusinessAddressStreet;
                    objEwsContact.BusinessAddressStreet = this.regEx.Replace(objEwsContact.BusinessAddressStreet, replacement);
                }
                if (f_sysContactItem.BusinessFaxNumber != null && f_sysContactItem.BusinessFaxNumber != "")
                {
                    objEwsContact.BusinessFax = f_sysContactItem.BusinessFaxNumber;
                    objEwsContact.BusinessFax = this.regEx.Replace(objEwsContact.BusinessFax, replacement);
                }
                // The business home page is kept only when, after cleaning, it parses as an
                // absolute URI.
                if (f_sysContactItem.BusinessHomePage != null && f_sysContactItem.BusinessHomePage != "")
                {
                    String url = f_sysContactItem.BusinessHomePage;
                    // Every space is removed before the check, so a value with embedded spaces can
                    // still pass. The cleaned text, not the original, is what gets stored.
                    if (url.Contains(" ")) url = url.Replace(" ", "");
                    url = this.regEx.Replace(url, replacement);

                    Uri uriResult = null;
                    // A value without a scheme is relative, so it fails the absolute check. It is
                    // then logged with the original, uncleaned text, and BusinessHomePage is set
                    // to null.
                    if (!Uri.TryCreate(url, UriKind.Absolute, out uriResult) || null == uriResult)
                    {
                        objEwsContact.BusinessHomePage = null;
                        // invalid URI
                        m_objLogFile.LogError("EwsEngine", "convertContactItemToEwsContact", "URL is not valid : " + f_sysContactItem.BusinessHomePage);
                        uriResult = null;
                    }
                    else objEwsContact.BusinessHomePage = url;
                    url = null;
                }
                // Telephone numbers, here and below, are copied as given, with no regEx cleaning.
                if (f_sysContactItem.BusinessTelephoneNumber != null && f_sysContactItem.BusinessTelephoneNumber != "") objEwsContact.BusinessPhone = f_sysContactItem.BusinessTelephoneNumber;
                if (f_sysContactItem.Business2TelephoneNumber != null && f_sysContactItem.Business2TelephoneNumber != "") objEwsContact.BusinessPhone2 = f_sysContactItem.Business2TelephoneNumber;
                if (f_sysContactItem.CarTelephoneNumber != null && f_sysContactItem.CarTelephoneNumber != "") objEwsContact.CarPhone = f_sysContactItem.CarTelephoneNumber;
                if (f_sysContactItem.CallbackTelephoneNumber != null && f_sysContactItem.CallbackTelephoneNumber != "") objEwsContact.CallbackPhone = f_sysContactItem.CallbackTelephoneNumber;
                // Categories is a semicolon-separated list. For example, "Work; ;Family" splits
                // into three parts; the blank middle part is dropped after Trim, and "Work" and
                // "Family" are each cleaned and added in that order. Duplicates are added as often
                // as they appear.
                if (f_sysContactItem.Categories != null)
                {
                    string[] arrCat = f_sysContactItem.Categories.Split(';');
                    foreach (string category in arrCat)
                    {
                        string strCat = category.Trim();
                        if (strCat != "")
                        {
                            strCat = this.regEx.Replace(strCat, replacement);
                            objEwsContact.Categories.Add(strCat);
                        }
                    }
                }
                // Companies is added as a single entry without splitting, even if it holds several
                // names.
                if (f_sysContactItem.Companies != null && f_sysContactItem.Companies != "") objEwsContact.Companies.Add(this.regEx.Replace(f_sysContactItem.Companies, ""));
                if (f_sysContactItem.CompanyName != null && f_sysContactItem.CompanyName != "")
                {
                    objEwsContact.CompanyName = f_sysContactItem.CompanyName;
                    objEwsContact.CompanyName = this.regEx.Replace(objEwsContact.CompanyName, replacement);
                }
                if (f_sysContactItem.Department != null && f_sysContactItem.Department != "")
                {
                    objEwsContact.Department = f_sysContactItem.Department;
                    objEwsContact.Department = this.regEx.Replace(objEwsContact.Department, replacement);
                }
                if (f_sysContactItem.HomeAddress != null && f_sysContactItem.HomeAddress != "")
                {
                    objEwsContact.HomeAddress = f_sysContactItem.HomeAddress;
                    objEwsContact.HomeAddress = this.regEx.Replace(objEwsContact.HomeAddress, replacement);
                }
                if (f_sysContactItem.HomeAddressCity != null && f_sysContactItem.HomeAddressCity != "")
                {
                    objEwsContact.HomeAddressCity = f_sysContactItem.HomeAddressCity;
                    objEwsContact.HomeAddressCity = this.regEx.Replace(objEwsContact.HomeAddressCity, replacement);
                }
                if (f_sysContactItem.HomeAddressCountry != null && f_sysContactItem.HomeAddressCountry != "")
                {
                    objEwsContact.HomeAddressCountry = f_sysContactItem.HomeAddressCountry;
                    objEwsContact.HomeAddressCountry = this.regEx.Replace(objEwsContact.HomeAddressCountry, replacement);
                }
                if (f_sysContactItem.HomeAddressPostalCode != null && f_sysContactItem.HomeAddressPostalCode != "")
                {
                    objEwsContact.HomeAddressPostalCode = f_sysContactItem.HomeAddressPostalCode;
                    objEwsContact.HomeAddressPostalCode = this.regEx.Replace(objEwsContact.HomeAddressPostalCode, replacement);
                }
                if (f_sysContactItem.HomeAddressState != null && f_sysContactItem.HomeAddressState != "")
                {
                    objEwsContact.HomeAddressState = f_sysContactItem.HomeAddressState;
                    objEwsContact.HomeAddressState = this.regEx.Replace(objEwsContact.HomeAddressState, replacement);
                }
                if (f_sysContactItem.HomeAddressStreet != null && f_sysContactItem.HomeAddressStreet != "")
                {
                    objEwsContact.HomeAddressStreet = f_sysContactItem.HomeAddressStreet;
                    objEwsContact.HomeAddressStreet = this.regEx.Replace(objEwsContact.HomeAddressStreet, replacement);
                }
                if (f_sysContactItem.HomeFaxNumber != null && f_sysContactItem.HomeFaxNumber != "")
                {
                    objEwsContact.HomeFax = f_sysContactItem.HomeFaxNumber;
                    objEwsContact.HomeFax = this.regEx.Replace(objEwsContact.HomeFax, replacement);
                }
                if (f_sysContactItem.HomeTelephoneNumber != null && f_sysContactItem.HomeTelephoneNumber != "") objEwsContact.HomePhone = f_sysContactItem.HomeTelephoneNumber;
                if (f_sysContactItem.Home2TelephoneNumber != null && f_sysContactItem.Home2TelephoneNumber != "") objEwsContact.HomePhone2 = f_sysContactItem.Home2TelephoneNumber;
                // The source importance is an int compared with the values of the importance enum.
                // Anything other than Low, Normal or High maps to NotSet.
                switch (f_sysContactItem.Importance)
                {
                    case (int)importance.Low: objEwsContact.Importance = Importance.Low;
                        break;
                    case (int)importance.Normal: objEwsContact.Importance = Importance.Normal;
                        break;
                    case (int)importance.High: objEwsContact.Importance = Importance.High;
                        break;
                    default: objEwsContact.Importance = Importance.NotSet;
                        break;
                }
                // The IM address, job title and manager are cleaned with an empty replacement
                // rather than the replacement field.
                if (f_sysContactItem.IMAddress != null && f_sysContactItem.IMAddress != "") objEwsContact.InstantMessengerAddress1 = this.regEx.Replace(f_sysContactItem.IMAddress, "");
                if (f_sysContactItem.JobTitle != null && f_sysContactItem.JobTitle != "") objEwsContact.JobTitle = this.regEx.Replace(f_sysContactItem.JobTitle, "");
                if (f_sysContactItem.ManagerName != null && f_sysContactItem.ManagerName != "") objEwsContact.Manager = this.regEx.Replace(f_sysContactItem.ManagerName, "");
                if (f_sysContactItem.OtherAddress != null && f_sysContactItem.OtherAddress != "")
                {
                    objEwsContact.OtherAddress = f_sysContactItem.OtherAddress;
                    objEwsContact.OtherAddress = this.regEx.Replace(objEwsContact.OtherAddress, replacement);
                }
                if (f_sysContactItem.OtherAddressCity != null && f_sysContactItem.OtherAddressCity != "")
                {
                    objEwsContact.OtherAddressCity = f_sysContactItem.OtherAddressCity;
                    objEwsContact.OtherAddressCity = this.regEx.Replace(objEwsContact.OtherAddressCity, replacement);
                }
                if (f_sysContactItem.OtherAddressCountry != null && f_sysContactItem.OtherAddressCountry != "")
                {
                    objEwsContact.OtherAddressCountry = f_sysContactItem.OtherAddressCountry;
                    objEwsContact.OtherAddressCountry = this.regEx.Replace(objEwsContact.OtherAddressCountry, replacement);
                }
                if (f_sysContactItem.OtherAddressPostalCode != null && f_sysContactItem.OtherAddressPostalCode != "")
                {
                    objEwsContact.OtherAddressPostalCode = f_sysContactItem.OtherAddressPostalCode;
                    objEwsContact.OtherAddressPostalCode = this.regEx.Replace(objEwsContact.OtherAddressPostalCode, replacement);
                }
                if (f_sysContactItem.OtherAddressState != null && f_sysContactItem.OtherAddressState != "")
                {
                    objEwsContact.OtherAddressState = f_sysContactItem.OtherAddressState;
                    objEwsContact.OtherAddressState = this.regEx.Replace(objEwsContact.OtherAddressState, replacement);
                }
                if (f_sysContactItem.OtherAddressStreet != null && f_sysContactItem.OtherAddressStreet != "")
                {
                    objEwsContact.OtherAddressStreet = f_sysContactItem.OtherAddressStreet;
                    objEwsContact.OtherAddressStreet = this.regEx.Replace(objEwsContact.OtherAddressStreet, replacement);
                }
                if (f_sysContactItem.OtherFaxNumber != null && f_sysContactItem.OtherFaxNumber != "")
                {
                    objEwsContact.OtherFax = f_sysContactItem.OtherFaxNumber;
                    objEwsContact.OtherFax = this.regEx.Replace(objEwsContact.OtherFax, replacement);
                }
                if (f_sysContactItem.OtherTelephoneNumber != null && f_sysContactItem.OtherTelephoneNumber != "") objEwsContact.OtherPhone = f_sysContactItem.OtherTelephoneNumber;
                if (f_sysContactItem.PagerNumber != null && f_sysContactItem.PagerNumber != "") objEwsContact.Pager = f_sysContactItem.PagerNumber;
                if (f_sysContactItem.FirstName != null && f_sysContactItem.FirstName != "")
                {
                    objEwsContact.GivenName = f_sysContactItem.FirstName;
                    objEwsContact.GivenName = this.regEx.Replace(objEwsContact.GivenName, replacement);
                }
                if (f_sysContactItem.LastName != null && f_sysContactItem.LastName != "")
                {
                    objEwsContact.Surname = f_sysContactItem.LastName;
                    objEwsContact.Surname = this.regEx.Replace(objEwsContact.Surname, replacement);
                }
                if (f_sysContactItem.MiddleName != null && f_sysContactItem.MiddleName != "")
                {
                    objEwsContact.MiddleName = f_sysContactItem.MiddleName;
                    objEwsContact.MiddleName = this.regEx.Replace(objEwsContact.MiddleName, replacement);
                }
                if (f_sysContactItem.NickName != null && f_sysContactItem.NickName != "")
                {
                    objEwsContact.Nickname = f_sysContactItem.NickName;
                    objEwsContact.Nickname = this.regEx.Replace(objEwsContact.Nickname, replacement);
                }
                if (f_sysContactItem.FileAs != null && f_sysContactItem.FileAs != "")
                {
                    objEwsContact.FileAs = f_sysContactItem.FileAs;
                    objEwsContact.FileAs = this.regEx.Replace(objEwsContact.FileAs, replacement);
                }
                if (f_sysContactItem.OfficeLocation != null && f_sysContactItem.OfficeLocation != "")
                {
                    objEwsContact.OfficeLocation = f_sysContactItem.OfficeLocation;
                    objEwsContact.OfficeLocation = this.regEx.Replace(objEwsContact.OfficeLocation, replacement);
                }
                if (f_sysContactItem.Profession != null && f_sysContactItem.Profession != "")
                {
                    objEwsContact.Profession = f_sysContactItem.Profession;
                    objEwsContact.Profession = this.regEx.Replace(objEwsContact.Profession, replacement);
                }
                if (f_sysContactItem.RadioTelephoneNumber != null && f_sysContactItem.RadioTelephoneNumber != "") objEwsContact.RadioPhone = f_sysContactItem.RadioTelephoneNumber;
                // A date equal to DateTime.MinValue or DateTime.MaxValue counts as unset and is
                // skipped.
                if (f_sysContactItem.Birthday != null && f_sysContactItem.Birthday != DateTime.MaxValue && f_sysContactItem.Birthday != DateTime.MinValue)
                {
                    objEwsContact.Birthday = f_sysContactItem.Birthday;
                    // The stored date is moved one day later: a source birthday of 10 May 1990 is
                    // sent as 11 May 1990. The anniversary below gets the same one-day shift.
                    objEwsContact.Birthday = objEwsContact.Birthday.AddDays(1);
                }
                if (f_sysContactItem.Anniversary != null && f_sysContactItem.Anniversary != DateTime.MaxValue && f_sysContactItem.Anniversary != DateTime.MinValue)
                {
                    objEwsContact.WeddingAnniversary = f_sysContactItem.Anniversary;
                    objEwsContact.WeddingAnniversary = objEwsContact.WeddingAnniversary.AddDays(1);
                }

                // The single email object is reused as scratch for all three addresses, the
                // display names and the assistant name; only the values written to objEwsContact
                // matter. Email1Address is stored as given, while Email2Address and Email3Address
                // go through regEx.
                if (f_sysContactItem.Email1Address != null && f_sysContactItem.Email1Address != "")
                {
                    email.Address = f_sysContactItem.Email1Address;
                    objEwsContact.Email1Address = email.Address;
                }
                if (f_sysContactItem.Email1DisplayName != null && f_sysContactItem.Email1DisplayName != "")
                {
                    email.Name = f_sysContactItem.Email1DisplayName;
                    objEwsContact.Email1DisplayName = this.regEx.Replace(email.Name, "");
                }
                // Address types are copied as given, with no cleaning.
                if (f_sysContactItem.Email1AddressType != null && f_sysContactItem.Email1AddressType != "") objEwsContact.Email1Type = f_sysContactItem.Email1AddressType;
                if (f_sysContactItem.Email2Address != null && f_sysContactItem.Email2Address != "")
                {
                    email.Address = f_sysContactItem.Email2Address;
                    objEwsContact.Email2Address = this.regEx.Replace(email.Address, "");
                }
                if (f_sysContactItem.Email2DisplayName != null && f_sysContactItem.Email2DisplayName != "")
                {
                    email.Name = f_sysContactItem.Email2DisplayName;
                    objEwsContact.Email2DisplayName = this.regEx.Replace(email.Name, "");
                }
                if (f_sysContactItem.Email2AddressType != null && f_sysContactItem.Email2AddressType != "") objEwsContact.Email2Type = f_sysContactItem.Email2AddressType;
                if (f_sysContactItem.Email3Address != null && f_sysContactItem.Email3Address != "")
                {
                    email.Address = f_sysContactItem.Email3Address;
                    objEwsContact.Email3Address = this.regEx.Replace(email.Address, "");
                }
                if (f_sysContactItem.Email3DisplayName != null && f_sysContactItem.Email3DisplayName != "")
                {
                    email.Name = f_sysContactItem.Email3DisplayName;
                    objEwsContact.Email3DisplayName = this.regEx.Replace(email.Name, "");
                }
                if (f_sysContactItem.Email3AddressType != null && f_sysContactItem.Email3AddressType != "") objEwsContact.Email3Type = f_sysContactItem.Email3AddressType;
                // The assistant name also passes through the scratch email object and is cleaned
                // with an empty replacement.
                if (f_sysContactItem.AssistantName != null && f_sysContactItem.AssistantName != "")
                {
                    email.Name = f_sysContactItem.AssistantName;
                    objEwsContact.AssistantName = this.regEx.Replace(email.Name, "");
                }
                if (f_sysContactItem.AssistantTelephoneNumber != null && f_sysContactItem.AssistantTelephoneNumber != "") objEwsContact.AssistantPhone = f_sysContactItem.AssistantTelephoneNumber;
                // Children is added as one entry without splitting or cleaning.
                if (f_sysContactItem.Children != null && f_sysContactItem.Children != "") objEwsContact.Children.Add(f_sysContactItem.Children);
                // There is no default case, so a gender value outside the three listed leaves the
                // library's initial Gender on the contact.
                switch (f_sysContactItem.Gender)
                {
                    case (int)Gender.Female: objEwsContact.Gender = Independentsoft.Exchange.Gender.Female;
                        break;
                    case (int)Gender.Male: objEwsContact.Gender = Independentsoft.Exchange.Gender.Male;
                        break;
                    case (int)Gender.NotSpecified: objEwsContact.Gender = Independentsoft.Exchange.Gender.NotSpecified;
                        break;
                }
                if (f_sysContactItem.MobileTelephoneNumber != null && f_sysContactItem.MobileTelephoneNumber != "") objEwsContact.MobilePhone = f_sysContactItem.MobileTelephoneNumber;
                if (f_sysContactItem.PrimaryTelephoneNumber != null && f_sysContactItem.PrimaryTelephoneNumber != "") objEwsContact.PrimaryPhone = f_sysContactItem.PrimaryTelephoneNumber;
                // Source Normal maps to the EWS value None. Any unlisted value leaves the
                // library's initial Sensitivity.
                switch (f_sysContactItem.Sensitivity)
                {
                    case (int)sensitivity.Normal: objEwsContact.Sensitivity = Independentsoft.Exchange.Sensitivity.None;
                        break;
                    case (int)sensitivity.Personal: objEwsContact.Sensitivity = Independentsoft.Exchange.Sensitivity.Personal;
                        break;
                    case (int)sensitivity._private: objEwsContact.Sensitivity = Independentsoft.Exchange.Sensitivity.Private;
                        break;
                    case (int)sensitivity.Confidential: objEwsContact.Sensitivity = Independentsoft.Exchange.Sensitivity.Confidential;
                        break;
                }
                if (f_sysContactItem.Title != null && f_sysContactItem.Title != "")
                {
                    objEwsContact.Title = f_sysContactItem.Title;
                    objEwsContact.Title = this.regEx.Replace(objEwsContact.Title, replacement);
                }
                if (f_sysContactItem.Subject != null && f_sysContactItem.Subject != "")
                {
                    objEwsContact.Subject = f_sysContactItem.Subject;
                    objEwsContact.Subject = this.regEx.Replace(objEwsContact.Subject, replacement);
                }
                if (f_sysContactItem.Spouse != null && f_sysContactItem.Spouse != "")
                {
                    objEwsContact.SpouseName = f_sysContactItem.Spouse;
                    objEwsContact.SpouseName = this.regEx.Replace(objEwsContact.SpouseName, replacement);
                }
                // WebPage is cleaned on the source item itself, so the caller's object keeps the
                // space-stripped, regEx-cleaned text after this call returns. The checked value is
                // written to BusinessHomePage.
                if (f_sysContactItem.WebPage != null && f_sysContactItem.WebPage != "")
                {
                    if (f_sysContactItem.WebPage.Contains(" "))
                        f_sysContactItem.WebPage = f_sysContactItem.WebPage.Replace(" ", "");
                    f_sysContactItem.WebPage = this.regEx.Replace(f_sysContactItem.WebPage, replacement);

                    Uri uriResult = null;
                    // The same absolute-URI check as above is applied. On failure the log shows
                    // the already cleaned WebPage and BusinessHomePage is set to null.
                    if (!Uri.TryCreate(f_sysContactItem.WebPage, UriKind.Absolute, out uriResult) || null == uriResult)
                    {
                        // invalid URI
                        m_objLogFile.LogError("EwsEngine", "convertContactItemToEwsContact", "URL is not valid : " + f_sysContactItem.WebPage);
                        uriResult = null;
                        objEwsContact.BusinessHomePage = null;
                    }
                    else objEwsContact.BusinessHomePage = f_sysContactItem.WebPage;

                    // A value that passed the check goes through regEx a second time before it is
                    // kept.
                    if (objEwsContact.BusinessHomePage != null && objEwsContact.BusinessHomePage != "")
                        objEwsContact.BusinessHomePage = this.regEx.Replace(objEwsContact.BusinessHomePage, replacement);
                }

                // FlagStatus 1 maps to Complete, 2 to Flagged, and any other positive value to
                // NotFlagged. Zero or a negative value leaves the new Flag's status as it was
                // constructed.
                if (f_sysContactItem.FlagStatus > 0)
                {
                    switch (f_sysContactItem.FlagStatus)
                    {
                        case 1: emailFlag.Status = FlagStatus.Complete; break;
                        case 2: emailFlag.Status = FlagStatus.Flagged; break;
                        default: emailFlag.Status = FlagStatus.NotFlagged; break;
                    }
                }
                // Any due date later than DateTime.MinValue is copied unchanged, without the
                // one-day shift used for birthday and anniversary.
                if (f_sysContactItem.FlagDueBy > DateTime.MinValue) emailFlag.DueDate = f_sysContactItem.FlagDueBy;
                // The Flag is attached in every case that reaches this line, even when neither its
                // status nor its due date was set.
                objEwsContact.Flag = emailFlag;

                #endregion "Contact item"
            }
            catch (Exception ex)
            {
                // The error is logged under this method's name and not rethrown. The caller gets
                // back a contact holding only the fields mapped before the exception.
                m_objLogFile.LogError("EwsEngine", "convertContactItemToEwsContact", ex.Message);
                m_objLogFile.LogError("EwsEngine", "convertContactItemToEwsContact", ex.StackTrace);
            }
            finally
            {
                if (email != null) email = null;
                if (emailFlag != null) emailFlag = null;
            }
            
            // The returned contact is never null, because it is constructed before the try block
            // and no code path replaces it.
            return objEwsContact;
        }
        #endregion "convert"

    }
}
