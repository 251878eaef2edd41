/*
 * Holds a reference to the progress window it is given when created; it adds no behaviour and
 * declares no events of its own.
 */
using Office365Backup.View;

namespace Office365Backup.Presenter
{
    class SysProgerssPresenter
    {
        #region Private Variables

        ProgressWindow m_ObjProgressWindow;

        #endregion

        #region Constructor
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal SysProgerssPresenter(Office365Backup.View.ProgressWindow p_ObjProgressWindow)
        {
            m_ObjProgressWindow = null;
            m_ObjProgressWindow = p_ObjProgressWindow;
        }
        
        #endregion

        #region Events
        #endregion Events
    }
}
