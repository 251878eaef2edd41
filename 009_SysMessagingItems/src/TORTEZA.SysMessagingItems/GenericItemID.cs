/*
 * Abstract base that ties an item ID to its FolderID; GetUniqueID joins the folder's unique ID and
 * m_strGenericID with '_'.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public abstract class GenericItemID
    {
        public FolderID m_objFolderID;
        public string m_strGenericID;

        public string m_strUniqueGenericID;

        public string GetUniqueID()
        {
            string strUniqueID = String.Empty;
            strUniqueID = m_objFolderID.GetUniqueFolderID() + "_" + m_strGenericID;
            return strUniqueID;
        }
    }
}
