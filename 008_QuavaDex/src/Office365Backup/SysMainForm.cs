/*
 * Hosts the application's screens in one panel and walks the user through the license check,
 * sign-in, and the choice between mailbox backup and restore. The constructor sets demo or full
 * mode from the license type and creates the presenter. Load puts the options control in the panel
 * and builds the login control. Shown starts an empty background job whose completion opens the
 * modal sign-in window holding that login control. A successful sign-in stores the Exchange
 * service and credentials, which are later copied into the options, user-selection and restore
 * controls. The options control's next event swaps in the user-selection or restore view, and each
 * view's back event swaps the options control back.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Office365Backup.Presenter;
using Office365Backup.Common;
using Office365Backup.Interface;
using Microsoft.Exchange.WebServices.Data;
using SysFramework.Tools;
using SysMessaging;
using SysFramework;


namespace Office365Backup
{
    /// <summary>
    /// To control multiple forms.
    /// </summary>
    public partial class SysMainForm : DevComponents.DotNetBar.Metro.MetroForm 
    {
        #region Variables Declaration

        /// <summary>
        /// Created in Load and reused for the whole session; its m_UserName and m_Password are the
        /// single source of credentials copied into the other views and read by the folder-loading
        /// worker.
        /// </summary>
        private Office365Backup.View.LoginFormControl m_ObjLoginFormControl = null;
        /// <summary>
        /// Created only when the license type is valid; after an invalid license the constructor
        /// returns early and this stays null.
        /// </summary>
        private Office365Backup.Presenter.SysMainformPresenter m_ObjSysMainformPresenter = null;
        /// <summary>
        /// Modal sign-in window created in bg_ProcessLogin_RunWorkerCompleted; the close handlers
        /// call Close on it, so they rely on it having been created first.
        /// </summary>
        private Office365Backup.View.SysLoginWindowForm m_sysloginForm = null;
        /// <summary>
        /// Created once, on the first forward move with IsBackupMailBox set, and kept so that
        /// returning to it later does not rebuild it or refetch folders.
        /// </summary>
        private Office365Backup.View.AddImpersonatedUsers m_ObjAddImpersonUser = null;
        /// <summary>
        /// Created lazily on the first forward move into restore mode and reused afterwards, with
        /// credentials refreshed on every move.
        /// </summary>
        private Office365Backup.View.RestorationOption m_ObjRestore = null;
        private Office365Backup.View.SysLoginScreen m_objSysloginScreen = null;
        /// <summary>
        /// Modal busy indicator shown during folder loading when not impersonating; the worker's
        /// completion handler closes it.
        /// </summary>
        private Office365Backup.View.ProgressImage m_ObjProgressImage = null;
        /// <summary>
        /// Started only once, together with the first creation of the user-selection view, and also
        /// read inside its own handlers to report progress and check IsBusy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bg_Filltreeview;
        /// <summary>
        /// Set only when the login control reports a successful sign-in, and passed to the
        /// presenter for the folder fetch.
        /// </summary>
        private ExchangeService m_ObjExchService = null;
        private Office365Backup.View.O365Options m_Objo365OPtion = null;
        /// <summary>
        /// Returned by m_sysloginForm_eveClose; set to true only after a Yes answer in
        /// SysMainForm_FormClosing, right before the process is killed.
        /// </summary>
        private bool m_CloseApp = false;
        /// <summary>
        /// Copied from the login control's close flag on successful sign-in; together with a
        /// non-null service it decides whether the options control receives the credentials.
        /// </summary>
        private bool m_bIsAuthenticated = false;
        #endregion

        /// <summary>
        /// Adds extended window styles to whatever the base form requests, so the flags take effect
        /// when the window handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // WS_EX_COMPOSITED
                // A second extended style bit is OR-ed in the same way, leaving the base flags
                // intact.
                cp.ExStyle |= 0x00080000;
                return cp;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SysMainForm(string p_LiceType,string p_actCode)
        {
            // Must run first so that panel_main and the designer's event wiring exist before
            // anything below touches the form.
            InitializeComponent();

            // The resource manager is static and shared, so it is built only by the first form
            // instance that finds it missing.
            if (Common.CommonClass.m_objClassResourceManager == null)
            {
                Common.CommonClass.m_objClassResourceManager = new SYSLocalLibrary.ClassResourceManager((GetType().Namespace + ".Office365Backup"), System.Reflection.Assembly.GetAssembly(typeof(SysMainForm)));
            }

            // The comparison is case-insensitive, so "demo", "Demo" and "DEMO" all select demo
            // mode. A null license type would throw here, outside any try block.
            if (p_LiceType.ToUpper() == "DEMO")
            {
                MessageClass.DemoVersion = true;
            }
            else if (p_LiceType.ToUpper() == "FULL")
            {
                MessageClass.DemoVersion = false;
                // Only a full license with this exact activation code triggers the
                // registered-license alert; any other code switches to full mode silently.
                if (Convert.ToString(p_actCode) == "101")
                {
                    MessageClass.ShowAlert(MessageClass.CompanyName + " " + MessageClass.ProductName, CommonClass.MESSAGE_LICENSE_REGISTERED, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                }
            }
            else
            {
                // An unknown license type falls back to demo mode. The early return skips
                // presenter creation and title setup, so the presenter stays null for the rest of
                // the session.
                MessageClass.DemoVersion = true;
                MessageClass.ShowAlert(MessageClass.CompanyName + " " + MessageClass.ProductName, CommonClass.INVALID_LICENSE, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                return;
            }

            // The presenter gets this form as its view and must be initialised before any view
            // that uses it is shown.
            m_ObjSysMainformPresenter = new SysMainformPresenter(this);
            m_ObjSysMainformPresenter.Init();

            // Text and TitleText are both set, so the window caption and the form's title bar show
            // the same string ending in Demo or Full.
            if (MessageClass.DemoVersion)
            {
                this.Text = MessageClass.CompanyName + " " + MessageClass.ProductName + " " + MessageClass.version + " Demo";
                this.TitleText = MessageClass.CompanyName + " " + MessageClass.ProductName + " " + MessageClass.version + " Demo";
            }
            else
            {
                this.Text = MessageClass.CompanyName + " " + MessageClass.ProductName + " " + MessageClass.version + " Full";
                this.TitleText = MessageClass.CompanyName + " " + MessageClass.ProductName + " " + MessageClass.version + " Full";
            }

            // The help button is labelled Buy in the designer, so it is hidden once a full license
            // is active.
            if (MessageClass.DemoVersion == false)
            {
                this.HelpButtonVisible = false;
            }
        }

        /// <summary>
        /// Event Fire when the main form is load.
        /// Options control is added to the panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SysMainForm_Load(object sender, EventArgs e)
        {
            const string FUN_NAME = "SysMainForm_Load";

            try
            {
                this.CenterToParent();
                // The null check keeps a single options control and a single subscription to its
                // next event, even if Load runs again.
                if (m_Objo365OPtion == null)
                {
                    m_Objo365OPtion = new Office365Backup.View.O365Options();
                    m_Objo365OPtion.eve_LoadNextControl += new Office365Backup.View.O365Options.LoadNextControl(m_Objo365OPtion_eve_LoadNextControl);
                }
                m_Objo365OPtion.Dock = DockStyle.Fill;
                panel_main.Controls.Add(m_Objo365OPtion);
                
                //Fill Connect Screens content
                m_ObjLoginFormControl = new Office365Backup.View.LoginFormControl();
                m_ObjLoginFormControl.Dock = DockStyle.Fill;
                m_ObjLoginFormControl.Visible = true;

                // Removing the handler before adding it prevents a duplicate subscription, so the
                // close event is handled once per sign-in attempt.
                m_ObjLoginFormControl.eveCloseLoginControl -= new Office365Backup.View.LoginFormControl.CloseLoginControl(m_ObjLoginFormControl_eveCloseLoginControl);
                m_ObjLoginFormControl.eveCloseLoginControl += new Office365Backup.View.LoginFormControl.CloseLoginControl(m_ObjLoginFormControl_eveCloseLoginControl);

                // Reads the configuration file of the named executable in the startup folder, not
                // necessarily that of the running process.
                Configuration config = ConfigurationManager.OpenExeConfiguration(System.IO.Path.Combine(Application.StartupPath, "QuavaDex.exe"));

                // A missing IsFirstRun key makes this lookup throw; the catch below logs it, and
                // the login control built above still exists.
                string FirstRun = config.AppSettings.Settings["IsFirstRun"].Value.ToString();

                // The case-sensitive match works like this: "TRUE" is rewritten to "False" and no
                // screen is shown. On the next launch "False" does not match, so SysLoginScreen
                // opens modally. A stored value of "True" would also open it.
                if (FirstRun == "TRUE")
                {
                    config.AppSettings.Settings["IsFirstRun"].Value = "False";
                    config.Save();
                   
                }
                else
                {
                    m_objSysloginScreen = new Office365Backup.View.SysLoginScreen();
                    // ShowDialog blocks Load until that screen closes, so the form is not shown
                    // before then.
                    m_objSysloginScreen.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// Event raised when user choose Export button
        /// </summary>
        private void m_Objo365OPtion_eve_LoadNextControl()
        {
            const string FUN_NAME = "m_Objo365OPtion_eve_LoadNextControl";

            try
            {
                // The panel holds one view at a time; the options control is removed but kept in
                // its field for the back events to re-add.
                panel_main.Controls.Remove(m_Objo365OPtion);
                
                if (MessageClass.IsBackupMailBox)
                {
                    // The worker is created and started only here, so the folder fetch happens
                    // once per session, on the first visit to this view.
                    if (m_ObjAddImpersonUser == null)
                    {
                        m_ObjAddImpersonUser = new Office365Backup.View.AddImpersonatedUsers();
                        m_ObjAddImpersonUser.eveLoadPreviousView -= new Office365Backup.View.AddImpersonatedUsers.LoadPreviousView(m_ObjAddImpersonUser_eveLoadPreviousView);
                        m_ObjAddImpersonUser.eveLoadPreviousView += new Office365Backup.View.AddImpersonatedUsers.LoadPreviousView(m_ObjAddImpersonUser_eveLoadPreviousView);

                        bg_Filltreeview = new System.ComponentModel.BackgroundWorker();
                        bg_Filltreeview.WorkerReportsProgress = true;
                        bg_Filltreeview.DoWork += new System.ComponentModel.DoWorkEventHandler(bg_Filltreeview_DoWork);
                        bg_Filltreeview.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bg_Filltreeview_RunWorkerCompleted);
                        bg_Filltreeview.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bg_Filltreeview_ProgressChanged);
                        // The worker runs DoWork on a pool thread; its progress and completion
                        // handlers come back on the UI thread, because the worker was started from
                        // it.
                        bg_Filltreeview.RunWorkerAsync();

                    }

                    m_ObjAddImpersonUser.Dock = DockStyle.Fill;

                    // With app impersonation the signed-in account is treated as the admin.
                    // Otherwise it is the mailbox user, and the label shows that user ID.
                    if (MessageClass.AppImpersonation)
                        m_ObjAddImpersonUser.m_adminID = m_ObjLoginFormControl.m_UserName;
                    else
                    {
                        m_ObjAddImpersonUser.m_userID = m_ObjLoginFormControl.m_UserName;
                        m_ObjAddImpersonUser.lbl_MailboxName.Text = "User ID : " + m_ObjLoginFormControl.m_UserName;
                    }

                    // Credentials are copied on every forward move, so a later sign-in with
                    // different details reaches the view even though it is reused.
                    m_ObjAddImpersonUser.m_password = m_ObjLoginFormControl.m_Password;

                    panel_main.Controls.Add(m_ObjAddImpersonUser);
                }
                else
                {
                    if (m_ObjRestore == null)
                        m_ObjRestore = new Office365Backup.View.RestorationOption();

                    m_ObjRestore.Dock = DockStyle.Fill;
                    // Hands the shared presenter to the restore view; after an invalid license
                    // this is null.
                    m_ObjRestore.m_ObjSysMainPresneter = m_ObjSysMainformPresenter;
                    // The handler is removed and then added on each visit, because this block runs
                    // every time, unlike the one-time subscription for the user-selection view.
                    m_ObjRestore.eveLoadPreviousView -= new Office365Backup.View.RestorationOption.LoadPreviousView(m_ObjRestore_eveLoadPreviousView);
                    m_ObjRestore.eveLoadPreviousView += new Office365Backup.View.RestorationOption.LoadPreviousView(m_ObjRestore_eveLoadPreviousView);

                    if (MessageClass.AppImpersonation)
                    {
                        m_ObjRestore.m_adminID = m_ObjLoginFormControl.m_UserName;
                    }
                    else
                    {
                        m_ObjRestore.m_userID = m_ObjLoginFormControl.m_UserName;
                    }

                    m_ObjRestore.m_password = m_ObjLoginFormControl.m_Password;

                    panel_main.Controls.Add(m_ObjRestore);
                }

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }

        }

        /// <summary>
        /// Back to the options control from the restore view.
        /// </summary>
        private void m_ObjRestore_eveLoadPreviousView()
        {
            const string FUN_NAME = "m_ObjRestore_eveLoadPreviousView";
            
            try
            {
                // Only the restore view is removed, and the same options control instance comes
                // back with its previous state.
                panel_main.Controls.Remove(m_ObjRestore);
                panel_main.Controls.Add(m_Objo365OPtion);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// Back to initial controls. Clean up the panel first.
        /// It sham like a form.
        /// </summary>
        private void m_ObjAddImpersonUser_eveLoadPreviousView()
        {
            const string FUN_NAME = "m_ObjAddImpersonUser_eveLoadPreviousView";
            
            try
            {
                // Only the user-selection view is removed; its folder tree and fields stay in
                // memory for the next forward move.
                panel_main.Controls.Remove(m_ObjAddImpersonUser);
                panel_main.Controls.Add(m_Objo365OPtion);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// Login form has been closed, checks whether it's authenticated or not.
        /// </summary>
        /// <param name="p_bClose"></param>
        /// <param name="p_ExchService"></param>
        private void m_ObjLoginFormControl_eveCloseLoginControl(bool p_bClose,ExchangeService p_ExchService)
        {
            const string FUN_NAME = "m_ObjLoginFormControl_eveCloseLoginControl";
            
            try
            {
                // Checks the shared authentication flag first; the p_bClose argument decides what
                // happens in each branch.
                if (!MessageClass.IsAuthenticated)
                {
                   
                    // When sign-in has not succeeded and the control did not request a plain
                    // close, the user is asked whether to quit the application.
                    if (!p_bClose)
                    {
                        SysMainForm_FormClosing(this, new FormClosingEventArgs(CloseReason.UserClosing, false)); // Mono ignores Close() while the modal sign-in window is open
                    }
                }
                else
                {
                    // On success the flag and service are stored before the sign-in window closes,
                    // so bg_ProcessLogin_RunWorkerCompleted sees them once ShowDialog returns.
                    m_bIsAuthenticated = p_bClose;
                    m_ObjExchService = p_ExchService;
                    m_sysloginForm.Close();
                    // Pumps pending messages so the sign-in window's close is processed right
                    // away.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// To conduct the login process.
        /// Background worker is created for login process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SysMainForm_Shown(object sender, EventArgs e)
        {
            const string FUN_NAME = "SysMainForm_Shown";

            try
            {
                // A new local worker is made for each Shown event; it is not kept in a field.
                System.ComponentModel.BackgroundWorker bg_Login = new System.ComponentModel.BackgroundWorker();
                bg_Login.DoWork += new System.ComponentModel.DoWorkEventHandler(bg_ProcessLogin_DoWork);
                bg_Login.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bg_ProcessLogin_ProgressChanged);
                bg_Login.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bg_ProcessLogin_RunWorkerCompleted);
                // DoWork is empty, so the worker finishes at once and its completion handler opens
                // the sign-in dialog on the UI thread after this handler has returned.
                bg_Login.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// Completion of background worker - Login process is completed,
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bg_ProcessLogin_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            const string strFunctionName = "bg_ProcessLogin_RunWorkerCompleted";

            try
            {
                // A fresh sign-in window is made each time, and the shared login control from Load
                // is placed inside it.
                m_sysloginForm = new Office365Backup.View.SysLoginWindowForm();
                m_sysloginForm.eveClose += new Office365Backup.View.SysLoginWindowForm.CloseAppplication(m_sysloginForm_eveClose);
                m_sysloginForm.Controls.Add(m_ObjLoginFormControl);
                m_sysloginForm.m_objSysMainForm = this;
                // ShowDialog blocks here until the window closes; the close handlers set
                // m_bIsAuthenticated and m_ObjExchService before that happens.
                m_sysloginForm.ShowDialog();
                // The options control receives the credentials only when both the authenticated
                // flag and a service are present; otherwise it keeps its previous values.
                if (m_bIsAuthenticated && m_ObjExchService != null)
                {
                    m_Objo365OPtion.m_UserID = m_ObjLoginFormControl.m_UserName;
                    m_Objo365OPtion.m_Password = m_ObjLoginFormControl.m_Password;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", strFunctionName, ex);
            }
        }

        /// <summary>
        /// Fire when the login form is close.
        /// It checks weather we continue by using anonymous connection it's over.
        /// </summary>
        /// <param name="p_Close"></param>
        private bool m_sysloginForm_eveClose(bool p_Close)
        {
            try
            {
                // Closes the sign-in window only when the user is authenticated and a close was
                // requested. Every other case goes to the quit confirmation.
                if (MessageClass.IsAuthenticated && p_Close)
                {
                    m_sysloginForm.Close();
                }
                else
                    SysMainForm_FormClosing(this, new FormClosingEventArgs(CloseReason.UserClosing, false)); // Mono ignores Close() while the modal sign-in window is open
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", "m_sysloginForm_eveClose", ex);
            }
            // The handler kills the process after a Yes answer, so a return here normally carries
            // the value left after a No.
            return m_CloseApp;
        }

        /// <summary>
        /// Event Fire when the change the contents progessbar value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bg_Filltreeview_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            const string FUN_NAME = "bg_Filltreeview_ProgressChanged";
            try
            {
                // Chooses which controls of the current view to show. Each lookup is by name
                // across all nested children, and obj[0] throws when a name is not found, which
                // sends control to the catch and skips the remaining steps.
                if (MessageClass.IsBackupMailBox)
                {
                    // Impersonation layout: the folder tree is hidden, and the search box, CSV
                    // path controls and users grid are shown, with the grid filling its container
                    // under the caption Select Users.
                    if (MessageClass.AppImpersonation)
                    {
                        Control[] obj = m_ObjAddImpersonUser.Controls.Find("grpBox_tree", true);
                        obj[0].Visible = false;
                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("txtboxSearch", true);
                        obj[0].Visible = true;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("grpBox_select", true);
                        ((GroupBox)obj[0]).Text = "Select Users";
                        ((GroupBox)obj[0]).Visible = true;


                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("trView_Folders", true);
                        ((TreeView)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("lbl_CSVpath", true);
                        ((Label)obj[0]).Visible = true;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("txtBoxCSV", true);
                        ((TextBox)obj[0]).Visible = true;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("btn_BrowseCSV", true);
                        ((Button)obj[0]).Visible = true;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("dgView_Users", true);
                        ((DataGridView)obj[0]).Dock = DockStyle.Fill;
                        ((DataGridView)obj[0]).Visible = true;
                        obj = null;
                    }
                    else
                    {
                        // Single-mailbox layout: the selection group is moved to (22, 55) and
                        // given the caption Select Folders. The CSV and search controls and the
                        // users grid are hidden, and the folder tree is shown collapsed.
                        Control[] obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("grpBox_select", true);
                        Point obj1 = new Point(22, 55);
                        ((GroupBox)obj[0]).Location = obj1;
                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("txtboxSearch", true);
                        ((TextBox)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("lbl_CSVpath", true);
                        ((Label)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("txtBoxCSV", true);
                        ((TextBox)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("btn_BrowseCSV", true);
                        ((Button)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("grpBox_tree", true);
                        ((GroupBox)obj[0]).Visible = true;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("grpBox_select", true);
                        ((GroupBox)obj[0]).Text = "Select Folders";
                        ((GroupBox)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("dgView_Users", true);
                        ((DataGridView)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjAddImpersonUser.Controls.Find("trView_Folders", true);
                        ((TreeView)obj[0]).Dock = DockStyle.None;
                        ((TreeView)obj[0]).Visible = true;
                        ((TreeView)obj[0]).CollapseAll();
                    }
                    // Pumps messages so the new layout is painted before the modal progress image
                    // appears.
                    Application.DoEvents();
                    // The progress image is shown only for the folder fetch, while the worker is
                    // still running. Its ShowDialog runs a nested message loop, which lets the
                    // completion handler close it.
                    if (!MessageClass.AppImpersonation && bg_Filltreeview.IsBusy)
                    {
                        m_ObjProgressImage = new Office365Backup.View.ProgressImage();
                        m_ObjProgressImage.ShowDialog();
                    }
                }
                else
                {

                    // Restore-view layout, switched the same way. This handler is only wired to
                    // the worker started for the user-selection view.
                    if (MessageClass.AppImpersonation)
                    {
                        Control[] obj = null;
                        obj = m_ObjRestore.Controls.Find("dgView_PST", true);
                        ((DataGridView)obj[0]).Visible = true;
                        obj = null;
                        obj = m_ObjRestore.Controls.Find("trView_Folders", true);
                        ((TreeView)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjRestore.Controls.Find("chkBox_CSV", true);
                        ((DataGridView)obj[0]).Visible = true;

                        obj = null;
                        obj = m_ObjRestore.Controls.Find("linkLabel1", true);
                        ((TreeView)obj[0]).Visible = true;

                        obj = null;
                    }
                    else
                    {
                        Control[] obj = null;
                        obj = m_ObjRestore.Controls.Find("trView_Folders", true);
                        ((DataGridView)obj[0]).Visible = true;
                        obj = null;
                        obj = m_ObjRestore.Controls.Find("dgView_PST", true);
                        ((TreeView)obj[0]).Visible = false;
                        obj = null;
                        obj = m_ObjRestore.Controls.Find("chkBox_CSV", true);
                        ((DataGridView)obj[0]).Visible = false;

                        obj = null;
                        obj = m_ObjRestore.Controls.Find("linkLabel1", true);
                        ((TreeView)obj[0]).Visible = false;

                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// Background worker completed - fills the folder tree and closes the progress image.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bg_Filltreeview_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            const string FUN_NAME = "bg_Filltreeview_RunWorkerCompleted";
            try
            {
                
                // Runs on the UI thread after DoWork ends. Only the single-mailbox case fills the
                // tree, through the presenter, from what GetMailboxFolders gathered.
                if (MessageClass.IsBackupMailBox)
                {
                    if (MessageClass.AppImpersonation)
                    {
                    }
                    else
                    {
                        // The presenter takes an object by reference, so the view is boxed into a
                        // local variable before the call.
                        object obj = (object)m_ObjAddImpersonUser;
                        m_ObjSysMainformPresenter.FillupTreeview(ref obj);
                    }
                    // Null-checked because the progress image exists only if the progress handler
                    // opened it.
                    if (m_ObjProgressImage != null)
                        m_ObjProgressImage.Close();
                }
                else
                {
                    if (MessageClass.AppImpersonation)
                    {
                        // Searches this form's whole control tree; obj[0] throws into the catch if
                        // no control with that name exists.
                        Control[] obj = this.Controls.Find("dgView_PST", true);
                        DataGridView dgView = (DataGridView)obj[0];
                    }
                    else
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        /// <summary>
        /// Background worker job start, fetch mailbox folders. And first rending purpose also.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bg_Filltreeview_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            const string FUN_NAME = "bg_Filltreeview_DoWork";
            try
            {
                if (MessageClass.IsBackupMailBox)
                {
                    // Credentials are read from the login control on the worker thread, after the
                    // forward move has copied them into the view.
                    string strUserName = m_ObjLoginFormControl.m_UserName;
                    string strPassword = m_ObjLoginFormControl.m_Password;

                    // Reports 0 before any fetch, so the UI-thread layout switch and progress
                    // image appear while the fetch runs.
                    bg_Filltreeview.ReportProgress(0);

                    if (MessageClass.AppImpersonation)
                    {
                        // Impersonation mode fetches nothing here and only waits one second before
                        // the worker completes.
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                    {
                        // The presenter fetches the mailbox folders with the stored credentials
                        // and service. The view field is passed by reference, so the presenter can
                        // act on the same instance the UI holds.
                        m_ObjSysMainformPresenter.GetMailboxFolders(strUserName, strPassword, m_ObjExchService, ref m_ObjAddImpersonUser);
                    }
                }
                else
                {
                }
            }

            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", FUN_NAME, ex);
            }
        }

        private void panel_main_Paint(object sender, PaintEventArgs e)
        {
        }

        private void bg_ProcessLogin_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// The empty DoWork makes the login worker complete at once; it exists so that
        /// bg_ProcessLogin_RunWorkerCompleted runs after Shown.
        /// </summary>
        private void bg_ProcessLogin_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            const string strFunctionName = "bg_ProcessLogin_DoWork";

            try
            {
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", strFunctionName, ex);
            }
        }

        /// <summary>
        /// Wired to FormClosing, and also called directly from the sign-in close paths, which pass
        /// their own argument objects.
        /// </summary>
        internal void SysMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A Yes answer sets m_CloseApp and kills the current process at once, so no
                // further closing events or cleanup run.
                if (System.Windows.Forms.DialogResult.Yes == MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_CLOSE_APPLICATION, MessageClass.Choice.YESNO, MessageClass.IconType.QUESTION))
                {
                    m_CloseApp = true;
                    Process cloase = Process.GetCurrentProcess();
                    cloase.Kill();
                }
                else
                {
                    // On No, Cancel keeps the form open when this runs from a real closing event.
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", "SysMainForm_FormClosing", ex);
            }
        }

        private void SysMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void SysMainForm_HelpButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Opens the ordering page for the button labelled Buy, which is visible only in
                // demo mode.
                MessageClass.OpenLink("http://www.vendor.example/office365-backup/order-now.html");
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", "SysMainForm_HelpButtonClick", ex);
            }
        }

        private void SysMainForm_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }

        private void SysMainForm_SettingsButtonClick(object sender, EventArgs e)
        {
            try
            {
                AboutUs objSysAboutUs = new AboutUs();
                AboutUsParams objAboutUs = new AboutUsParams();
                objAboutUs.ProductName = MessageClass.CompanyName + " " + MessageClass.ProductName;
                // Each ampersand is doubled so Windows Forms labels show it literally instead of
                // treating it as a mnemonic prefix.
                objAboutUs.ProductName = objAboutUs.ProductName.Replace("&", "&&");
                objAboutUs.ProductVersion = MessageClass.ProductVersion;
                objAboutUs.ProductWebSite = "http://www.vendor.example/office365-backup/";
                objAboutUs.CompanyName = MessageClass.CompanyName;
                // A fixed year is passed to the About dialog as a string.
                Int16 year = 2016;
                objAboutUs.Year =year.ToString();

                objSysAboutUs.SetFields(objAboutUs);
                // The About dialog is modal and blocks the main form until it closes.
                objSysAboutUs.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", "SysMainForm_SettingsButtonClick", ex);
            }
        }

        private void SysMainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {

        }
    }

}
