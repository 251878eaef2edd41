using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Reflection;
using Microsoft.Win32;
using TORTEZA.SysMessagingItems;

using Redemption;
using Logger;
using TORTEZA;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        #region Methods
        /// <summary>
        /// Checks the Name of the folder in outlook and the name of the folder parsed from MSG
        /// and decides if the folder needs to be created or not.
        /// </summary>
        /// <param name="OutlookFolderName">Actual Folder Name</param>
        /// <param name="FolderToCheck">Folder to Create</param>
        /// <returns>boolean TRUE if the folder match, FALSE otherwise</returns>
        // Added for FXPF-V5UQTF - Mail Merge with duplicate name folder is not working
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckIfFolderMatches(RDOFolder OutlookFolderName, string FolderToCheck)
        {
            // Names are compared case-insensitively. Any exception, such as one from a null name,
            // is logged and counts as no match.
            string strFolder = null;
            bool blnReturn = false;

            try
            {
                // Extract the folder name from outlook
                strFolder = OutlookFolderName.Name;
                // If the folder names are matching we do not need to create a new Subfolder. Use the FolderName object to point to the
                // existing folder and use it a as the base prefix for subsequent conversions
                if (strFolder.ToLower() == FolderToCheck.ToLower())
                {
                    blnReturn = true;
                }
                else
                {
                    // Certain folders have funny names like the % character. Redemption sees these folders as "%25" so it might have been saved
                    // in the MSG File as such. Look for them as well.
                    strFolder = strFolder.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                    if (strFolder.ToLower() == FolderToCheck.ToLower())
                    {
                        blnReturn = true;
                    }
                }
            }
            catch (Exception excep)
            {
                m_objLogFile.LogError("RedemptionWriter", "CheckIfFolderMatches", excep);
            }
            return blnReturn;
        }
        /// <summary>
        /// Create (Or check is one already exists) destinstion folder for creation
        /// </summary>
        /// <param name="p_strSourceFolderPath">Destination path need to be created</param>
        /// <returns>Destination folder</returns>
        // Modified for FXPF-V5UQTF - Mail Merge with duplicate name folder is not working
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RDOFolder CreateFolderIfNotPresent(string p_strSourceFolderPath)
        {
            // Returns the folder for the last path segment, creating missing levels under
            // m_RDOFolderDest. Any error is logged rather than thrown, and whatever
            // RequiredFolderName holds at that point is returned.
            RDOFolder RequiredFolderName = null;
            RDOFolder TempFolderName = null;
            RDOFolders FolderPointer = null;
            string[] FolderNames = null;
            string strFolderName = null;
            string strFolderSearch = null;
            try
            {
                // Create the Folder(s) if they do not already exist. First split the paths
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    FolderNames = p_strSourceFolderPath.Split('\\');

                    // Start by setting the bse folder pointer to the root Folder Object
                    TempFolderName = m_RDOFolderDest;
                }
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    if (TempFolderName != null)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath
                            .Replace("%2F", "/")
                            .Replace("%5C", "\\")
                            .Replace("%25", "%");

                        try
                        {
                            // Leading backslashes are trimmed before the direct lookup. If the
                            // lookup finds the whole path, the segment walk below is skipped and
                            // that folder is returned.
                            p_strSourceFolderPath = p_strSourceFolderPath.TrimStart('\\');
                            RequiredFolderName = m_RDOSessionForDest.GetFolderFromPath(p_strSourceFolderPath);
                        }
                        catch (Exception excep)
                        {
                            // A failed lookup is only logged. RequiredFolderName stays null, so
                            // the walk below creates or finds each level in turn.
                            m_objLogFile.LogError("RedemptionWriter",
                                                  "CreateFolderIfNotPresent",
                                                  "GetFolderFromPath : " + excep);
                        }

                        if (RequiredFolderName == null)
                        {
                            for (int i = 0; i < FolderNames.Length; i++)
                            {

                                //Added for FXPF-V5UQTF - Mail Merge with duplicate name folder is not working
                                //folder name should be trimmed there may be a possibility of having '/'
                                //because its getting used in the try catch block

                                try
                                {
                                    // Empty segments from a leading, trailing or doubled backslash
                                    // are skipped, and the continue also bypasses the parent
                                    // update below. For example, "\Inbox\Sub" splits into "",
                                    // "Inbox" and "Sub", and only the last two are processed.
                                    if (FolderNames[i].Length == 0) { continue; }

                                    strFolderSearch = null;
                                    // The Redemption object has an .add method that creates a new folder. Under recovery situations,
                                    // when the script tries to create a folder that already exists, the add method throws an
                                    // HR: -2147024713 (The folder already exists)
                                    strFolderName = FolderNames[i];

                                    FolderPointer = TempFolderName.Folders;
                                    // Passing olFolderInbox as the type makes each created folder
                                    // a mail folder.
                                    RequiredFolderName = FolderPointer.Add(strFolderName, rdoDefaultFolders.olFolderInbox);
                                }
                                catch (Exception excep)
                                {
                                    strFolderSearch = FolderNames[i]
                                        .Replace("%2F", "/")
                                        .Replace("%5C", "\\")
                                        .Replace("%25", "%");

                                    // So now iterate thru to find a folder with that name
                                    foreach (RDOFolder objFolder in TempFolderName.Folders)
                                    {
                                        try
                                        {
                                            var blnMatch = CheckIfFolderMatches(objFolder, strFolderSearch);
                                            if (blnMatch) // If the folder already exists, place TempFolder on RDOFolder
                                            {         
                                                TempFolderName = objFolder;
                                                RequiredFolderName = TempFolderName;
                                                break;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            m_objLogFile.LogError("RedemptionWriter",
                                                                  "CreateFolderIfNotPresent",
                                                                  " iteratung folders:" + excep);
                                        }
                                    }

                                }
                                finally
                                {
                                    // FolderPointer is taken before Add, so it is released here
                                    // whether Add succeeded or threw. The next level fetches a
                                    // fresh Folders collection.
                                    if (null != FolderPointer)
                                    {
                                        Marshal.ReleaseComObject(FolderPointer);
                                        FolderPointer = null;
                                    }
                                }
                                // strFolderSearch stays null only when Add succeeded, so the new
                                // folder becomes the parent of the next segment. After a failed
                                // Add, the move to the existing folder has already happened inside
                                // the match loop.
                                if (null == strFolderSearch)
                                    TempFolderName = RequiredFolderName;
                            }
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                m_objLogFile.LogError("RedemptionWriter", "CreateFolderIfNotPresent", excep);
            }

            return RequiredFolderName;
        }

        /// <summary>
        /// Remove invalid character from filefolder name
        /// </summary>
        /// <param name="fileName">name to be cleaned</param>
        /// <returns>cleaned file name</returns>
        // Added for FXPF-V5UQTF - Mail Merge with duplicate name folder is not working
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string removeInvalidChar(string fileName)
        {
            // Null or empty input returns null, not an empty string; any exception also returns
            // null. Each invalid character is replaced one for one, so the length never changes.
            // For example, "Q1:plan?.doc" becomes "Q1_plan_.doc".
            try
            {
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

                if (string.IsNullOrEmpty(fileName))
                    return null;

                foreach (char name in invalidFileNameChars)
                {
                    //to remove invalid char and forming cleared fileName
                    //based upon replacer
                    fileName = fileName.Replace(name, '_');
                }

                return fileName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to retrieve the charset from the html content - this is not 100% foolproof yet!
        /// </summary>
        /// <param name="p_strHtmlBody"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string getCharSet(string p_strHtmlBody)
        {
            // Returns the value after the first "charset=" in any case. It returns an empty string
            // when the body is null, has no charset, or no terminator follows. For example,
            // content="text/html; charset=windows-1252" yields windows-1252, ending at the closing
            // quote.
            string strCharset = "";
            string strLookFor = "charset=";

            try
            {
                if (p_strHtmlBody != null)
                {
                    int nStart = p_strHtmlBody.IndexOf(strLookFor, StringComparison.OrdinalIgnoreCase);
                    int nEnd = -1;
                    int nLength = 0;
                    if (nStart != -1)
                    {
                        nStart += strLookFor.Length;
                        // For a quoted value such as charset="utf-8", the start moves past the
                        // opening quote so the quote is not part of the result.
                        if (nStart < p_strHtmlBody.Length && p_strHtmlBody[nStart] == '"')
                            nStart++;
                        // The end is the next double quote, else the next semicolon, else the next
                        // space. Searching from nStart + 1 keeps at least one character. An
                        // unquoted value at the very end of the body with no terminator gives an
                        // empty result.
                        nEnd = p_strHtmlBody.IndexOf("\"", nStart + 1);
                        if (nEnd == -1)
                            nEnd = p_strHtmlBody.IndexOf(";", nStart + 1);
                        if (nEnd == -1)
                            nEnd = p_strHtmlBody.IndexOf(" ", nStart + 1);
                        if (nEnd != -1 && nEnd > nStart)
                            nLength = nEnd - nStart;

                        if (nLength > 0)
                            strCharset = p_strHtmlBody.Substring(nStart, nLength);
                    }
                }
            }
            catch (Exception excep)
            {
                // When "charset=" is the last text in the body, nStart + 1 exceeds the length and
                // IndexOf throws. This catch logs it, and the empty string is returned.
                m_objLogFile.LogInformation(excep.Message);
                m_objLogFile.LogInformation(excep.StackTrace);
            }

            return strCharset;
        }

        /// <summary>
        /// Create mail item in destination outlook using EmailItem
        /// </summary>
        /// <param name="p_EmailItemObj"></param>
        /// <param name="p_RDOMailObj"></param>
        /// <param name="p_bIsDraft"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool EmailItemToRDOMail(Mail p_EmailItemObj, ref RDOMail p_RDOMailObj, bool p_bIsDraft)
        {
            // Copies the source item field by field onto an existing RDOMail. Most fields are
            // written only when the source holds a non-empty string, a true flag or an in-range
            // number; otherwise the destination keeps its current value. The mail itself is not
            // saved here. Returns false for null arguments or for an exception that escapes the
            // per-step try blocks.
            if (p_EmailItemObj == null || p_EmailItemObj == null || p_RDOMailObj == null)
            {
                return false;
            }
            try
            {
                #region .AlternateRecipientAllowed
                // 1. .AlternateRecipientAllowed
                if (p_EmailItemObj.AlternateRecipientAllowed)
                    p_RDOMailObj.AlternateRecipientAllowed = p_EmailItemObj.AlternateRecipientAllowed;
                #endregion

                #region .Attachments
                //2. .Attachments
                //Redemption library save attachments is not working perfectly.
                //Changed for - FXPF-TILJX0 - Merging email does not add attach
                if (p_EmailItemObj.Attachments != null && p_EmailItemObj.Attachments.Count > 0)
                {
                    RDOAttachment attachment = null;
                    RDOAttachments attachCollection = null;
                    int nAttachmentCount = 0;
                    string attachSavePath = string.Empty;
                    // The temp file, attachment and collection exist only for one iteration and
                    // are released or deleted in the finally. Two attachments with the same file
                    // name therefore reuse one temp path without colliding.
                    foreach (TORTEZA.SysMessagingItems.Attachment attach in p_EmailItemObj.Attachments)
                    {
                        #region Loop Invariant
                        try
                        {
                            if (null == attach)
                            {
                                continue;
                            }

                            // Plain attachments without bytes are skipped. They still count in
                            // Attachments.Count below, so their presence keeps the all-inline flag
                            // from being set.
                            if (!attach.IsEmbeded && null == attach.AsArray)
                            {
                                continue;
                            }

                            try
                            {
                                // Embedded messages go through MapToRDOEmbeddedAttachmentObject
                                // and skip the temp-file path. The continue still runs the
                                // finally, which releases whatever attachment the helper returned
                                // by ref.
                                if (attach.IsEmbeded && null != attach.EmbeddedMessage)
                                {
                                    string strClsIdData = "torteza.sysmessagingitems.mail";
                                    // The mail is copied into an object local because the helper
                                    // takes a ref object. The ref is to tempObj, so p_RDOMailObj
                                    // itself is never replaced by the call.
                                    object tempObj = p_RDOMailObj;
                                    MapToRDOEmbeddedAttachmentObject(strClsIdData, ref tempObj, ref attachment, attach);

                                    continue;
                                }
                                // Save the attachment to a temp file
                                attachSavePath = SaveAttachToFile(attachSavePath, attach);
                                // The collection is fetched per attachment so that the finally can
                                // release it each time.
                                attachCollection = p_RDOMailObj.Attachments;
                                // Add attachment to mail item
                                if (attach.IsOLEObject)
                                    attachment = attachCollection.Add(attachSavePath, rdoAttachmentType.olOLE, attach.Position, attach.FileName);
                                else
                                {
                                    attachment = attachCollection.Add(attachSavePath, rdoAttachmentType.olByValue, attach.Position, attach.FileName);
                                    // Need to add the PR_ATTACH_CONTENT_ID proprty too to keep the embedded images. Happens only for inline attachments
                                    if ((string.IsNullOrEmpty(attach.ContentID) == false))
                                    {
                                        // Changed for - FXPF-NXM25T - Images missing from HTML body didn't rectify yet with the Fix of -RLCSH8 but with old dlls its working fine
                                        attachment.set_Fields(0x3712001E, attach.ContentID);
                                        // Only a content-ID attachment whose ID appears in the
                                        // HTML body is hidden and counted. When there is no HTML
                                        // body, every content-ID attachment is.
                                        if (p_EmailItemObj.HTMLBody == null || (p_EmailItemObj.HTMLBody != null && p_EmailItemObj.HTMLBody.IndexOf(attach.ContentID) != -1))
                                        {
                                            attachment.Hidden = true;
                                            nAttachmentCount++;
                                        }
                                    }
                                }
                            }
                            catch (Exception excep)
                            {
                                // If Add failed, attachment is still null after this catch. The
                                // Save call then throws, and the outer catch logs it and moves on
                                // to the next attachment.
                                m_objLogFile.LogInformation(excep.Message);
                                m_objLogFile.LogInformation(excep.StackTrace);
                                // Continue saving other attachments
                            }

                            // ReLoad Attachment
                            attachment.Save();
                        }
                        catch (Exception excep)
                        {
                            // Continue saving other attachments
                            m_objLogFile.LogInformation("In attachment loop");
                            m_objLogFile.LogInformation(excep.Message);
                            m_objLogFile.LogInformation(excep.StackTrace);
                            continue;
                        }
                        finally
                        {
                            if (attachment != null)
                                Marshal.ReleaseComObject(attachment);
                            if (null != attachCollection)
                                Marshal.ReleaseComObject(attachCollection);
                            attachCollection = null;
                            attachment = null;

                            // The temp file is deleted on every iteration, whether or not adding
                            // it succeeded.
                            if (!string.IsNullOrEmpty(attachSavePath) && File.Exists(attachSavePath))
                                File.Delete(attachSavePath);
                        }
                        #endregion
                    }
                    // The flag is written only when every attachment in the source collection was
                    // hidden as inline. For example, three attachments all referenced by content
                    // ID give 3 == 3 and the flag is set; one ordinary file among them gives 2 !=
                    // 3 and it is not.
                    try
                    {
                        // For #BF04DDC9 id MFCMAPI's 0x8514000B property which is required to indicate the mailitem all the atttachments are inline
                        // attachment. If we don't add this property will show in HTML only, The error code is being added for only inline attachments
                        // and not normal attachments if only before that its added for normal attachments two times.
                        if (nAttachmentCount == p_EmailItemObj.Attachments.Count)
                            p_RDOMailObj.set_Fields(
                                "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B",
                                true);
                    }
                    catch (Exception)
                    {
                        // Swallow the exception.
                    }
                }
                #endregion

                #region .AutoForwarded
                //3. .AutoForwarded
                if (p_EmailItemObj.AutoForwarded)
                    p_RDOMailObj.AutoForwarded = p_EmailItemObj.AutoForwarded;
                #endregion

                #region .BCC
                //4. .BCC
                if (!string.IsNullOrEmpty(p_EmailItemObj.BCC))
                    p_RDOMailObj.BCC = p_EmailItemObj.BCC;
                #endregion

                #region .BillingInformation
                //5. .BillingInformation
                if (!string.IsNullOrEmpty(p_EmailItemObj.BillingInformation))
                    p_RDOMailObj.BillingInformation = p_EmailItemObj.BillingInformation;
                #endregion

                #region .Body
                //6. .Body
                // Since body does not write to the body when the bodyformat is html set the body prefix to the html body if htmlbody is not available
                if (!string.IsNullOrEmpty(p_EmailItemObj.Body))
                    p_RDOMailObj.Body = p_EmailItemObj.Body;
                else
                    p_RDOMailObj.Body = p_EmailItemObj.BodyPrefix;
                #endregion

                #region .BodyFormat
                //7. .BodyFormat
                if (p_EmailItemObj.BodyFormat > 0 && p_EmailItemObj.BodyFormat < 4)
                    p_RDOMailObj.BodyFormat = p_EmailItemObj.BodyFormat;
                #endregion

                #region .CategoriesString
                //8. .CategoriesString
                if (!string.IsNullOrEmpty(p_EmailItemObj.Categories))
                    p_RDOMailObj.Categories = p_EmailItemObj.Categories;
                #endregion

                #region .CC
                //9. .CC
                if (!string.IsNullOrEmpty(p_EmailItemObj.CC))
                    p_RDOMailObj.CC = p_EmailItemObj.CC;
                #endregion

                #region .Companies
                //10. .Companies
                if (!string.IsNullOrEmpty(p_EmailItemObj.Companies))
                    p_RDOMailObj.Companies = p_EmailItemObj.Companies;
                #endregion

                #region .ConversationTopic
                //11. .ConversationTopic
                if (!string.IsNullOrEmpty(p_EmailItemObj.ConversationTopic))
                    p_RDOMailObj.ConversationTopic = p_EmailItemObj.ConversationTopic;
                #endregion

                #region .DeferredDeliveryTime
                //12. .DeferredDeliveryTime
                p_RDOMailObj.DeferredDeliveryTime = p_EmailItemObj.DeferredDeliveryTime;
                #endregion

                #region .DeleteAfterSubmit
                //13. .DeleteAfterSubmit
                if (p_EmailItemObj.DeleteAfterSubmit)
                    p_RDOMailObj.DeleteAfterSubmit = p_EmailItemObj.DeleteAfterSubmit;
                #endregion

                #region .DownloadPictures
                // 14. .DownloadPictures
                if (p_EmailItemObj.DownloadPictures)
                    p_RDOMailObj.DownloadPictures = p_EmailItemObj.DownloadPictures;
                #endregion

                #region .FlagIcon
                // 15. .FlagIcon
                if (p_EmailItemObj.FlagIcon > 0 && p_EmailItemObj.FlagIcon <= 6)
                    p_RDOMailObj.FlagIcon = p_EmailItemObj.FlagIcon;
                #endregion

                #region .FlagRequest
                // 16. .FlagRequest
                if (!string.IsNullOrEmpty(p_EmailItemObj.FlagRequest))
                    p_RDOMailObj.FlagRequest = p_EmailItemObj.FlagRequest;
                #endregion

                #region .FlagStatus
                // 17. .FlagStatus
                if (p_EmailItemObj.FlagStatus > 0)
                    p_RDOMailObj.FlagStatus = p_EmailItemObj.FlagStatus;
                #endregion

                #region .HidePaperClip
                //18. .HidePaperClip
                if (p_EmailItemObj.HidePaperClip)
                    p_RDOMailObj.HidePaperClip = p_EmailItemObj.HidePaperClip;
                #endregion

                #region .HTMLBody
                // 19. .HTMLBody
                //Since body size restriction is 100kb alone we are adding this to PR_HTML in case if its more than 100kb
                // Here CP1252 zero for the indicates Codepage is not available for the html body so we are getting body from the Byteand setting the property
                string strHtmlBodyCharset;
                try
                {
                    // The charset is read from the HTML string, while the conversion below is
                    // applied to the raw byte array.
                    strHtmlBodyCharset = getCharSet(p_EmailItemObj.HTMLBody);

                    // The byte array takes precedence over the HTML string; the string is used on
                    // its own only when there are no bytes.
                    if (null != p_EmailItemObj.ByteArrHtmlBody && p_EmailItemObj.ByteArrHtmlBody.Length > 0)
                    {
                        // With no codepage but a declared charset, the bytes are decoded from that
                        // charset into text. An unknown charset name makes GetEncoding throw; the
                        // catch below logs it, and no HTML body is written.
                        if (strHtmlBodyCharset != "" && p_EmailItemObj.InternetCodepage == 0)
                        {
                            p_RDOMailObj.HTMLBody = Encoding.UTF8.GetString(Encoding.Convert(Encoding.GetEncoding(strHtmlBodyCharset), Encoding.UTF8, p_EmailItemObj.ByteArrHtmlBody));
                        }
                        //SIR #: BF4DDC9 - Written the HTML content only to PR_HTML (0x10130102) when the InternetCodepage is available
                        //this resulted in reducing obscure characters interms of HTML email content in the destination PST file
                        else if (p_EmailItemObj.InternetCodepage != 0)
                        {
                            // The bytes are written unchanged, so their interpretation is left to
                            // the InternetCodepage copied in step 21.
                            p_RDOMailObj.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x10130102", p_EmailItemObj.ByteArrHtmlBody);
                        }
                        else if (!string.IsNullOrEmpty(p_EmailItemObj.HTMLBody))
                        {
                            // Reached only when the codepage is 0 and no charset was found in the
                            // HTML string.
                            p_RDOMailObj.HTMLBody = p_EmailItemObj.HTMLBody;
                        }
                    }
                    else if (!string.IsNullOrEmpty(p_EmailItemObj.HTMLBody))
                        p_RDOMailObj.HTMLBody = p_EmailItemObj.HTMLBody;
                }
                catch (Exception excep)
                {
                    m_objLogFile.LogInformation(excep.Message);
                    m_objLogFile.LogInformation(excep.StackTrace);
                }
                #endregion

                #region .Importance
                // 20. .Importance
                if (p_EmailItemObj.Importance >= 0 && p_EmailItemObj.Importance <= 2)
                    p_RDOMailObj.Importance = p_EmailItemObj.Importance;
                #endregion

                #region .InternetCodepage
                //21. .InternetCodepage
                if (p_EmailItemObj.InternetCodepage > 0)
                    p_RDOMailObj.InternetCodepage = p_EmailItemObj.InternetCodepage;
                #endregion

                #region .MessageClass
                //22. .MessageClass
                if (!string.IsNullOrEmpty(p_EmailItemObj.MessageClass) && p_EmailItemObj.MessageClass == "IPM.Note")
                    p_RDOMailObj.MessageClass = p_EmailItemObj.MessageClass;
                else
                    p_RDOMailObj.MessageClass = "IPM.Note";
                #endregion

                #region .Mileage
                //23. .Mileage
                if (!string.IsNullOrEmpty(p_EmailItemObj.Mileage))
                    p_RDOMailObj.Mileage = p_EmailItemObj.Mileage;
                #endregion

                #region .NoAging
                //24. .NoAging
                if (p_EmailItemObj.NoAging)
                    p_RDOMailObj.NoAging = p_EmailItemObj.NoAging;
                #endregion

                #region .OriginatorDeliveryReportRequested
                //25. .OriginatorDeliveryReportRequested
                if (p_EmailItemObj.OriginatorDeliveryReportRequested)
                    p_RDOMailObj.OriginatorDeliveryReportRequested = p_EmailItemObj.OriginatorDeliveryReportRequested;
                #endregion

                #region .ReadReceiptRequested
                //26. .ReadReceiptRequested
                if (p_EmailItemObj.ReadReceiptRequested)
                    p_RDOMailObj.ReadReceiptRequested = p_EmailItemObj.ReadReceiptRequested;
                #endregion

                #region .ReceivedByName
                //27. .ReceivedByName
                if (!string.IsNullOrEmpty(p_EmailItemObj.ReceivedByName))
                    p_RDOMailObj.ReceivedByName = p_EmailItemObj.ReceivedByName;
                #endregion

                #region .ReceivedOnBehalfOfName
                //28. .ReceivedOnBehalfOfName
                if (!string.IsNullOrEmpty(p_EmailItemObj.ReceivedOnBehalfOfName))
                    p_RDOMailObj.ReceivedOnBehalfOfName = p_EmailItemObj.ReceivedOnBehalfOfName;
                #endregion

                #region .ReceivedDateTime
                //29. .ReceivedDateTime
                if (p_EmailItemObj.ReceivedDateTime != DateTime.Parse("1/1/4500 12:00:00 AM")
                   && p_EmailItemObj.ReceivedDateTime != DateTime.MaxValue
                    && p_EmailItemObj.ReceivedDateTime != DateTime.MinValue)
                    p_RDOMailObj.ReceivedTime = p_EmailItemObj.ReceivedDateTime;
                #endregion

                #region .RecipientReassignmentProhibited
                //30. .RecipientReassignmentProhibited
                if (p_EmailItemObj.RecipientReassignmentProhibited)
                    p_RDOMailObj.RecipientReassignmentProhibited = p_EmailItemObj.RecipientReassignmentProhibited;
                #endregion

                #region .ReminderOverrideDefault
                //31. .ReminderOverrideDefault
                if (p_EmailItemObj.ReminderOverrideDefault)
                    p_RDOMailObj.ReminderOverrideDefault = p_EmailItemObj.ReminderOverrideDefault;
                #endregion

                #region .ReminderPlaySound
                //32. .ReminderPlaySound
                if (p_EmailItemObj.ReminderPlaySound)
                    p_RDOMailObj.ReminderPlaySound = p_EmailItemObj.ReminderPlaySound;
                #endregion

                #region .ReminderSet
                 // 33. .ReminderSet
                if (p_EmailItemObj.ReminderSet)
                    p_RDOMailObj.ReminderSet = true;
                else
                    p_RDOMailObj.ReminderSet = false;
                #endregion

                #region .ReminderSoundFile
                //34. .ReminderSoundFile
                if (!string.IsNullOrEmpty(p_EmailItemObj.ReminderSoundFile))
                    p_RDOMailObj.ReminderSoundFile = p_EmailItemObj.ReminderSoundFile;
                #endregion

                #region .ReminderTime
                //35. .ReminderTime
                //Isue in sorting due to following minimum time
                if (p_EmailItemObj.ReminderTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                    p_RDOMailObj.ReminderTime = p_EmailItemObj.ReminderTime;
                #endregion

                #region .RTFBody
                //36. .RTFBody
                if (!string.IsNullOrEmpty(p_EmailItemObj.RTFBody))
                    p_RDOMailObj.RTFBody = p_EmailItemObj.RTFBody;
                #endregion

                #region .SenderEmailAddress
                // 37. .SenderEmailAddress
                if (!string.IsNullOrEmpty(p_EmailItemObj.SenderEmailAddress))
                    p_RDOMailObj.SenderEmailAddress = p_EmailItemObj.SenderEmailAddress;
                #endregion 

                #region .SenderEmailType
                // 38. .SenderEmailType
                if (!string.IsNullOrEmpty(p_EmailItemObj.SenderEmailType))
                    p_RDOMailObj.SenderEmailType = p_EmailItemObj.SenderEmailType;
                #endregion 

                #region .SenderEntryID
                // 39. .SenderEntryID
                if (!string.IsNullOrEmpty(p_EmailItemObj.SenderEntryID))
                    p_RDOMailObj.SenderEntryID = p_EmailItemObj.SenderEntryID;
                #endregion 

                #region .SenderName
                // 40. .SenderName
                if (!string.IsNullOrEmpty(p_EmailItemObj.SenderName))
                    p_RDOMailObj.SenderName = p_EmailItemObj.SenderName;
                #endregion 

                #region .Sensitivity
                // 41. .Sensitivity
                if (p_EmailItemObj.Sensitivity >= 0 && p_EmailItemObj.Sensitivity < 4)
                    p_RDOMailObj.Sensitivity = p_EmailItemObj.Sensitivity;
                #endregion 

                #region .SenderName Setting again to set sender email address if blank
                //42. .SenderName
                /*This code which being used to guarantee that Sender name must be set
                 * where we are acedentally seeing the Sendername Blank 
                 */
                const string strProp = "http://schemas.microsoft.com/mapi/proptag/0x0042001F";
                // When SenderName is empty, the sender address is written in its place, so this
                // field is filled whenever either value exists.
                if (!string.IsNullOrEmpty(p_EmailItemObj.SenderName))
                    p_RDOMailObj.set_Fields(strProp, p_EmailItemObj.SenderName);
                // This is added to check if the sender name is blank in source data,then that sender email address is not empty 
                else if (!string.IsNullOrEmpty(p_EmailItemObj.SenderEmailAddress))
                    p_RDOMailObj.set_Fields(strProp, p_EmailItemObj.SenderEmailAddress);
                #endregion 

                #region .Sent

                // 43. .Sent
                if (!p_bIsDraft)
                    p_RDOMailObj.Sent = true;
                #endregion

                #region .SentOn
                // 44. .SentOn
                if (p_EmailItemObj.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM")
                   && p_EmailItemObj.SentOn != DateTime.MaxValue
                    && p_EmailItemObj.SentOn != DateTime.MinValue)
                    p_RDOMailObj.SentOn = p_EmailItemObj.SentOn;
                #endregion 

                #region .SentOnBehalfOfEmailAddress
                // 45. .SentOnBehalfOfEmailAddress
                if (!string.IsNullOrEmpty(p_EmailItemObj.SentOnBehalfOfEmailAddress))
                    p_RDOMailObj.SentOnBehalfOfEmailAddress = p_EmailItemObj.SentOnBehalfOfEmailAddress;
                #endregion 

                #region .SentOnBehalfOfEmailType
                // 46. .SentOnBehalfOfEmailType
                if (!string.IsNullOrEmpty(p_EmailItemObj.SentOnBehalfOfEmailType))
                    p_RDOMailObj.SentOnBehalfOfEmailType = p_EmailItemObj.SentOnBehalfOfEmailType;
                #endregion 

                #region .SentOnBehalfOfEntryID
                // 47. .SentOnBehalfOfEntryID
                if (!string.IsNullOrEmpty(p_EmailItemObj.SentOnBehalfOfEntryID))
                    p_RDOMailObj.SentOnBehalfOfEntryID = p_EmailItemObj.SentOnBehalfOfEntryID;
                #endregion 

                #region .SentOnBehalfOfName
                // 48. .SentOnBehalfOfName
                if (!string.IsNullOrEmpty(p_EmailItemObj.SentOnBehalfOfName))
                    p_RDOMailObj.SentOnBehalfOfName = p_EmailItemObj.SentOnBehalfOfName;
                #endregion 

                #region .Subject
                // 49. .Subject
                if (!string.IsNullOrEmpty(p_EmailItemObj.Subject))
                    p_RDOMailObj.Subject = p_EmailItemObj.Subject;
                #endregion

                #region .To
                // 50. .To
                if (!string.IsNullOrEmpty(p_EmailItemObj.To))
                    p_RDOMailObj.To = p_EmailItemObj.To;
                #endregion 

                #region .UnRead
                // 51. .UnRead
                p_RDOMailObj.UnRead = p_EmailItemObj.UnRead;
                #endregion 

                #region .VotingOptions
                // 52. .VotingOptions
                if (!string.IsNullOrEmpty(p_EmailItemObj.VotingOptions))
                    p_RDOMailObj.VotingOptions = p_EmailItemObj.VotingOptions;
                #endregion

                #region .VotingResponse
                // 53. .VotingResponse
                if (!string.IsNullOrEmpty(p_EmailItemObj.VotingResponse))
                    p_RDOMailObj.VotingResponse = p_EmailItemObj.VotingResponse;
                #endregion 

                #region .Contacts
                // 54. .Contacts
                try
                {
                    // Each tagged property below sits in its own try. One the store rejects is
                    // skipped, the rest are still written, and the method still returns true.
                    if (!string.IsNullOrEmpty(p_EmailItemObj.Contacts))
                        p_RDOMailObj.set_Fields(
                            "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F",
                            p_EmailItemObj.Contacts);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion 

                #region InetAcctID
                //55. InetAcctID
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.InetAcctID))
                        p_RDOMailObj.set_Fields(
                            "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8581001F",
                            p_EmailItemObj.InetAcctID);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion 

                #region InetAcctName
                //56. InetAcctName
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.InetAcctName))
                        p_RDOMailObj.set_Fields(
                            "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8580001F",
                            p_EmailItemObj.InetAcctName);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion 

                #region RemoteEID
                //57. RemoteEID
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.RemoteEID))
                        p_RDOMailObj.set_Fields(
                            "http://schemas.microsoft.com/mapi/id/{00062014-0000-0000-C000-000000000046}/8F010102",
                            p_EmailItemObj.RemoteEID);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion 

                #region XMailer
                //58. XMailer
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.XMailer))
                        p_RDOMailObj.set_Fields(
                            "http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/x-mailer",
                            p_EmailItemObj.XMailer);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion

                #region NextSendAcct
                //59. NextSendAcct
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.NextSendAcct))
                        p_RDOMailObj.set_Fields(
                            0x0E29001F,
                            p_EmailItemObj.NextSendAcct);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion

                #region PrimarySentAcct
                //60. PrimarySentAcct
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.PrimarySentAcct))
                        p_RDOMailObj.set_Fields(
                            0x0E28001F,
                            p_EmailItemObj.PrimarySentAcct);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion

                #region TransportMessageHeader
                //61. TransportMessageHeader
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.TransportMessageHeader))
                        p_RDOMailObj.set_Fields(
                            0x007D001F,
                            p_EmailItemObj.TransportMessageHeader);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion

                #region InternetMessageID
                //62. InternetMessageID
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.InternetMessageID))
                        p_RDOMailObj.set_Fields(
                            0x1035001F,
                            p_EmailItemObj.InternetMessageID);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion

                #region ListUnsubscribe
                //63. ListUnsubscribe
                try
                {
                    if (!string.IsNullOrEmpty(p_EmailItemObj.ListUnsubscribe))
                        p_RDOMailObj.set_Fields(
                                0x1045001F,
                                p_EmailItemObj.ListUnsubscribe);
                }
                catch (Exception exception)
                {
                    // Continue, we need this to be tolerant
                }
                #endregion
                // Reached even when attachments, the HTML body or tagged properties failed above,
                // since those failures are caught locally.
                return true;
            }
            catch (Exception excep)
            {
                m_objLogFile.LogInformation(excep.Message);
                m_objLogFile.LogInformation(excep.StackTrace);
                return false;
            }
        }
   
        /// <summary>
        /// Save attachments to file
        /// </summary>
        /// <param name="attachSavePath">attac</param>
        /// <param name="attach"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string SaveAttachToFile(string attachSavePath, TORTEZA.SysMessagingItems.Attachment attach)
        {
            // Writes the bytes to a Temp folder next to the executing assembly, creating the
            // folder on first use, and returns the full path. Errors are logged, not rethrown. If
            // one occurs before the new path is built, the incoming attachSavePath is returned
            // unchanged.
            string strCurrentDirectory = string.Empty;
            string strName = string.Empty;
            try
            {
                // Save the attachment to a temp file
                strCurrentDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                strCurrentDirectory = Path.Combine(strCurrentDirectory,"Temp");
                if (!Directory.Exists(strCurrentDirectory))
                    Directory.CreateDirectory(strCurrentDirectory);
                // Changed for FXPF-UYBR70 - merge is failing due to large object id
                if (!string.IsNullOrEmpty(attach.FileName))
                    strName = attach.FileName;
                    // Changethe display name to previously provided file name if there is no other user friendly filename given.
                else if (!string.IsNullOrEmpty(attach.DisplayName))
                    strName = attach.DisplayName;
                // The name comes from FileName, else DisplayName, with invalid file name
                // characters replaced by '_'. For example, "Report 3/4" is saved as "Report 3_4".
                // If both are empty, the path combines to the Temp folder itself and the write
                // fails into the catch.
                if (!string.IsNullOrEmpty(strName))
                    strName = removeInvalidChar(strName);
                attachSavePath = Path.Combine(strCurrentDirectory, strName);
                // An existing file with the same name in Temp is overwritten.
                File.WriteAllBytes(attachSavePath, attach.AsArray);
            }
            catch (Exception excep)
            {
                m_objLogFile.LogInformation(excep.Message);
                m_objLogFile.LogInformation(excep.StackTrace);
            }
            return attachSavePath;
        }
        #endregion
    }
}
