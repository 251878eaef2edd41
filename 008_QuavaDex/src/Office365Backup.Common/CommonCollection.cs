/*
 * Holds three process-wide string-to-string dictionaries created once at first use; all callers
 * share and change these same instances, so entries persist until removed.
 */
using System.Collections.Generic;

namespace Office365Backup.Common
{
    public static class CommonCollection
    {
        #region Public Variables
        public static Dictionary<string, string> SelectedFoldersPST = new Dictionary<string, string>();
        public static Dictionary<string, string> SelectedFolders = new Dictionary<string, string>();
        public static Dictionary<string, string> folderPathCollection = new Dictionary<string, string>();
        #endregion Public Variables
    }
}
