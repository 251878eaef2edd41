using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Delegate for the event which is generated when export is successful
    /// </summary>
    /// <param name="p_objItemInfo">ItemInfo class will container the detail about item and its conversion</param>
    public delegate void ExportSuccess(ItemInfo p_objItemInfo);
    
    
    /// <summary>
    /// Delegate for the event which is generated when export fails
    /// </summary>
    /// <param name="p_objItemInfo">ItemInfo class will container the detail about item and its conversion</param>
    public delegate void ExportFailure(ItemInfo p_objItemInfo);

    /// <summary>
    /// Takes no arguments, so handlers get no item details, unlike success and failure.
    /// </summary>
    public delegate void ExportDriveFull ();

    public delegate void ExportFileNameChanged(ExportFileInfo p_objEptFileInfo);

    /// <summary>
    /// Values 0 and 1 are explicit, so stored or cast numbers keep their meaning if members are
    /// reordered.
    /// </summary>
    public enum Export_Mode
    {
       InterProcessing=0,
       IntraProcessing=1 

    }

    /// <summary>
    /// The Raise methods are public members of the contract, so any caller holding a writer can
    /// fire its events.
    /// </summary>
    public interface IWriter
    {
        /////Create events for Export Success.
        event ExportSuccess OnExportSuccess;
        /////Create events for Export Failure.
        event ExportFailure OnExportFailure;
        /////Create events for drive full.
        event ExportDriveFull OnExportDriveFull;
        /////Create events for File saving with wrong name.
        event ExportFileNameChanged onExportFileNameChanged;
        ///// <summary>
        ///// Raises the event ExportSuccess
        ///// </summary>
        ///// <param name="p_Info">This is the infomaion gathered by generating the RTF file</param>
        void RaiseOnExportSuccess(ItemInfo p_Info);

        ///// <summary>
        ///// This will raise the event on Export failure
        ///// </summary>
        ///// <param name="p_Info">This is the infomaion gathered by generating the RTF file</param>
        void RaiseOnExportFailure(ItemInfo p_Info);
        void RaiseOnExportDriveFull();

        //to rais the event for File saving wrong name.
        void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo);


        /// <summary>
        /// This will create a folder for RTF generation for hierarchy
        /// for all items
        /// </summary>
        /// <param name="p_objFolder">The folder to add</param>
        /// <returns>Status of operation</returns>
        bool AddFolder(Folder p_objFolder);

        /// <summary>
        /// Settable by callers; the interface alone does not define how a writer acts on it.
        /// </summary>
        bool DiskFullContinue { get; set; }

        /// <summary>
        /// A literal null as the second argument is ambiguous between this overload and the
        /// CreateParams[] one and will not compile without a cast.
        /// </summary>
        bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        /// <summary>
        /// This will add item inside a subfolder
        /// </summary>
        /// <param name="p_objFolder">The folder holding the item</param>
        /// <param name="p_objParams">All relevant arguments for the item</param>
        /// <returns>Status of operation</returns>
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        /// <summary>
        /// Identifies the writer as a Guid.
        /// </summary>
        Guid GetWriterID();

        void Release();
    }
}
