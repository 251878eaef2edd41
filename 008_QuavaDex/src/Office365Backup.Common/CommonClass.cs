/*
 * Turns message keys into localized text through one shared ClassResourceManager. Callers set
 * m_objClassResourceManager first, then read the static properties. Each getter asks the manager
 * for the string whose key matches the property's own name, passing AppSettings.AppLanguage.
 * Nothing is cached, so text is looked up fresh on every read and follows whatever manager and
 * language are current at that moment.
 */
using System.Text;
using System.Windows.Forms;
using System.Resources;
using SYSLocalLibrary;

namespace Office365Backup.Common
{
    class CommonClass
    {
        /// <summary>
        /// Shared manager for every lookup below; nothing in this class assigns it, so it must be
        /// set before the first property read, since each getter calls GetString on it directly and
        /// a null here fails at that call.
        /// </summary>
        public static ClassResourceManager m_objClassResourceManager;

        /// <summary>
        /// Returns the same shared instance, or null if it has not been set yet.
        /// </summary>
        public static ClassResourceManager GetResourceManager()
        {
            return m_objClassResourceManager;
        }

        /// <summary>
        /// Pattern for every property below: the key string equals the property name exactly, so
        /// renaming one without the other, or without matching the resource entry, breaks that
        /// message.
        /// </summary>
        internal static string MESSAGE_PROVIDE_USERNAME { get { return m_objClassResourceManager.GetString("MESSAGE_PROVIDE_USERNAME",AppSettings.AppLanguage); } }

        internal static string MESSAGE_PROVIDE_ADMINUSERNAME { get {return m_objClassResourceManager.GetString("MESSAGE_PROVIDE_ADMINUSERNAME", AppSettings.AppLanguage); } }

        internal static string MESSAGE_PROVIDE_PASSWORD { get { return m_objClassResourceManager.GetString("MESSAGE_PROVIDE_PASSWORD", AppSettings.AppLanguage); } }

        internal static string MESSAGE_CLOSE_APPLICATION { get { return m_objClassResourceManager.GetString("MESSAGE_CLOSE_APPLICATION", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_DESTIPATH { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_DESTIPATH", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_TREEVIEWFOLDER { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_TREEVIEWFOLDER", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_USER { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_USER", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_PSTPATH { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_PSTPATH", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_PSTFOLDER { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_PSTFOLDER", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_PSTFILECHECK { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_PSTFILECHECK", AppSettings.AppLanguage); } }

        internal static string MESSAGE_PSTREAD_ERROR { get { return m_objClassResourceManager.GetString("MESSAGE_PSTREAD_ERROR", AppSettings.AppLanguage); } }

        /// <summary>
        /// Key spelling is kept as written here and in the next key; resource entries must use this
        /// exact spelling, as with MESSAGE_SELECT_CATAGORY further down.
        /// </summary>
        internal static string MESSAGE_ENTER_SERACHTEXT { get { return m_objClassResourceManager.GetString("MESSAGE_ENTER_SERACHTEXT", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SERACHTEXT_LENGTH { get { return m_objClassResourceManager.GetString("MESSAGE_SERACHTEXT_LENGTH", AppSettings.AppLanguage); } }

        internal static string MESSAGE_NO_SEARCHRESULT { get { return m_objClassResourceManager.GetString("MESSAGE_NO_SEARCHRESULT", AppSettings.AppLanguage); } }

        internal static string MESSAGE_STOP_BACKUP { get { return m_objClassResourceManager.GetString("MESSAGE_STOP_BACKUP", AppSettings.AppLanguage); } }

        internal static string MESSAGE_STOP_RESTORE { get { return m_objClassResourceManager.GetString("MESSAGE_STOP_RESTORE", AppSettings.AppLanguage); } }

        internal static string MESSAGE_DATE_VALIDATION { get { return m_objClassResourceManager.GetString("MESSAGE_DATE_VALIDATION", AppSettings.AppLanguage); } }

        internal static string MESSAGE_BACKUP_COMPLETED { get { return m_objClassResourceManager.GetString("MESSAGE_BACKUP_COMPLETED", AppSettings.AppLanguage); } }

        /// <summary>
        /// Demo and full restore messages are separate keys; which one is shown is decided by the
        /// caller, not here.
        /// </summary>
        internal static string MESSAGE_DEMO_RESTORE_LIMITATION { get { return m_objClassResourceManager.GetString("MESSAGE_DEMO_RESTORE_LIMITATION", AppSettings.AppLanguage); } }

        internal static string MESSAGE_RESTORE_COMPLETED { get { return m_objClassResourceManager.GetString("MESSAGE_RESTORE_COMPLETED", AppSettings.AppLanguage); } }

        internal static string MESSAGE_LICENSE_REGISTERED { get { return m_objClassResourceManager.GetString("MESSAGE_LICENSE_REGISTERED", AppSettings.AppLanguage); } }

        /// <summary>
        /// This key and the next have no MESSAGE_ prefix, yet follow the same rule of key equal to
        /// property name.
        /// </summary>
        internal static string INVALID_LICENSE { get { return m_objClassResourceManager.GetString("INVALID_LICENSE", AppSettings.AppLanguage); } }

        internal static string ANOTHER_INSTANCE_RUNNING { get { return m_objClassResourceManager.GetString("ANOTHER_INSTANCE_RUNNING", AppSettings.AppLanguage); } }

        internal static string MESSAGE_DEMO_LIMITATION { get { return m_objClassResourceManager.GetString("MESSAGE_DEMO_LIMITATION", AppSettings.AppLanguage); } }

        internal static string MESSAGE_LOGIN_FAILED { get { return m_objClassResourceManager.GetString("MESSAGE_LOGIN_FAILED", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_CATAGORY { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_CATAGORY", AppSettings.AppLanguage); } }

        internal static string MESSAGE_CONTACT_SUPPORT { get { return m_objClassResourceManager.GetString("MESSAGE_CONTACT_SUPPORT", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_PST { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_PST", AppSettings.AppLanguage); } }

        internal static string MESSAGE_SELECT_CSV { get { return m_objClassResourceManager.GetString("MESSAGE_SELECT_CSV", AppSettings.AppLanguage); } }

        /// <summary>
        /// Like the others, evaluated on each access, so reading it twice performs two lookups.
        /// </summary>
        internal static string MESSAGE_RESTORE_FAILURE { get { return m_objClassResourceManager.GetString("MESSAGE_RESTORE_FAILURE", AppSettings.AppLanguage); } }
    }
}
