/*
 * Exports distribution lists and embedded attachment messages into a PST through Redemption's RDO
 * COM objects, as part of the RedemptionWriter partial class. SaveDistListToPST finds or creates
 * the target folder, adds a new RDO distribution-list item, fills it through
 * DistListItemToRDODistLst, and saves it, retrying while the disk-full flag allows.
 * MapToRDOEmbeddedAttachmentObject rebuilds an embedded message as a new RDO item in the parent's
 * folder, writes it to a temporary .msg file, attaches that file to the parent item and then
 * deletes the file. IsOLEObjectPresent scans a mail's attachments for the OLE flag. The methods
 * share the logger m_objLogFile, the temp folder m_strTempFolderPath and the DiskFullContinue
 * flag, and release the COM objects they create in finally blocks.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TORTEZA.SysMessagingItems;
using Logger;
using Redemption;

using System.Runtime.CompilerServices;


namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        #region ExportDistListItems

        /// <summary>
        /// Exports one distribution list into the PST folder at p_strFolderPath and returns true
        /// only when the RDO item's Save succeeds. A null item, a failure in folder creation or
        /// mapping, or a save error other than disk-full all give false. NoInlining keeps the JIT
        /// from folding this method into its callers, so it stays a named frame in the stack traces
        /// written to the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveDistListToPST(TORTEZA.SysMessagingItems.GenericMessageItem p_DistListItem, string p_strFolderPath)
        {
            RDOFolder rdofolder = null;
            // The cast runs before the try and before the null check below. Casting a null
            // reference succeeds in C#, so null input reaches that check instead of throwing here.
            // A non-null item that is not a DistListItem throws InvalidCastException outside the
            // try, so that exception goes to the caller unlogged.
            DistListItem distItem = (DistListItem)p_DistListItem;
            RDODistListItem objRDODist = null;

            bool bReturn = false;

            try
            {
                // Returning from inside the try still runs the finally block. That block finds
                // both COM references null and releases nothing.
                if (p_DistListItem == null)
                    return false;

                // The returned RDOFolder is owned by this method and is released in finally,
                // whichever path is taken.
                rdofolder = this.CreateFolderIfNotPresent(p_strFolderPath);
                
                // Items.Add creates a blank item in the folder's item collection. The result is
                // cast to RDODistListItem so that the mapper can fill list-specific fields.
                objRDODist = (RDODistListItem)rdofolder.Items.Add(rdoItemType.olDistributionListItem);
                // The mapper writes the source list's data onto the RDO item passed by ref.
                // Nothing reaches the PST until Save is called below.
                DistListItemToRDODistLst(distItem, ref objRDODist);

                
                // Save is retried for as long as DiskFullContinue reads true. A
                // MAPI_E_NOT_ENOUGH_DISK failure raises the drive-full event and loops back for
                // another attempt. Any other failure is logged and ends the loop. If the flag is
                // false when first checked, Save is never called and the method returns false.
                while (DiskFullContinue)
                {
                    try
                    {
                        objRDODist.Save();
                        bReturn = true;
                        break;
                    }
                    catch (System.Exception ex)
                    {
                        // The disk-full case is recognised by the MAPI error name appearing in the
                        // exception's message text, not by an error code.
                        if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            // After the event returns, the loop re-reads DiskFullContinue. If it
                            // now reads false, the loop ends and false is returned.
                            this.RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError("RedemptionWriter", "SaveDistListToPST", ex);
                            // A non-disk-full save error is final: the error is logged with class
                            // and method context, and the break skips any further retries.
                            bReturn = false;
                            break;
                        }
                        // This is reached only on the disk-full path. The result stays false
                        // unless a later pass through the loop saves successfully.
                        bReturn = false;
                    }
                    
                }
            }
            catch (System.Exception ex)
            {
                // Failures from folder creation, Items.Add or mapping land here. A disk-full
                // message still raises the drive-full event, but nothing is retried at this level
                // and the result is false.
                if(ex.Message.Contains(" MAPI_E_NOT_ENOUGH_DISK"))
                {
                    this.RaiseOnExportDriveFull();
                }
                
                bReturn = false;
                // The message and stack trace are logged as information entries, while the save
                // loop above uses LogError for its failures.
                m_objLogFile.LogInformation(ex.Message);
                m_objLogFile.LogInformation(ex.StackTrace);
            }
            finally
            {
                // The folder is released first, then the new item. Each local is cleared after
                // release so the finally block never touches it twice.
                if (null != rdofolder)
                {
                    Marshal.ReleaseComObject((object)rdofolder);
                    rdofolder = null;
                }

                if (null != objRDODist)
                {
                    Marshal.ReleaseComObject((object)objRDODist);
                    objRDODist = null;
                }
                // distItem only aliases the caller's object, so clearing it has no effect outside
                // this method.
                distItem = null;
               
            }
           
            return bReturn;
        }

        /// <summary>
        /// Turns an embedded message attachment into a real attachment on an RDO parent item. The
        /// embedded item is rebuilt as a new RDO item through the parent's folder, saved as a
        /// temporary .msg file, and that file is added to the parent's Attachments. iCallerType
        /// must be the parent's lower-case full type name, such as torteza.sysmessagingitems.mail.
        /// p_rdoAttach receives the new attachment. Errors are logged and not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void MapToRDOEmbeddedAttachmentObject(string iCallerType, ref Object p_ParentObject, ref Redemption.RDOAttachment p_rdoAttach, TORTEZA.SysMessagingItems.Attachment attach)
        {
            // A null parent returns at once, before the try, so no temp path is built and no
            // cleanup runs.
            if (null == p_ParentObject)
                return;

            string path_to_attachment = null;

            // A null or empty FileName falls back to the name Untitled.
            if (!string.IsNullOrEmpty(attach.FileName))
                path_to_attachment = attach.FileName;

            else
                path_to_attachment = "Untitled";

            // The name passes through removeInvalidChar before it becomes part of a file path.
            path_to_attachment = removeInvalidChar(path_to_attachment);

            // Example: a temp folder of C:\Temp and the name Untitled give C:\Temp\Untitled.msg,
            // if removeInvalidChar leaves the name as is. Attachments with the same name map to
            // the same path one after another; the finally block deletes the file each time.
            path_to_attachment = m_strTempFolderPath + System.IO.Path.DirectorySeparatorChar + path_to_attachment + ".msg";

            // The first switch sets at most one of these parent references. The attach steps below
            // test them in turn to choose whose Attachments collection receives the file.
            RDOMail objParentRDOMail = null;
            RDOContactItem objParentRDOContact = null;
            RDOAppointmentItem objParentRDOAppointment = null;
            RDONoteItem objParentRDONote = null;
            RDOTaskItem objParentRDOTask = null;
            RDOJournalItem objParentRDOJournal = null;
            RDODistListItem objParentRDODistList = null;
            
            RDOFolder objRDOFolder = null;

            // This holds the new item built from the embedded message. One of these is set at
            // most, and each is released in finally.
            RDOMail objRDOEmailItem = null;
            RDOContactItem objRDOContact = null;
            RDOAppointmentItem objRDOAppointment = null;
            RDONoteItem objRDONote = null;
            RDOTaskItem objRDOTask = null;
            RDOJournalItem objRDOJournal = null;
            RDODistListItem objRDODist = null;

            // These hold the embedded message cast to its concrete source type. The second switch
            // chooses which one is used.
            TORTEZA.SysMessagingItems.Mail objEmailItem = null;
            TORTEZA.SysMessagingItems.ContactItem objContactItem = null;
            TORTEZA.SysMessagingItems.AppointmentItem objAppointmentItem = null;
            TORTEZA.SysMessagingItems.TaskItem objTaskItem = null;
            TORTEZA.SysMessagingItems.JournalItem objJournalItem = null;
            TORTEZA.SysMessagingItems.NoteItem objNoteItem = null;
            TORTEZA.SysMessagingItems.DistListItem objDistListItem = null;
            
            // These are the folder's Items and the parent's Attachments collections. Both are
            // released in finally.
            RDOItems objRDOItems = null;
            RDOAttachments ra = null;

            string type = null;
            
            try
            {
                // This switch picks the parent's concrete RDO type from iCallerType and takes its
                // Parent as the folder in which the new item is created. A value that matches no
                // case leaves objRDOFolder null, so the Items access below throws and the catch
                // logs it.
                switch (iCallerType)
                {

                    case "torteza.sysmessagingitems.mail":
                        objParentRDOMail = (RDOMail)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDOMail)objParentRDOMail).Parent;
                        break;

                    case "torteza.sysmessagingitems.contactitem":
                        objParentRDOContact = (RDOContactItem)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDOContactItem)objParentRDOContact).Parent;
                        break;

                    case "torteza.sysmessagingitems.appointmentitem":
                        objParentRDOAppointment = (RDOAppointmentItem)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDOAppointmentItem)objParentRDOAppointment).Parent;
                        break;

                    case "torteza.sysmessagingitems.noteitem":
                        objParentRDONote = (RDONoteItem)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDONoteItem)objParentRDONote).Parent;
                        break;

                    case "torteza.sysmessagingitems.taskitem":
                        objParentRDOTask = (RDOTaskItem)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDOTaskItem)objParentRDOTask).Parent;
                        break;

                    case "torteza.sysmessagingitems.journalitem":
                        objParentRDOJournal = (RDOJournalItem)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDOJournalItem)objParentRDOJournal).Parent;
                        break;

                    case "torteza.sysmessagingitems.distlistitem":
                        objParentRDODistList = (RDODistListItem)p_ParentObject;
                        objRDOFolder = (RDOFolder)((RDODistListItem)objParentRDODistList).Parent;
                        break;
                    
                }

                // The embedded message's runtime type name, lower-cased, selects the branch. For
                // example, a TORTEZA.SysMessagingItems.Mail instance gives
                // torteza.sysmessagingitems.mail. A null EmbeddedMessage throws on GetType and is
                // logged by the catch.
                type = ((object)attach.EmbeddedMessage).GetType().ToString().ToLower();

                // The new item is created through the parent's own folder. The parent itself may
                // be a mail, contact, appointment, note, task, journal or distribution list.
                objRDOItems = objRDOFolder.Items;

                switch (type)
                {
                    case "torteza.sysmessagingitems.mail":
                        // Every case follows the same order: add a blank item of the matching
                        // kind, clear UnRead on the source, map its fields, save it as the
                        // temporary .msg file, then attach that file to whichever parent reference
                        // is set.
                        objRDOEmailItem = objRDOItems.Add(rdoItemType.olMailItem);
                        objEmailItem = (TORTEZA.SysMessagingItems.Mail)attach.EmbeddedMessage;
                        // UnRead is cleared on the source item before mapping, so the mapper reads
                        // it as already read.
                        objEmailItem.UnRead = false;
                        this.EmailItemToRDOMail(objEmailItem, ref objRDOEmailItem, false);
                        // The item is written to path_to_attachment with the format code 3 passed
                        // to SaveAs. The attachment is built from that file, so SaveAs must run
                        // before Attachments.Add.
                        objRDOEmailItem.SaveAs(path_to_attachment, 3);
                        // A mail parent is tested first and leaves the switch through its own
                        // break. All other parents go through the else-if chain, and exactly one
                        // of those branches can match.
                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            // Redemption's Attachments.Add takes the source file, a type (null
                            // here), the position and the display name. Here the display name is
                            // the original FileName, not the sanitised temp name.
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            // A distribution-list parent gets DisplayName as the attachment's
                            // name, while every other parent gets FileName. The same split repeats
                            // in each case below.
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }
                        break;

                    case "torteza.sysmessagingitems.contactitem":
                        // The contact case differs from mail only in the item kind and the mapper.
                        // The parent tests that follow are unchanged.
                        objRDOContact = (RDOContactItem)objRDOItems.Add(rdoItemType.olContactItem);
                        objContactItem = (TORTEZA.SysMessagingItems.ContactItem)attach.EmbeddedMessage;
                        objContactItem.UnRead = false;
                        this.ContactItemToRDOCont(objContactItem, ref objRDOContact);
                        objRDOContact.SaveAs(path_to_attachment, 3);

                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }
                        break;

                    case "torteza.sysmessagingitems.appointmentitem":
                        // The appointment case uses the olAppointmentItem kind and
                        // AppointmentItemToRDOAppt, with the same save-then-attach order.
                        objRDOAppointment = (RDOAppointmentItem)objRDOItems.Add(rdoItemType.olAppointmentItem);
                        objAppointmentItem = (TORTEZA.SysMessagingItems.AppointmentItem)attach.EmbeddedMessage;
                        objAppointmentItem.UnRead = false;
                        this.AppointmentItemToRDOAppt(objAppointmentItem, ref objRDOAppointment);
                        objRDOAppointment.SaveAs(path_to_attachment, 3);
                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }

                        break;

                    case "torteza.sysmessagingitems.noteitem":
                        // The note case uses the olNoteItem kind and NoteItemToRDONote, with the
                        // same save-then-attach order.
                        objRDONote = (RDONoteItem)objRDOItems.Add(rdoItemType.olNoteItem);
                        objNoteItem = (TORTEZA.SysMessagingItems.NoteItem)attach.EmbeddedMessage;
                        objNoteItem.UnRead = false;
                        this.NoteItemToRDONote(objNoteItem, ref objRDONote);
                        objRDONote.SaveAs(path_to_attachment, 3);

                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }
                        break;

                    case "torteza.sysmessagingitems.taskitem":
                        // The task case uses the olTaskItem kind and TaskItemToRDOTask, with the
                        // same save-then-attach order.
                        objRDOTask = (RDOTaskItem)objRDOItems.Add(rdoItemType.olTaskItem);
                        objTaskItem = (TORTEZA.SysMessagingItems.TaskItem)attach.EmbeddedMessage;
                        objTaskItem.UnRead = false;
                        this.TaskItemToRDOTask(objTaskItem, ref objRDOTask);
                        objRDOTask.SaveAs(path_to_attachment, 3);

                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }
                        break;

                    case "torteza.sysmessagingitems.journalitem":
                        // The journal case uses the olJournalItem kind and JournalItemToRDOJrnl,
                        // with the same save-then-attach order.
                        objRDOJournal = (RDOJournalItem)objRDOItems.Add(rdoItemType.olJournalItem);
                        objJournalItem = (TORTEZA.SysMessagingItems.JournalItem)attach.EmbeddedMessage;
                        objJournalItem.UnRead = false;
                        this.JournalItemToRDOJrnl(objJournalItem, ref objRDOJournal);
                        objRDOJournal.SaveAs(path_to_attachment, 3);

                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }
                        break;

                    case "torteza.sysmessagingitems.distlistitem":
                        // A distribution list nested inside another item goes through the same
                        // DistListItemToRDODistLst mapper that SaveDistListToPST uses.
                        objRDODist = (RDODistListItem)objRDOItems.Add(rdoItemType.olDistributionListItem);
                        objDistListItem = (TORTEZA.SysMessagingItems.DistListItem)attach.EmbeddedMessage;
                        objDistListItem.UnRead = false;
                        this.DistListItemToRDODistLst(objDistListItem, ref objRDODist);
                        objRDODist.SaveAs(path_to_attachment, 3);
                        if (null != objParentRDOMail)
                        {
                            ra = objParentRDOMail.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                            break;
                        }

                        if (null != objParentRDOContact)
                        {
                            ra = objParentRDOContact.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDOAppointment)
                        {
                            ra = objParentRDOAppointment.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDONote)
                        {
                            ra = objParentRDONote.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOTask)
                        {
                            ra = objParentRDOTask.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }

                        else if (null != objParentRDOJournal)
                        {
                            ra = objParentRDOJournal.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.FileName);
                        }
                        else if (null != objParentRDODistList)
                        {
                            ra = objParentRDODistList.Attachments;
                            p_rdoAttach = ra.Add(path_to_attachment, null, attach.Position, attach.DisplayName);
                        }
                        break;
                    
                }

                // Saving the attachment commits it on the parent. The parent item itself is not
                // saved by this method.
                p_rdoAttach.Save();
            }
            catch (System.Exception exp)
            {
                // The message and stack trace go to the log as information entries. The exception
                // is swallowed, and finally still runs.
                m_objLogFile.LogInformation(exp.Message);
                m_objLogFile.LogInformation(exp.StackTrace);
            }
            finally
            {
                // The temporary .msg file is deleted whether or not attaching succeeded. On
                // success, the attachment has already been created from it by Attachments.Add.
                if (System.IO.File.Exists(path_to_attachment))
                        System.IO.File.Delete(path_to_attachment);

                // Only the items and collections obtained in this method are released. The parent
                // objects come from the caller, and the folder reference is only cleared below.
                if (null != objRDOEmailItem)
                    Marshal.ReleaseComObject((object)objRDOEmailItem);
                objRDOEmailItem = null;
                if (null != objRDOContact)
                    Marshal.ReleaseComObject((object)objRDOContact);
                objRDOContact = null;
                if (null != objRDOAppointment)
                    Marshal.ReleaseComObject((object)objRDOAppointment);
                objRDOAppointment = null;
                if (null != objRDONote)
                    Marshal.ReleaseComObject((object)objRDONote);
                objRDONote = null;
                if (null != objRDOTask)
                    Marshal.ReleaseComObject((object)objRDOTask);
                objRDOTask = null;
                if (null != objRDOJournal)
                    Marshal.ReleaseComObject((object)objRDOJournal);
                objRDOJournal = null;
                if (null != objRDODist)
                    Marshal.ReleaseComObject((object)objRDODist);
                objRDODist = null;

                if (null != objRDOItems)
                    Marshal.ReleaseComObject((object)objRDOItems);
                objRDOItems = null;

                if (null != ra)
                    Marshal.ReleaseComObject((object)ra);
                ra = null;

                objRDOFolder = null;
            }

        }

        /// <summary>
        /// Returns true as soon as any attachment of the mail has IsOLEObject set. A null mail, a
        /// null collection or an empty collection returns false at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsOLEObjectPresent(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            // flag variable set to true if OLE attachments exist
            bool bReturn = false;

            // This is a local, not a field. It holds the method name, which is passed as context
            // to LogError.
            string m_strLogPath = "IsOLEObjectPresent";
            try
            {
                if (p_objMail == null || (p_objMail.Attachments== null) || (0 == p_objMail.Attachments.Count))
                    return bReturn;

                int intAttachCount = p_objMail.Attachments.Count;
                // Example: with three attachments where only the second is OLE, index 0 is
                // checked, index 1 sets the result to true and breaks, and index 2 is never read.
                for (short intCount = 0; intCount < intAttachCount; intCount++)
                {
                    // Each entry is tried on its own. A failure reading or casting one attachment
                    // is logged with the In loop marker, and the scan moves on to the next index.
                    try
                    {
                    // An entry that is not an Attachment throws InvalidCastException, which the
                    // inner catch handles. A null entry is skipped by the test below.
                    TORTEZA.SysMessagingItems.Attachment objAttach = (TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[intCount];
                    if ((objAttach != null) && objAttach.IsOLEObject == true)
                    {
                        bReturn = true;
                        break;
                    }
                }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("RedemptionWriter", m_strLogPath, ex);
                    } 
                }
            }
            catch (System.Exception ex)
            {
                // This catches failures outside the per-item loop. The result keeps whatever value
                // it had when the exception was thrown.
                m_objLogFile.LogError("RedemptionWriter", m_strLogPath, ex);

            }
            return bReturn;
        }


        #endregion ExportDistListItems
    }
}
