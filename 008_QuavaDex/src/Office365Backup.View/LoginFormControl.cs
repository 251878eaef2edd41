/*
 * Runs the sign-in panel for an Exchange Web Services account: the Sign in button checks the user
 * name and password boxes against their placeholder text, then starts a BackgroundWorker that asks
 * SysLoginPresenter to validate the account off the UI thread. The worker reports progress once to
 * show the busy image and lock the inputs, and the presenter's failure events are sent back to the
 * UI thread to show an error. On completion the ResultObject decides the outcome: success sets
 * MessageClass.IsAuthenticated and raises eveCloseLoginControl with the service, while failure
 * unlocks the inputs for another try. The impersonation check box sets a shared MessageClass flag
 * and swaps the hint text shown under the inputs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Common;
using Office365Backup.Presenter;
using System.Resources;
using Load_Message;
using Load_MessageOperations;

namespace Office365Backup.View
{
    public partial class LoginFormControl : UserControl
    {
        #region [ Declarations ]

        /// <summary>
        /// Raised on success with true and the validated ExchangeService, and by the close button
        /// with false and null, so subscribers must handle a null service.
        /// </summary>
        public delegate void CloseLoginControl(bool p_bCloseAll, ExchangeService p_ExchService);
        internal bool m_Isclose = false;
        /// <summary>
        /// Filled on the worker thread through Invoke just before validation; the user name is
        /// trimmed, the password is taken as typed.
        /// </summary>
        public string m_UserName = null;
        public string m_Password = null;

        /// <summary>
        /// Signature used to marshal Invalidlogin onto the UI thread from presenter callbacks
        /// raised on the worker thread.
        /// </summary>
        public delegate void InvalidCredentials();

        public event CloseLoginControl eveCloseLoginControl;

        /// <summary>
        /// Carries the worker's outcome to RunWorkerCompleted; a freshly built instance means
        /// failure, with isValidate false and null service and folder map, which is what DoWork
        /// stores when validation throws.
        /// </summary>
        internal class ResultObject
        {
            internal ExchangeService objExchangeService = null;
            internal bool isValidate = false;
            internal Dictionary<string, string> foldlderPaths = null;
        }

        #endregion

        #region [ Constructor ]

        public LoginFormControl()
        {
            InitializeComponent();
            this.panel_login.BackColor = Color.White;
            this.panel_Loginheader.BackColor = Color.White;
            this.IsInputKey(Keys.Tab);
            // The shared resource manager is set here because every message shown by the handlers
            // below is read through it.
            CommonClass.m_objClassResourceManager = CommonClass.GetResourceManager();
        }

        #endregion

        #region [ Events ]

        /// <summary>
        /// Disables the button at once so a second click cannot start another run; each early
        /// return re-enables it, and otherwise RunWorkerCompleted does on failure.
        /// </summary>
        private void buttonX_Login_Click(object sender, EventArgs e)
        {
            try
            {
                this.buttonX_Login.Enabled = false;
                // Placeholder text counts as empty and the check is case-insensitive, so typing
                // "user name" is rejected just like the untouched default "User Name".
                if ((this.textBox_username.Text == "") || (this.textBox_username.Text.ToUpper() == "USER NAME"))
                {
                    if (!this.lblX_ErrorMSG.Visible)
                        this.lblX_ErrorMSG.Visible = true;

                    if (!this.pictBox_Error.Visible)
                        this.pictBox_Error.Visible = true;

                    this.lblX_ErrorMSG.ForeColor = Color.Red;

                    // With impersonation on, the hint label shares the same spot as the error
                    // label, so it is hidden before the admin-specific message is shown.
                    if (this.chkBox_Impersonation.Checked)
                    {
                        lbl_UserImpersonationMsg.Visible = false;
                        lblX_ErrorMSG.Text = CommonClass.m_objClassResourceManager.GetString("MESSAGE_PROVIDE_ADMINUSERNAME", AppSettings.AppLanguage);
                    }
                    else
                    {
                        this.lblX_ErrorMSG.Text = CommonClass.m_objClassResourceManager.GetString("MESSAGE_PROVIDE_USERNAME", AppSettings.AppLanguage);
                    }
                    this.buttonX_Login.Enabled = true;
                    return;
                }
                if ((this.textBox_Password.Text == "") || (this.textBox_Password.Text.ToUpper() == "PASSWORD"))
                {
                    if (lbl_UserImpersonationMsg.Visible)
                        lbl_UserImpersonationMsg.Visible = false;

                    if (!this.lblX_ErrorMSG.Visible)
                        this.lblX_ErrorMSG.Visible = true;

                    if (!this.pictBox_Error.Visible)
                        this.pictBox_Error.Visible = true;

                    this.lblX_ErrorMSG.Text = CommonClass.m_objClassResourceManager.GetString("MESSAGE_PROVIDE_PASSWORD", AppSettings.AppLanguage);
                    this.buttonX_Login.Enabled = true;
                    return;
                }

                // Both inputs passed, so any error left from an earlier attempt is cleared before
                // the worker starts.
                if (lblX_ErrorMSG.Visible)
                    lblX_ErrorMSG.Visible = false;

                if (pictBox_Error.Visible)
                    pictBox_Error.Visible = false;

                bool m_D = false;

                if (bgWorker_Login == null)
                {
                    bgWorker_Login = new BackgroundWorker();
                }
                // Removing each handler before adding it leaves exactly one subscription per event
                // however many times the button is clicked, including the DoWork handler already
                // wired in InitializeComponent.
                bgWorker_Login.DoWork -= new DoWorkEventHandler(bgWorker_Login_DoWork);
                bgWorker_Login.ProgressChanged -= new ProgressChangedEventHandler(bgWorker_Login_ProgressChanged);
                bgWorker_Login.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgWorker_Login_RunWorkerCompleted);

                bgWorker_Login.DoWork += new DoWorkEventHandler(bgWorker_Login_DoWork);
                bgWorker_Login.ProgressChanged += new ProgressChangedEventHandler(bgWorker_Login_ProgressChanged);
                bgWorker_Login.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_Login_RunWorkerCompleted);

                // Must be set before RunWorkerAsync, or the ReportProgress call in DoWork throws.
                bgWorker_Login.WorkerReportsProgress = true;
                // The boolean goes to DoWork as e.Argument, where it is read back as p_bCloseAll.
                bgWorker_Login.RunWorkerAsync(m_D);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "buttonX_Login_Click", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "buttonX_Login_Click", ex.StackTrace);

            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork; it relies on e.Result always being a ResultObject,
        /// which DoWork sets on both its success and catch paths.
        /// </summary>
        private void bgWorker_Login_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.pictBox_Process.Visible)
                    this.pictBox_Process.Visible = false;

                bool m_IsSuccess = false;
                ExchangeService m_exchService = null;
                Dictionary<string, string> m_Foldlderpath = null;
                ResultObject obj = (ResultObject)e.Result;
                m_IsSuccess = obj.isValidate;
                m_exchService = obj.objExchangeService;
                m_Foldlderpath = obj.foldlderPaths;
                // On success the inputs stay disabled, since the control is expected to be closed
                // by the eveCloseLoginControl subscriber.
                if (m_IsSuccess)
                {
                    MessageClass.IsAuthenticated = true;

                    if (eveCloseLoginControl != null)
                        eveCloseLoginControl(m_IsSuccess, m_exchService);
                }
                else
                {
                    // Undoes the locking done in ProgressChanged and the button disable from the
                    // click, so the user can correct the credentials and retry.
                    this.textBox_Password.Enabled = true;
                    this.textBox_username.Enabled = true;
                    this.chkBox_Impersonation.Enabled = true;
                    this.buttonX_Login.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "bgWorker_Login_RunWorkerCompleted", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "bgWorker_Login_RunWorkerCompleted", ex.StackTrace);
            }
        }

        /// <summary>
        /// Called once per run, through ReportProgress(0) at the start of DoWork, to show the busy
        /// image and freeze the inputs while validation is running.
        /// </summary>
        private void bgWorker_Login_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (!this.pictBox_Process.Visible)
                    this.pictBox_Process.Visible = true;

                this.textBox_Password.Enabled = false;
                this.textBox_username.Enabled = false;
                this.chkBox_Impersonation.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "bgWorker_Login_ProgressChanged", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "bgWorker_Login_ProgressChanged", ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the placeholder on the first click so the user types into an empty box; real text
        /// is left alone.
        /// </summary>
        private void textBox_username_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.textBox_username.Text.ToUpper() == "USER NAME")
                    this.textBox_username.Text = "";
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "textBox_username_MouseClick", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "textBox_username_MouseClick", ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the placeholder and turns on masking, so the placeholder is shown plainly but
        /// anything typed is hidden.
        /// </summary>
        private void textBox_Password_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.textBox_Password.Text.ToUpper() == "PASSWORD")
                    this.textBox_Password.Text = "";

                if (this.textBox_Password.PasswordChar != '*')
                    this.textBox_Password.PasswordChar = '*';
            }
            catch (Exception)
            {
            }
        }

        private void textBox_Password_Validated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Puts the placeholder back when the box is left empty; ToUpper of an empty string is
        /// still empty, so this is a plain emptiness test.
        /// </summary>
        private void textBox_username_Leave(object sender, EventArgs e)
        {
            try
            {
                if (this.textBox_username.Text.ToUpper() == "")
                    this.textBox_username.Text = "User Name";
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "textBox_username_Leave", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "textBox_username_Leave", ex.StackTrace);
            }
        }

        /// <summary>
        /// MessageClass.AppImpersonation is a shared flag, so the choice made here is visible to
        /// other code, including the presenter's validation.
        /// </summary>
        private void checkBoxX1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.chkBox_Impersonation.Checked)
                {
                    MessageClass.AppImpersonation = true;
                    
                    if (lblX_ErrorMSG.Visible)
                        lblX_ErrorMSG.Visible = false;

                    if (pictBox_Error.Visible)
                        pictBox_Error.Visible = false;

                    this.lbl_UserImpersonationMsg.Text = CommonClass.m_objClassResourceManager.GetString("MESSAGE_PROVIDE_ADMINUSERPASS", AppSettings.AppLanguage);
                    this.lbl_UserImpersonationMsg.Visible = true;
                }
                else
                {
                    MessageClass.AppImpersonation = false;
                    this.lbl_UserImpersonationMsg.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "checkBoxX1_CheckedChanged", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "checkBoxX1_CheckedChanged", ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on a pool thread, so controls are read only inside Invoke and all UI feedback goes
        /// through ProgressChanged, the Invoke calls in the presenter handlers, or
        /// RunWorkerCompleted.
        /// </summary>
        private void bgWorker_Login_DoWork(object sender, DoWorkEventArgs e)
        {
            bool p_bCloseAll = (bool)e.Argument;
            try
            {
                //attach the events to catch the error
                Dictionary<string, string> m_foldlderpath = null;
                ExchangeService m_exchService = null;
                bgWorker_Login.ReportProgress(0);
                SysLoginPresenter loginPendingOperation = new SysLoginPresenter();
                // A new presenter is built on every run, so it starts with no subscribers and
                // these removals leave it with one handler per event.
                loginPendingOperation.eveInvalidCredentialsEvent -= new SysLoginPresenter.InvalidCredentials(f_ObjLoginPresenter_eveInvalidCredentialsEvent);
                loginPendingOperation.eveLoginFailureEvent -= new SysLoginPresenter.LoginFailure(f_ObjLoginPresenter_eveLoginFailureEvent);
                loginPendingOperation.eveUserNotFoundEvent -= new SysLoginPresenter.UserNotFound(f_ObjLoginPresenter_eveUserNotFoundEvent);

                loginPendingOperation.eveInvalidCredentialsEvent += new SysLoginPresenter.InvalidCredentials(f_ObjLoginPresenter_eveInvalidCredentialsEvent);
                loginPendingOperation.eveLoginFailureEvent += new SysLoginPresenter.LoginFailure(f_ObjLoginPresenter_eveLoginFailureEvent);
                loginPendingOperation.eveUserNotFoundEvent += new SysLoginPresenter.UserNotFound(f_ObjLoginPresenter_eveUserNotFoundEvent);

                // Invoke blocks until the UI thread has copied both texts into the fields, so the
                // values passed to validation are the ones present when the run started.
                this.Invoke((MethodInvoker)delegate
                {
                    m_UserName = textBox_username.Text.Trim();
                    m_Password = textBox_Password.Text;
                });
               
                ResultObject objResult = new ResultObject();
                // Any presenter failure event raised inside this call reaches the handlers below
                // on this worker thread, before the result is returned.
                objResult.isValidate = loginPendingOperation.validateuseraccount(this.m_UserName, this.m_Password, out m_exchService, out m_foldlderpath);
               
                objResult.objExchangeService = m_exchService;
                objResult.foldlderPaths = m_foldlderpath;
                e.Result = objResult;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "bgWorker_Login_DoWork", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "bgWorker_Login_DoWork", ex.StackTrace);
                // An exception leaves e.Result as a default ResultObject, so RunWorkerCompleted
                // follows its failure branch and re-enables the inputs.
                e.Result = new ResultObject();
            }
        }

        /// <summary>
        /// All three presenter failure events lead to the same generic message; the user id
        /// argument is not shown.
        /// </summary>
        private void f_ObjLoginPresenter_eveUserNotFoundEvent(string office365UserId)
        {
            try
            {
                // Invoke waits for Invalidlogin to finish on the UI thread before the presenter
                // goes on.
                this.Invoke(new InvalidCredentials(Invalidlogin));
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "f_ObjLoginPresenter_eveUserNotFoundEvent", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "f_ObjLoginPresenter_eveUserNotFoundEvent", ex.StackTrace);
            }
        }

        private void f_ObjLoginPresenter_eveLoginFailureEvent(string userid)
        {
            try
            {
                this.Invoke(new InvalidCredentials(Invalidlogin));
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "f_ObjLoginPresenter_eveLoginFailureEvent", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "f_ObjLoginPresenter_eveLoginFailureEvent", ex.StackTrace);
            }
        }

        private void f_ObjLoginPresenter_eveInvalidCredentialsEvent(string office365UserID)
        {
            try
            {
                this.Invoke(new InvalidCredentials(Invalidlogin));
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "f_ObjLoginPresenter_eveInvalidCredentialsEvent", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "f_ObjLoginPresenter_eveInvalidCredentialsEvent", ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the UI thread and only shows the error; re-enabling the inputs is left to
        /// RunWorkerCompleted.
        /// </summary>
        private void Invalidlogin()
        {
            try
            {
                // The text is reloaded from resources unless it already equals the literal "Failed
                // to login."
                if (this.lblX_ErrorMSG.Text != "Failed to login.")
                    this.lblX_ErrorMSG.Text = CommonClass.m_objClassResourceManager.GetString("MESSAGE_LOGIN_FAILED", AppSettings.AppLanguage);

                if (!this.lblX_ErrorMSG.Visible)
                    this.lblX_ErrorMSG.Visible = true;

                if (!this.pictBox_Error.Visible)
                    this.pictBox_Error.Visible = true;

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "Invalidlogin", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "Invalidlogin", ex.StackTrace);
            }
        }

        /// <summary>
        /// Lets the host close the panel without a login, signalled by false and a null service.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            try
            {
                if (eveCloseLoginControl != null)
                    eveCloseLoginControl(false, null);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "btn_Close_Click", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("LoginFormControl", "btn_Close_Click", ex.StackTrace);
            }
        }

        private void pictBox_Error_Click(object sender, EventArgs e)
        {

        }

        private void pictBox_Process_Click(object sender, EventArgs e)
        {

        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Moving focus to the button on hover and back to the header panel on leave keeps focus
        /// off the text boxes while the pointer is over the close button.
        /// </summary>
        private void btn_Close_MouseEnter(object sender, EventArgs e)
        {
            this.btn_Close.Focus();
        }

        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
            this.panel_Loginheader.Focus();
        }

        private void panel_login_Paint(object sender, PaintEventArgs e)
        {

        }
        #endregion

        #region [ Keyboard Events ]

        private void LoginFormControl_TabIndexChanged(object sender, EventArgs e)
        {

        }

        private void LoginFormControl_TabStopChanged(object sender, EventArgs e)
        {

        }

        private void LoginFormControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs for each key press; it clears the placeholder when the box is reached by keyboard
        /// instead of a click and makes sure masking is on before the character is shown.
        /// </summary>
        private void textBox_Password_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (this.textBox_Password.Text.ToUpper() == "PASSWORD")
                    this.textBox_Password.Text = "";

                this.textBox_Password.PasswordChar = '*';
            }
            catch (Exception)
            {
            }
        }

        private void LoginFormControl_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void LoginFormControl_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion
    }
}
