using System;
using System.Runtime.CompilerServices;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace PSTWriter
{
    /// <summary>
    /// Base class of the PST writers: the events of TORTEZA.Writer.IWriter, the disk-full state and the writing
    /// members the Redemption writer overrides.
    /// </summary>
    public abstract class PSTWriter : TORTEZA.Writer.IWriter
    {
        #region Variables
        /// <summary>Set while the disk is full and the writer waits for free space.</summary>
        protected bool m_blnDiskFull;
        /// <summary>Set when the user stops the operation while the disk is full.</summary>
        protected bool m_PauseCurrentOperation;
        // Whether a save that failed for lack of disk space is tried again.
        private bool m_blnDiskFullContinue = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the writer.
        /// </summary>
        protected PSTWriter()
        {
        }
        #endregion

        #region Events
        /// <summary>
        /// These are field-like events, so only this class can invoke them. The derived writer
        /// raises them through the Raise methods below.
        /// </summary>
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;
        #endregion

        #region Properties
        /// <summary>
        /// True while a save that failed for lack of disk space is tried again.
        /// </summary>
        public bool DiskFullContinue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_blnDiskFullContinue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_blnDiskFullContinue = value; }
        }
        #endregion

        #region Raise events
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            // When no handler is attached nothing is raised, because invoking a null delegate
            // would throw.
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }

        /// <summary>
        /// Reports a full disk. The save being retried is given up (DiskFullContinue = false) unless a handler frees
        /// space and sets DiskFullContinue back to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnExportDriveFull()
        {
            // This is reset before the handlers run, so whatever value a handler sets is the one
            // left afterwards.
            DiskFullContinue = false;
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null)
                onExportFileNameChanged(p_objEptFileInfo);
        }
        #endregion

        #region Writing
        public abstract bool AddFolder(Folder p_objFolder);

        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        public abstract Guid GetWriterID();

        public abstract void Release();
        #endregion
    }
}
