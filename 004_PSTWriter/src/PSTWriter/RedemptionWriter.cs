/*
 * Writes items into PST files through a Redemption RDO session: it creates a new PST or appends to
 * an existing one, and rolls over to numbered files when a size limit is reached. The constructor
 * calls CreatePST, which opens the store and root folder and fixes the final file name in
 * m_pstFileName and m_originalPSTFileName. AddItem and both AddFolderItems overloads pass each
 * item to Add. Add first runs the size check, which may switch m_pstFileName to a new file through
 * splitNewPST, then dispatches on the IPM class type to a per-type save method. The callers report
 * each outcome through RaiseOnExportSuccess or RaiseOnExportFailure. AddItem also sets
 * m_strTempFolderPath, the folder the appointment attachment code writes its temporary files into.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using TORTEZA.SysMessagingItems;
using TORTEZA.PSTWriter;
using Redemption;
using Logger;
using TORTEZA.Writer;
using System.Windows.Forms;
using SysWriterCommon = TORTEZA.Writer.SysWriterCommon;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using CreateParams = TORTEZA.Writer.CreateParams;

namespace PSTWriter
{
    // RedemptionWriter class derived from the base class PSTWriter.
    public partial class RedemptionWriter : PSTWriter
    {
        #region Variables

            // To Make entry in log file.
            public static ExceptionLogger m_objLogFile;

            //For counting the split pst
            private int m_splitPstCount = 0;

            //Maximum size of PST file before spliting
            private long m_PSTMaxFileSize = CommonMessageLiterals.PSTMaxFileSizeLimit;
            // Full path of the target pst file.
            public string m_pstFileName = null;
            // backup of exported original pst file.
            public string m_originalPSTFileName = null;
            // Session of Redemption for target pst file.
            private RDOSession m_RDOSessionForDest = null;
            // Pst Store of Redemption.
            private RDOPstStore m_RDOPstStoreDest = null;
            // Root Folder of Redemption.
            private RDOFolder m_RDOFolderDest = null;
            /// <summary>
            /// A new Guid is created for each writer instance in the constructor.
            /// </summary>
            private Guid m_guid;
            /// <summary>
            /// This is null until AddItem sets it to "&lt;TempStorageFolderPath&gt;\Attachments" or
            /// the relative "Attachments". setProperties reads it to build temp paths for file and
            /// OLE attachments.
            /// </summary>
            private string m_strTempFolderPath = null;
        #endregion
        #region Constructor
            /// <summary>
            /// Constructor for RedemptionWriter.
            /// </summary>
            /// <param name="p_PSTFileMode">PST File mode i.e Create or Append</param>
            /// <param name="p_filePath">PST Full file path</param>
            /// <param name="p_PSTMaxFileSize">Max size of PST file in GB</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RedemptionWriter(SysWriterCommon.Mode p_PSTFileMode, string p_filePath, long p_PSTMaxFileSize)
            {

                // Both name fields first receive the raw path, then CreatePST overwrites them with
                // the cleaned name and, in create mode, the de-duplicated name. m_PSTMaxFileSize
                // still holds the CommonMessageLiterals default during CreatePST. The constructor
                // completes even if opening the store failed, because CreatePST only logs.
                m_pstFileName = p_filePath;
                m_originalPSTFileName = p_filePath;
                CreatePST(p_filePath, p_PSTFileMode);
                m_PSTMaxFileSize = p_PSTMaxFileSize;
                m_guid = Guid.NewGuid();

            }

            #endregion
        #region Public Methods

            // Create or Open PST File based on PstFile Mode
            /// <summary>
            /// Create or Open PST File based on PstFile Mode.
            /// </summary>
            /// <param name="p_fileName">PST Full file path</param>
            /// <param name="p_pstFileMode">PST File mode i.e Create or Append</param>
             [MethodImpl(MethodImplOptions.NoInlining)] 
            private void CreatePST(string p_fileName, SysWriterCommon.Mode p_pstFileMode)
            {
                string strLocation = "createPST";

                try
                {
                    int n = p_fileName.LastIndexOf('\\');
                    // Only the file-name part is cleaned by RemoveInvalidCharsForPST; the
                    // directory is recombined unchanged with Path.Combine.
                    string FolderPath = Path.GetDirectoryName(p_fileName);
                    string FileName = Path.GetFileName(p_fileName);

                    p_fileName = RemoveInvalidCharsForPST(FileName);
                    p_fileName = Path.Combine(FolderPath, p_fileName);
                    m_pstFileName = m_originalPSTFileName = p_fileName;

                    // Append mode logs on to the given file under its cleaned name without
                    // checking whether it exists. A logon failure is logged, not thrown, so the
                    // session, store and root-folder fields can be left null or only partly set.
                    if (p_pstFileMode == SysWriterCommon.Mode.APPEND)
                    {
                        try
                        {
                            if (null == p_fileName)
                            {
                                throw new PSTWriterException(PSTErrorCode.PathNull);
                            }

                            m_RDOSessionForDest = new RDOSession();

                            m_RDOPstStoreDest = m_RDOSessionForDest.LogonPstStore(p_fileName, 2, null, null, null);
                            m_RDOFolderDest = m_RDOPstStoreDest.IPMRootFolder;

                            if (null == m_RDOSessionForDest)
                            {
                                throw new PSTWriterException(PSTErrorCode.SessionNull);
                            }
                        }

                        catch (Exception exception)
                        {
                            m_objLogFile.LogError("RedemptionWriter", strLocation + ":::p_pstFileMode == Mode.APPEND ->", " Exception :" + exception);
                        }
                    }
                    else
                    {
                        // Create mode never overwrites an existing file. It inserts (1), (2), ...
                        // before ".pst", always built from the cleaned base name. For example, if
                        // Export.pst and Export(1).pst both exist, the loop tries Export(1).pst,
                        // then Export(2).pst, and uses the first one that is absent.
                        m_RDOSessionForDest = new RDOSession();
                        int suffix = 1;

                        try
                        {
                            string strFileName = p_fileName;
                            while (File.Exists(strFileName))
                            {
                                string tempFileName = Path.GetFileNameWithoutExtension(p_fileName);
                                tempFileName = tempFileName + "(" + suffix++ + ").pst";
                                strFileName = Path.GetDirectoryName(p_fileName);
                                strFileName = strFileName + Path.DirectorySeparatorChar + tempFileName;
                            }
                            m_pstFileName = m_originalPSTFileName = strFileName;
                            if (null != m_RDOSessionForDest)
                            {
                                // The store's display name is the file name with its first ".pst"
                                // removed; for example, Export(2).pst gives Export(2). A name
                                // without ".pst" is used whole.
                                string szDisplayName = Path.GetFileName(strFileName);
                                if (szDisplayName.EndsWith(".pst"))
                                    szDisplayName = szDisplayName.Remove(szDisplayName.IndexOf(".pst"), 4);

                                m_RDOPstStoreDest = m_RDOSessionForDest.LogonPstStore(strFileName, 2, szDisplayName, null, null);
                                // The store's IPM tree is validated before its IPMRootFolder is
                                // read into m_RDOFolderDest.
                                m_RDOPstStoreDest.ValidateIPMTree();
                                m_RDOFolderDest = m_RDOPstStoreDest.IPMRootFolder;
                            }
                        }
                        catch (Exception exception)
                        {
                            m_objLogFile.LogError("RedemptionWriter", strLocation + ":::else ->", " Exception :" + exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", strLocation, " Exception :" + exception);
                }
            }
            /// <summary>
            /// Removes Invalid characters from Folder name which causes problem.
            /// </summary>
            /// <param name="p_strName">Folder Name under which item needs to be exported</param>
            /// <returns>Folder Name after removing invalid characters from it.</returns>
            [MethodImpl(MethodImplOptions.NoInlining)] 
            private string RemoveInvalidCharsForPST(string p_strName)
            {
                // Every character from Path.GetInvalidFileNameChars is removed wherever it occurs,
                // and then ':' is removed as well; for example, "Q1:Plan" becomes "Q1Plan". Null
                // or empty input is returned unchanged.
                if (!string.IsNullOrEmpty(p_strName))
                {
                    char[] invalid = System.IO.Path.GetInvalidFileNameChars();

                    foreach (char c in invalid)
                    {

                        if (p_strName.Contains(c.ToString()))
                            p_strName = p_strName.Replace(c.ToString(), "");
                    }

                    //Below Code is to remove Character ":" which is invalid character in pst file name.
                    p_strName = p_strName.Replace(":", "");
                }
                return p_strName;
            }

            #endregion
        #region Creation of Folder

            /// <summary>
            /// Returns true when CreateRDOFolder yields a folder object. That object is released
            /// immediately, so only the folder's creation in the store remains. A null argument
            /// throws PSTWriterException, which the outer catch logs, and the method returns false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] 
            public override bool AddFolder(Folder p_objFolder)
            {
                string strLocation = "AddFolder";
                bool blnReturn = false;
                RDOFolder newFolder = null;
                try
                {
                    if (null == p_objFolder)
                    {
                        throw new PSTWriterException(PSTErrorCode.ObjectNull);
                    }
                    try
                    {
                        newFolder = CreateRDOFolder(p_objFolder);
                        if (null != newFolder) { blnReturn = true; }
                    }
                    catch (Exception exception)
                    {
                        m_objLogFile.LogError("RedemptionWriter", strLocation, " Exception :" + exception);
                    }
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", strLocation, exception);
                }
                finally
                {
                    if (null != newFolder)
                        Marshal.ReleaseComObject(newFolder);
                    newFolder = null;
                    p_objFolder = null;
                }
                return blnReturn;
            }
            #endregion

        #region Add Folder with Items
            //split the Pst
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void SplitPSTIfMaxSizeExceeded(GenericMessageItem f_messageItem, out long p_Size)
            {
                // p_Size is set to 0 before anything can fail. It then receives the item's Size
                // for the seven listed IPM types; any other type counts as 0.
                long Size = 0;
                p_Size = Size;
                System.IO.FileInfo finfo = null;

                try
                {
                    switch (f_messageItem.m_objIPMClassType)
                    {
                        case IPMClassType.IPC_MAIL:
                            Mail objMail = (Mail)f_messageItem;
                            Size = objMail.Size;
                            break;
                        case IPMClassType.IPC_CONTACT:
                            ContactItem objContactItem = (ContactItem)f_messageItem;
                            Size = objContactItem.Size;
                            break;
                        case IPMClassType.IPC_DISTLIST:
                            DistListItem objDistItem = (DistListItem)f_messageItem;
                            Size = objDistItem.Size;
                            break;
                        case IPMClassType.IPC_APPOINTMENT:
                            AppointmentItem objAppointmentItem = (AppointmentItem)f_messageItem;
                            Size = objAppointmentItem.Size;
                            break;
                        case IPMClassType.IPC_TASK:
                            TaskItem objTaskItem = (TaskItem)f_messageItem;
                            Size = objTaskItem.Size;
                            break;
                        case IPMClassType.IPC_NOTE:
                            NoteItem objNoteItem = (NoteItem)f_messageItem;
                            Size = objNoteItem.Size;
                            break;
                        case IPMClassType.IPC_JOURNAL:
                            JournalItem objJournalItem = (JournalItem)f_messageItem;
                            Size = objJournalItem.Size;
                            break;
                    }
                    p_Size = Size;  

                    try
                    {
                        if (!string.IsNullOrEmpty(m_pstFileName))
                        {

                            if (File.Exists(m_pstFileName))
                            {
                                finfo = new FileInfo(m_pstFileName);
                                finfo.Refresh();
                            }
                        }
                        
                    }
                    catch(Exception exception)
                    {
                        m_objLogFile.LogError("RedemptionWriter", "SplitPSTIfMaxSizeExceeded",
                                    " Exception At Split:" + exception);
                    }

                    // The limit is m_PSTMaxFileSize gigabytes in bytes, with no safety margin in
                    // this overload. For example, a limit of 2 gives 2147483648; a 2147000000-byte
                    // file plus a 600000-byte item totals 2147600000, which reaches the limit and
                    // triggers a split.
                    if ((finfo.Length + Size) >= m_PSTMaxFileSize * 1024 * 1024 * 1024)
                    {
                        try
                        {
                            // Split files are named after the original file, not the current one:
                            // base name, "_", counter, ".pst", skipping names that already exist.
                            // For example, with original Export.pst, counter 0 and Export_0.pst
                            // already present, Export_1.pst is used and the counter becomes 2 for
                            // the next split.
                            FileInfo fi = new FileInfo(m_originalPSTFileName);
                            DirectoryInfo d = fi.Directory;
                            string strFolderPath = d.FullName;
                            string strFileNameWithoutExtension = Path.GetFileNameWithoutExtension(m_originalPSTFileName);
                            while (File.Exists(Path.Combine(strFolderPath, strFileNameWithoutExtension + "_" + m_splitPstCount + ".pst")))
                            {
                                m_splitPstCount++;
                            }
                            m_pstFileName = Path.Combine(strFolderPath, strFileNameWithoutExtension + "_" + m_splitPstCount + ".pst");
                            m_splitPstCount++;
                            splitNewPST(m_pstFileName);
                        }
                        catch (Exception exception)
                        {
                            m_objLogFile.LogError("RedemptionWriter", "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->",
                                       " Exception :" + exception);
                        }
                    }
                }
                catch (Exception Exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", "SplitPSTIfMaxSizeExceeded",
                                    " Exception :" + Exception);
                }
                finally
                {
                    if (finfo != null)
                        finfo = null;
                }
            }

            /// <summary>
            /// Each item gets its own ItemInfo and exactly one success or failure event; null
            /// entries count as failures. The return value is only the last item's result, and
            /// false for an empty array. szFolderPath is passed to Add by ref, so a mail folder
            /// rename such as "($Inbox)" to "Inbox" carries over to the later items of the batch.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] 
            public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
            {
                string strLocation = "AddFolderItems";
                bool blnReturn = false;
                string strMailboxID = string.Empty;
                string strFolderPath = string.Empty;

                try
                {
                    string szFolderPath = p_objFolder.m_folderPath.ToString();
                    foreach (GenericMessageItem objMessageItem in p_objItems)
                    {
                        blnReturn = false;
                        ItemInfo InfoObj = new ItemInfo();
                        strMailboxID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        InfoObj.FolderPath = szFolderPath;
                        InfoObj.ReaderID = strMailboxID;
                        try
                        {
                            if (objMessageItem != null)
                            {
                                Add(ref blnReturn, ref szFolderPath, objMessageItem, ref InfoObj);
                            }
                        }
                        catch (Exception exception)
                        {
                            m_objLogFile.LogError("RedemptionWriter", strLocation + " Outer", " Exception :" + exception);
                        }
                        finally
                        {
                            if (blnReturn)
                            {
                                RaiseOnExportSuccess(InfoObj);
                            }
                            else
                            {
                                InfoObj.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(InfoObj);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", strLocation + " Inner", " Exception :" + exception);
                }
                finally
                {
                    p_objFolder = null;
                }
                return blnReturn;
            }

            /// <summary>
            /// This overload returns true only if no item failed. A null or empty array returns
            /// true and raises no events. For example, with three params where the second fails,
            /// all three are still processed and false is returned.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] 
            public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
            {
                string strLocation = "AddFolderItems";
                bool blnReturn = false;
                string strMailboxID = string.Empty;
                string strFolderPath = string.Empty;
                bool finalReturn = true;
                try
                {
                    string szFolderPath = p_objFolder.m_folderPath.ToString();
                    if (p_objParams != null && p_objParams.Length > 0)
                    {
                        for (int i = 0; i < p_objParams.Length; i++)
                        {
                            blnReturn = false;
                            ItemInfo InfoObj = new ItemInfo();
                            strMailboxID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                            InfoObj.FolderPath = szFolderPath;
                            InfoObj.ReaderID = strMailboxID;
                            try
                            {
                                if (p_objParams[i].objGenericMsgItem != null)
                                {
                                    Add(ref blnReturn, ref szFolderPath, p_objParams[i].objGenericMsgItem, ref InfoObj);
                                }
                            }
                            catch (Exception exception)
                            {
                                m_objLogFile.LogError("RedemptionWriter", strLocation + " Outer", " Exception :" + exception);
                            }
                            finally
                            {
                                if (blnReturn)
                                {
                                    RaiseOnExportSuccess(InfoObj);
                                }
                                else
                                {
                                    finalReturn = false;
                                    InfoObj.ErrorMsg = "Fail To Export";
                                    RaiseOnExportFailure(InfoObj);
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", strLocation + " Inner", " Exception :" + exception);
                }
                finally
                {
                    p_objFolder = null;
                }
                return finalReturn;
            }
            /// <summary>
            /// Uses the same size lookup and file naming as the overload above, but keeps a margin
            /// below the limit. For example, a 2 GB limit gives 2147483648 − 104857600 = 2042626048
            /// bytes. A failure to read the file length is logged and no split happens.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void SplitPSTIfMaxSizeExceeded(GenericMessageItem f_messageItem)
            {
                long Size = 0;
                try
                {
                    switch (f_messageItem.m_objIPMClassType)
                    {
                        case IPMClassType.IPC_MAIL:
                            Mail objMail = (Mail)f_messageItem;
                            Size = objMail.Size;
                            break;
                        case IPMClassType.IPC_CONTACT:
                            ContactItem objContactItem = (ContactItem)f_messageItem;
                            Size = objContactItem.Size;
                            break;
                        case IPMClassType.IPC_DISTLIST:
                            DistListItem objDistItem = (DistListItem)f_messageItem;
                            Size = objDistItem.Size;
                            break;
                        case IPMClassType.IPC_APPOINTMENT:
                            AppointmentItem objAppointmentItem = (AppointmentItem)f_messageItem;
                            Size = objAppointmentItem.Size;
                            break;
                        case IPMClassType.IPC_TASK:
                            TaskItem objTaskItem = (TaskItem)f_messageItem;
                            Size = objTaskItem.Size;
                            break;
                        case IPMClassType.IPC_NOTE:
                            NoteItem objNoteItem = (NoteItem)f_messageItem;
                            Size = objNoteItem.Size;
                            break;
                        case IPMClassType.IPC_JOURNAL:
                            JournalItem objJournalItem = (JournalItem)f_messageItem;
                            Size = objJournalItem.Size;
                            break;
                    }

                    System.IO.FileInfo finfo = new FileInfo(m_pstFileName);
                    finfo.Refresh();
                    long lSize = 104857600; // Safety margin of 100 MB.
                    // Convert PST size from GB to bytes and keep the margin below the limit.
                    long maxfilesize = ((m_PSTMaxFileSize * 1024 * 1024 * 1024) - lSize);

                    if ((finfo.Length + Size) >= maxfilesize)
                    {
                        try
                        {
                            FileInfo fi = new FileInfo(m_originalPSTFileName);
                            DirectoryInfo d = fi.Directory;
                            string strFolderPath = d.FullName;
                            string strFileNameWithoutExtension = Path.GetFileNameWithoutExtension(m_originalPSTFileName);
                            while (File.Exists(Path.Combine(strFolderPath, strFileNameWithoutExtension + "_" + m_splitPstCount + ".pst")))
                            {
                                m_splitPstCount++;
                            }
                            m_pstFileName = Path.Combine(strFolderPath, strFileNameWithoutExtension + "_" + m_splitPstCount + ".pst");
                            m_splitPstCount++;
                            splitNewPST(m_pstFileName);
                        }
                        catch (Exception exception)
                        {
                            m_objLogFile.LogError("RedemptionWriter", "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->",
                                       " Exception :" + exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", "SplitPSTIfMaxSizeExceeded",
                                    " Exception :" + exception);
                }
            }
            #endregion

            #region Add Item Method

            /// <summary>
            /// Every exit after the try begins, including the early return for a null folder,
            /// passes through the finally block. So each call raises exactly one success or failure
            /// event.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] 
            public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
            {
                bool blnReturn = false;
                string FolderPath = string.Empty;
                string strMailboxID = string.Empty;
                string strFolderPath = string.Empty;
                ItemInfo InfoObj = new ItemInfo();

                try
                {
                    if (null == p_objFolder)
                        return false;
                    if (!(string.IsNullOrEmpty(p_objFolder.m_folderPath)))
                        strFolderPath = p_objFolder.m_folderPath.ToString();
                    // TrimEnd removes trailing separators before "Attachments" is appended, so
                    // "work\" and "work" both give "work\Attachments". Without
                    // TempStorageFolderPath, the relative "Attachments" resolves against the
                    // process's current directory.
                    if (!string.IsNullOrEmpty(p_objParams.TempStorageFolderPath))
                    {
                        m_strTempFolderPath = p_objParams.TempStorageFolderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "Attachments";
                    }
                    else
                    {
                        m_strTempFolderPath = "Attachments";
                    }

                    if (!Directory.Exists(m_strTempFolderPath))
                        Directory.CreateDirectory(m_strTempFolderPath);
                    // A failure looking up the mailbox reader ID is swallowed. InfoObj can then
                    // leave this method without FolderPath and ReaderID set.
                    try
                    {
                        strMailboxID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        InfoObj.FolderPath = strFolderPath;
                        InfoObj.ReaderID = strMailboxID;
                    }
                    catch
                    {
                    }
                    if (null != p_objParams)
                    {
                        if (p_objParams.objGenericMsgItem != null)
                        {
                            Add(ref blnReturn, ref strFolderPath, p_objParams.objGenericMsgItem, ref InfoObj);
                        }
                    }
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", "AddItem", exception);

                }
                finally
                {
                    if (blnReturn)
                    {
                        RaiseOnExportSuccess(InfoObj);
                    }
                    else
                    {
                        InfoObj.ErrorMsg = "Fail To Export";
                        RaiseOnExportFailure(InfoObj);
                    }
                }
                return blnReturn;
            }

            #endregion
        #region Private Methods

            // Create the item in PST file based on its type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void Add(ref bool f_itemCreated, ref string FolderPath, GenericMessageItem f_messageItem, ref ItemInfo f_InfoObj)
            {
                // The size check runs before every item, so the item goes to whichever file
                // m_pstFileName names afterwards. DiskFullContinue is then reset to true, so a
                // pause set while saving an earlier item does not block this item's save loop.
                Mail objMail = null;
                long lSize = 0;               
                SplitPSTIfMaxSizeExceeded(f_messageItem,out lSize);
                DiskFullContinue = true;
                switch (f_messageItem.m_objIPMClassType)
                {
                    case IPMClassType.IPC_MAIL:
                        {
                            objMail = (Mail)f_messageItem;
                            string strEMLPath = objMail.m_strEMLFilePath;
                            string strInnerMimePath = null;
                            // Folder names are rewritten by plain substring replacement; for
                            // example, "Archive\($Sent)" becomes "Archive\Sent Items". Because
                            // FolderPath is a ref parameter, the caller's variable keeps the
                            // rewritten path.
                            if (!string.IsNullOrEmpty(FolderPath))
                            {
                                if (FolderPath.Contains("($Inbox)"))
                                    FolderPath = FolderPath.Replace("($Inbox)", "Inbox");
                                if (FolderPath.Contains("($Sent)"))
                                    FolderPath = FolderPath.Replace("($Sent)", "Sent Items");
                                if (FolderPath.Contains("($Drafts)"))
                                    FolderPath = FolderPath.Replace("($Drafts)", "Drafts");
                            }

                            // The current m_pstFileName is passed, so mail goes to the latest
                            // split file. For an IPM type not listed in this switch, f_itemCreated
                            // keeps the value the caller passed in.
                            f_itemCreated = saveSysEmailToPST(objMail, strEMLPath, FolderPath, m_pstFileName, out strInnerMimePath, false);
                            //Update the details in the InfoObj
                            f_InfoObj.Subject = objMail.Subject;
                            f_InfoObj.Type = ItemType.EMAIL;
                            f_InfoObj.EmlPath = objMail.m_strEMLFilePath;
                            break;
                        }
                    case IPMClassType.IPC_CONTACT:
                        {
                            f_itemCreated = SaveContactToPST(f_messageItem, FolderPath);
                            f_InfoObj.Type = ItemType.Contact;
                        }
                        break;
                    case IPMClassType.IPC_DISTLIST:
                        {
                            f_itemCreated = SaveDistListToPST(f_messageItem, FolderPath);
                            f_InfoObj.Type = ItemType.DistList;
                        }
                        break;
                    case IPMClassType.IPC_APPOINTMENT:
                        {
                            f_itemCreated = SaveAppointmentToPST(f_messageItem, FolderPath);
                            f_InfoObj.Type = ItemType.Appointment;
                            // For appointments, the info object's EmlPath holds the ICS file path
                            // instead of an EML path.
                            f_InfoObj.EmlPath = ((AppointmentItem)f_messageItem).ICSPath;
                        }
                        break;
                    case IPMClassType.IPC_TASK:
                        {
                            f_itemCreated = SaveTaskItemToPST(f_messageItem, FolderPath);
                            f_InfoObj.Type = ItemType.Task;
                        }
                        break;
                    case IPMClassType.IPC_NOTE:
                        {
                            f_itemCreated = SaveNoteItemToPST(f_messageItem, FolderPath);
                            f_InfoObj.Type = ItemType.Note;
                        }
                        break;
                    case IPMClassType.IPC_JOURNAL:
                        {
                            f_itemCreated = SaveJournalItemToPST(f_messageItem, FolderPath);
                            f_InfoObj.Type = ItemType.Journal;
                        }
                        break;
                }
                f_messageItem = null;
            }

            //Check disk full issue before wrtining the item
            [MethodImpl(MethodImplOptions.NoInlining)] 
            private bool checkForDriveFull(long p_ItemSize)
            {

                // The first three characters of m_pstFileName are taken as the drive root, so
                // "D:\out\a.pst" checks "D:\". A path not starting with a drive letter makes
                // Substring or DriveInfo throw, and the exception is logged.
                // RaiseOnExportDriveFull is called when the drive's free bytes are below
                // p_ItemSize.
                bool blnReturn = false;

                try
                {
                    #region Find Drive Free Space

                    string szDrivepath = m_pstFileName;
                    szDrivepath = szDrivepath.Substring(0, 3);

                    System.IO.DriveInfo DriveInfo = new System.IO.DriveInfo(szDrivepath);

                    if (DriveInfo.TotalFreeSpace < p_ItemSize)
                    {
                        RaiseOnExportDriveFull();
                    }

                    #endregion
                }
                catch (Exception exception)
                {
                    m_objLogFile.LogError("RedemptionWriter", "checkForDriveFull",
                                    " Exception :" + exception);
                }

                return blnReturn;
            }

            // Close the session of Redemption.
            [MethodImpl(MethodImplOptions.NoInlining)] 
            private void CloseExistingSession()
            {
                // The session is logged off and released only while it is still logged on;
                // otherwise the session field is kept. The store and root folder are released
                // whenever they are non-null.
                if (null != m_RDOSessionForDest && m_RDOSessionForDest.LoggedOn)
                {
                    m_RDOSessionForDest.Logoff();

                    Marshal.ReleaseComObject(m_RDOSessionForDest);
                    m_RDOSessionForDest = null;
                }
                if (null != m_RDOPstStoreDest)
                {
                    Marshal.ReleaseComObject(m_RDOPstStoreDest);
                    m_RDOPstStoreDest = null;
                }
                if (null != m_RDOFolderDest)
                {
                    Marshal.ReleaseComObject(m_RDOFolderDest);
                    m_RDOFolderDest = null;
                }
            }

            /// <summary>
            /// Saves the appointment to PST.
            /// </summary>
            /// <param name="p_messageItem">The p_message item.</param>
            /// <param name="FolderPath">The folder path.</param>
            [MethodImpl(MethodImplOptions.NoInlining)] 
            private bool SaveAppointmentToPST(GenericMessageItem p_messageItem, string FolderPath)
            {
                // Imports the item's ICS file when ICSPath is set and Size is under 52428800 bytes
                // (50 × 1024 × 1024). Otherwise, or when Import throws, the item is rebuilt
                // property by property through setProperties, and its result becomes the return
                // value.
                string strLocation = "SaveAppointmentToPST";
                RDOFolder objSavedFolder = null;
                RDOAppointmentItem objAppointmentItemToImport = null;
                RDOItems objItems = null;
                AppointmentItem objAppointmentItem = null;
                string szIcsFile = null;
                bool blnReturn = false;
                try
                {
                    objSavedFolder = CreateFolderIfNotPresent(FolderPath);
                    // A message item of another type makes this cast throw; the outer catch logs
                    // it and the method returns false.
                    objAppointmentItem = (AppointmentItem)p_messageItem;
                    if (null != objAppointmentItem)
                    {
                        szIcsFile = objAppointmentItem.ICSPath;
                        if (!string.IsNullOrEmpty(szIcsFile) && objAppointmentItem.Size < 52428800)
                        {
                            objItems = objSavedFolder.Items;
                            objAppointmentItemToImport = (RDOAppointmentItem)objItems.Add(rdoItemType.olAppointmentItem);
                            try
                            {
                                objAppointmentItemToImport.Import(szIcsFile, rdoSaveAsType.olICal);
                                // After a disk-full error this loop raises RaiseOnExportDriveFull
                                // and retries immediately, for as long as DiskFullContinue stays
                                // true. Any other error is logged and ends the loop with false. If
                                // DiskFullContinue is already false, Save is never tried.
                                while (DiskFullContinue)
                                {
                                    try
                                    {
                                        objAppointmentItemToImport.Save();
                                        blnReturn = true;
                                        break;
                                    }
                                    catch (Exception exception)
                                    {
                                        if (exception.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                        {
                                            RaiseOnExportDriveFull();
                                        }
                                        else
                                        {
                                            m_objLogFile.LogError("RedemptionWriter", strLocation, exception);
                                            blnReturn = false;
                                            break;
                                        }
                                        blnReturn = false;
                                    }
                                }
                            }
                            catch
                            {
                                if (setProperties(objAppointmentItem, objSavedFolder))
                                    blnReturn = true;
                            }
                        }
                        else
                        {
                            if (setProperties(objAppointmentItem, objSavedFolder))
                                blnReturn = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A disk-full message reaching the outer catch also raises the drive-full
                    // event before the failure is logged.
                    if (exception.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                    {
                        RaiseOnExportDriveFull();
                    }
                    blnReturn = false;
                    m_objLogFile.LogError("RedemptionWriter", strLocation, " Exception :" + exception);
                    blnReturn = false;
                }

                finally
                {
                    // The folder from CreateFolderIfNotPresent, the imported item and the items
                    // collection are each released here whenever they were obtained.
                    if (null != objSavedFolder)
                    {
                        Marshal.ReleaseComObject(objSavedFolder);
                        objSavedFolder = null;
                    }
                    if (null != objAppointmentItemToImport)
                    {
                        Marshal.ReleaseComObject(objAppointmentItemToImport);
                        objAppointmentItemToImport = null;
                    }
                    if (null != objItems)
                    {
                        Marshal.ReleaseComObject(objItems);
                        objItems = null;
                    }
                    objAppointmentItem = null;
                    szIcsFile = null;
                }
                return blnReturn;
            }
            #endregion
        }
    }
