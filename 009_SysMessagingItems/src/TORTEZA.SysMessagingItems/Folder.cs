using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A folder of a mailbox, as the readers report it and the writers create it.
    /// </summary>
    [Serializable]
    public class Folder
    {
        #region data members
        /// <summary>Id of the folder (mailbox, reader and folder ids, folder type).</summary>
        public FolderID m_objFolderID;
        /// <summary>Path of the folder inside the mailbox, "\"-separated.</summary>
        public string m_folderPath;
        /// <summary>Display name of the folder.</summary>
        public string m_strFolderName;
        /// <summary>Kind of items the folder holds; mail by default.</summary>
        public FolderType m_FolderType = FolderType.INBOX;
        /// <summary>Owner of the folder (the user the reader signed in with).</summary>
        public string m_strOwner;
        /// <summary>Id of the parent folder.</summary>
        public string m_strParentFolderID;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Folder()
        {
        }

        /// <summary>
        /// Creates the folder of a reader.
        /// </summary>
        /// <param name="p_objFolderID">Id of the folder.</param>
        /// <param name="p_strOwner">Owner of the folder.</param>
        /// <param name="p_strParentFolderID">Id of the parent folder.</param>
        /// <param name="p_strFolderName">Display name.</param>
        public Folder(FolderID p_objFolderID, string p_strOwner, string p_strParentFolderID, string p_strFolderName)
        {
            // The id is kept by reference, so later changes made through the caller's FolderID
            // show here too.
            m_objFolderID = p_objFolderID;
            m_strOwner = p_strOwner;
            m_strParentFolderID = p_strParentFolderID;
            // m_folderPath is left null here, and m_FolderType stays INBOX whatever type the given
            // id carries.
            m_strFolderName = p_strFolderName;
        }
        #endregion
    }
}
