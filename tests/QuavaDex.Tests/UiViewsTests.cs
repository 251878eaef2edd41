/*
 * Drives the program's main window, sign-in control, backup and restore screens, advance settings
 * and About window by calling their private handlers through reflection. Each test gets a fresh
 * temporary folder holding an accounts file and a mailbox with an extra Inbox subfolder, and the
 * folder is published through an environment variable. The program keeps its flags and selected
 * folders in statics, so the constructor resets them and Dispose restores them, along with the
 * environment variable, before the folder is deleted. Modal alerts and dialogs would block a test,
 * so a UI-thread timer reads and closes them while the action that showed them is still running.
 * Background sign-in work finishes through the message loop, so tests pump messages until the
 * expected state appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExchangeOnlineStandIn;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using Office365Backup.View;
using SYSLocalLibrary;
using Xunit;

namespace QuavaDex.Tests
{
    /// <summary>
    /// The program's screens (jobs J1, J3, J5, J6) through its own windows and presenters, against a temporary server folder
    /// with user1's mailbox, and the rules of the sign-in window and the advance settings.
    /// </summary>
    [Collection("O365_STANDIN_ROOT")]
    public class UiViewsTests : IDisposable
    {
        /// <summary>
        /// Each account line in the accounts file reads user,password, optionally followed by a
        /// third field, as the J4 line shows.
        /// </summary>
        private const string User = "user1@contoso.test", Password = "Passw0rd1";
        /// <summary>
        /// A new test class instance is made for every test, so each test gets its own folder and
        /// cannot see another's mailbox.
        /// </summary>
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "ui_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so Dispose can put the variable back as it was; null if it was unset.
        /// </summary>
        private readonly string m_strOldRoot = Environment.GetEnvironmentVariable("O365_STANDIN_ROOT");

        public UiViewsTests()
        {
            Directory.CreateDirectory(m_strRoot);
            File.WriteAllText(Path.Combine(m_strRoot, "accounts.csv"), User + "," + Password + "\n");
            // Adds Projects under Inbox so the folder tree in J6 has a nested node to check.
            new ExchangeServer(m_strRoot).GetRoot(User).FindChild("Inbox").CreateChild("Projects", "IPF.Note");
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strRoot);
            // Alerts and labels read their texts through this static manager, so it must be set
            // before any view is built.
            CommonClass.m_objClassResourceManager = new ClassResourceManager("Office365Backup.Office365Backup", typeof(MessageClass).Assembly);
            // These flags are process-wide statics that tests change; resetting them keeps one
            // test's sign-in or restore choice from leaking into the next.
            MessageClass.IsBackupMailBox = true;
            MessageClass.IsAuthenticated = MessageClass.AppImpersonation = false;
            CommonCollection.SelectedFolders.Clear();
        }

        public void Dispose()
        {
            // DemoVersion is left true here, while the constructor does not touch it.
            MessageClass.IsBackupMailBox = MessageClass.DemoVersion = true;
            MessageClass.IsAuthenticated = false;
            CommonCollection.SelectedFolders.Clear();
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strOldRoot);
            // Recursive delete also removes the accounts file, mailbox data and any file a test
            // wrote into the folder.
            Directory.Delete(m_strRoot, true);
        }

        #region helpers
        /// <summary>Runs a view's event handler as its control's click would.</summary>
        private static void Click(object p_objView, string p_strHandler)
        {
            // The handler is found by name among non-public instance methods and gets a null
            // sender; a misspelt name makes GetMethod return null, so Invoke fails.
            p_objView.GetType().GetMethod(p_strHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p_objView, new object[] { null, EventArgs.Empty });
        }

        private static Control Find(Control p_objView, string p_strName)
        {
            // Searches all nested controls; if no control has that name, indexing [0] throws.
            return p_objView.Controls.Find(p_strName, true)[0];
        }

        /// <summary>Runs the message loop until p_funDone holds (at most 30 s); returns whether it held.</summary>
        private static bool Pump(Func<bool> p_funDone)
        {
            // Polling every 20 ms gives roughly 1,500 checks before the 30-second limit.
            DateTime l_dtEnd = DateTime.Now.AddSeconds(30);
            while (!p_funDone() && DateTime.Now < l_dtEnd)
            {
                // Processes queued messages so work that completes back on the UI thread, such as
                // a sign-in result, can run.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checked once more, so a condition that became true during the last sleep is still
            // reported as true.
            return p_funDone();
        }

        /// <summary>Runs p_action, closing every window of type TForm it shows once p_read has read it; returns what was read.</summary>
        private static List<string> CloseShown<TForm>(Action p_action, Func<TForm, IEnumerable<string>> p_read) where TForm : Form
        {
            List<string> l_lstRead = new List<string>();
            // A Windows Forms timer ticks on the UI thread, including inside the message loop of a
            // modal window that p_action opens, which lets it reach that window while p_action is
            // blocked.
            using (System.Windows.Forms.Timer l_tmrAnswer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                l_tmrAnswer.Tick += delegate
                {
                    // ToList takes a copy first because Close removes forms from OpenForms during
                    // the loop.
                    foreach (TForm l_frmShown in Application.OpenForms.OfType<TForm>().ToList())
                    {
                        l_lstRead.AddRange(p_read(l_frmShown));
                        // Closing the window ends its modal loop, so p_action can return.
                        l_frmShown.Close();
                    }
                };
                // Started before p_action so that a dialog shown during construction, as in J1, is
                // also caught.
                l_tmrAnswer.Start();
                p_action();
            }
            return l_lstRead;
        }

        /// <summary>Runs p_action, answering every alert it shows; returns the alerts' texts.</summary>
        private static List<string> AnswerAlerts(Action p_action)
        {
            // The alert's text is read from its message label before the alert is closed without
            // any button being pressed.
            return CloseShown<AlertMessage>(p_action, f => new[] { Find(f, "lblX_Message").Text });
        }
        #endregion

        [Fact]
        public void J1_DemoStartTitlesTheMainWindowAndABadLicenceTypeIsReported()
        {
            // The "DEMO" licence type gives a demo title, and the help and settings buttons are
            // relabelled for buying and About.
            using (SysMainForm l_frmMain = new SysMainForm("DEMO", "0"))
            {
                Assert.Equal("PrinoVex Office365 Backup & Restore v1.1 Demo", l_frmMain.Text);
                Assert.True(l_frmMain.HelpButtonVisible && l_frmMain.SettingsButtonVisible);
                Assert.Equal(new[] { "Buy", "About Us" }, new[] { l_frmMain.HelpButtonText, l_frmMain.SettingsButtonText });
            }

            SysMainForm l_frmBad = null;
            // An unknown licence type shows the invalid-licence alert from inside the constructor,
            // so construction runs within AnswerAlerts.
            Assert.Equal(new[] { CommonClass.INVALID_LICENSE }, AnswerAlerts(() => l_frmBad = new SysMainForm("XYZ", "0")));
            // After a bad licence no presenter is created, which the private field shows as null.
            Assert.Null(typeof(SysMainForm).GetField("m_ObjSysMainformPresenter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(l_frmBad));
            Assert.DoesNotContain("Demo", l_frmBad.Text);
            l_frmBad.Dispose();
        }

        [Fact]
        public void J3_SignInTellsEmptyOrWrongInputAndAuthenticatesAGoodAccount()
        {
            using (Form l_frmHost = new Form())
            {
                // The control is hosted in a shown form so its asynchronous sign-in can complete
                // through that form's message loop.
                LoginFormControl l_objLogin = new LoginFormControl();
                l_frmHost.Controls.Add(l_objLogin);
                l_frmHost.Show();
                ExchangeService l_objService = null;
                // The close event passes the connected service; the test keeps it so it can wait
                // until a sign-in succeeds.
                l_objLogin.eveCloseLoginControl += (p_bClose, p_objService) => l_objService = p_objService;
                Control l_lblError = Find(l_objLogin, "lblX_ErrorMSG"), l_btnLogin = Find(l_objLogin, "buttonX_Login");

                Find(l_objLogin, "textBox_username").Text = "";
                Click(l_objLogin, "buttonX_Login_Click");
                // An empty username is rejected at once with the localized message, before any
                // server call, so no pumping is needed.
                Assert.Equal(CommonClass.m_objClassResourceManager.GetString("MESSAGE_PROVIDE_USERNAME", AppSettings.AppLanguage), l_lblError.Text);

                Find(l_objLogin, "textBox_username").Text = User;
                Find(l_objLogin, "textBox_Password").Text = "Wrong1";
                Click(l_objLogin, "buttonX_Login_Click");
                // A wrong password is checked in the background: the test waits until the error
                // text appears and the login button is enabled again.
                Assert.True(Pump(() => l_lblError.Text == "Failed to login." && l_btnLogin.Enabled));
                Assert.False(MessageClass.IsAuthenticated);

                Find(l_objLogin, "textBox_Password").Text = Password;
                Click(l_objLogin, "buttonX_Login_Click");
                Assert.True(Pump(() => l_objService != null));
                Assert.True(MessageClass.IsAuthenticated);
                // A good account raises the close event with a service and sets the static
                // authenticated flag and the control's user name.
                Assert.Equal(User, l_objLogin.m_UserName);
            }
        }

        [Fact]
        public void ClosingTheSignInWindowBeforeSignInLeavesItToTheMainForm()
        {
            SysLoginWindowForm l_frmLogin = new SysLoginWindowForm();
            List<bool> l_lstAsked = new List<bool>();
            // The handler returns false and records the argument, so the test can see whether the
            // window asked and what it was told.
            l_frmLogin.eveClose += delegate(bool p_Close) { l_lstAsked.Add(p_Close); return false; };
            l_frmLogin.Show();

            l_frmLogin.Close();
            // Unauthenticated, closing asks once with false and the window stays open, undisposed.
            Assert.Equal(new[] { false }, l_lstAsked);
            Assert.False(l_frmLogin.IsDisposed);

            MessageClass.IsAuthenticated = true;
            // Once authenticated, closing neither raises the event again nor stays open, and the
            // form is disposed.
            l_frmLogin.Close();
            Assert.Single(l_lstAsked);
            Assert.True(l_frmLogin.IsDisposed);
        }

        [Fact]
        public void J4_AnAdministratorWithImpersonationGetsTheManyMailboxBackupScreen()
        {
            // The third field marks this account for impersonation.
            File.AppendAllText(Path.Combine(m_strRoot, "accounts.csv"), "admin@contoso.test,AdminPass1,impersonation\n");
            using (SysMainForm l_frmMain = new SysMainForm("DEMO", "0"))
            using (Form l_frmHost = new Form())
            {
                // The Load handler builds the sign-in control and the options screen; the sign-in
                // control is then taken from a private field.
                Click(l_frmMain, "SysMainForm_Load");
                LoginFormControl l_objLogin = (LoginFormControl)typeof(SysMainForm).GetField("m_ObjLoginFormControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(l_frmMain);
                // Moved into a shown host so the Visible checks below reflect what would actually
                // be displayed.
                l_frmHost.Controls.Add(l_objLogin);
                l_frmHost.Show();
                ((CheckBox)Find(l_objLogin, "chkBox_Impersonation")).Checked = true;
                Assert.True(Find(l_objLogin, "lbl_UserImpersonationMsg").Visible);
                Assert.Equal(CommonClass.m_objClassResourceManager.GetString("MESSAGE_PROVIDE_ADMINUSERPASS", AppSettings.AppLanguage), Find(l_objLogin, "lbl_UserImpersonationMsg").Text);
                Find(l_objLogin, "textBox_username").Text = "admin@contoso.test";
                Find(l_objLogin, "textBox_Password").Text = "AdminPass1";
                Click(l_objLogin, "buttonX_Login_Click");
                Assert.True(Pump(() => MessageClass.IsAuthenticated));

                // After an impersonating sign-in, Next on the options screen replaces it with the
                // many-mailbox backup screen.
                Click(Assert.IsType<O365Options>(Assert.Single(l_frmMain.panel_main.Controls.Cast<Control>())), "btn_Next_Click");
                AddImpersonatedUsers l_objBackup = Assert.IsType<AddImpersonatedUsers>(Assert.Single(l_frmMain.panel_main.Controls.Cast<Control>()));
                // That screen records the admin account and leaves the single-user id null.
                Assert.Equal("admin@contoso.test", l_objBackup.m_adminID);
                Assert.Null(l_objBackup.m_userID);
                // Moving the screen into the shown host takes it out of the main panel, so its
                // Visible values can be read.
                l_frmHost.Controls.Add(l_objBackup);
                Assert.True(Find(l_objBackup, "btn_serach").Visible && Find(l_objBackup, "chkBox_SelectAll").Visible && Find(l_objBackup, "linkLable_Samplecsv").Visible);
                // The search, select-all and sample-CSV controls show, while the single-mailbox
                // name label stays hidden.
                Assert.False(Find(l_objBackup, "lbl_MailboxName").Visible);
            }
        }

        [Fact]
        public void J5_OptionsLeadToTheRestoreScreenAndBackReturnsToThem()
        {
            using (SysMainForm l_frmMain = new SysMainForm("DEMO", "0"))
            {
                Click(l_frmMain, "SysMainForm_Load");
                O365Options l_objOptions = Assert.IsType<O365Options>(Assert.Single(l_frmMain.panel_main.Controls.Cast<Control>()));

                l_objOptions.rdo_Restore.Checked = true;
                Click(l_objOptions, "btn_Next_Click");
                // Choosing restore clears the static backup flag before the restore screen is
                // shown.
                Assert.False(MessageClass.IsBackupMailBox);
                RestorationOption l_objRestore = Assert.IsType<RestorationOption>(Assert.Single(l_frmMain.panel_main.Controls.Cast<Control>()));
                // The restore folder tree is set up with an image list of 3 images.
                Assert.Equal(3, l_objRestore.Controls.Find("trView_Folders", true).Cast<TreeView>().Single().ImageList.Images.Count);

                Click(l_objRestore, "btn_Back_Click");
                // Back shows the very same options instance again rather than a new one.
                Assert.Same(l_objOptions, Assert.Single(l_frmMain.panel_main.Controls.Cast<Control>()));
            }
        }

        [Fact]
        public void J6_BackupScreenListsTheMailboxFoldersAndTicksSelectThem()
        {
            ExchangeService l_objService;
            Dictionary<string, string> l_dicPaths;
            // Signing in directly through the presenter returns the service used to read the
            // mailbox.
            Assert.True(new SysLoginPresenter().validateuseraccount(User, Password, out l_objService, out l_dicPaths));

            using (Form l_frmHost = new Form())
            {
                AddImpersonatedUsers l_objBackup = new AddImpersonatedUsers();
                l_frmHost.Controls.Add(l_objBackup);
                l_frmHost.Show();
                SysMainformPresenter l_objPresenter = new SysMainformPresenter(null);
                // Both presenter calls take the view by ref; the folder list is fetched first, and
                // FillupTreeview then builds the tree from it.
                l_objPresenter.GetMailboxFolders(User, Password, l_objService, ref l_objBackup);
                object l_objView = l_objBackup;
                l_objPresenter.FillupTreeview(ref l_objView);

                TreeNode l_objRoot = Assert.Single(((TreeView)Find(l_objBackup, "trView_Folders")).Nodes.Cast<TreeNode>());
                Assert.Equal(User, l_objRoot.Text);
                // The root node is the mailbox user and holds the default folders; they are
                // compared after sorting, so their order in the tree does not matter.
                Assert.Equal(new[] { "Calendar", "Contacts", "Deleted Items", "Drafts", "Inbox", "Sent Items" }, l_objRoot.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(s => s));
                TreeNode l_objInbox = l_objRoot.Nodes.Cast<TreeNode>().Single(n => n.Text == "Inbox");
                Assert.Equal("Projects", Assert.Single(l_objInbox.Nodes.Cast<TreeNode>()).Text);

                // Selected-folder keys start with two backslashes, the user and the store root,
                // and end with a backslash, so Projects follows Inbox's key directly.
                string l_strInbox = "\\\\" + User + "\\Top of Information Store\\Inbox\\";
                l_objInbox.Checked = false;
                // Unchecked, Inbox adds nothing, so the subfolder key is missing.
                Assert.DoesNotContain(l_strInbox + "Projects\\", CommonCollection.SelectedFolders.Keys);
                l_objInbox.Checked = true;
                Assert.Contains(l_strInbox, CommonCollection.SelectedFolders.Keys);
                // Checking Inbox adds its own key and also its child's, so ticks spread down the
                // tree.
                Assert.Contains(l_strInbox + "Projects\\", CommonCollection.SelectedFolders.Keys);
            }
        }

        [Fact]
        public void StartFillsTheBackupParametersAndFlags()
        {
            AdvanceSettings l_frmSettings = new AdvanceSettings();
            // The naming-convention list holds the enum names in declaration order, which is why
            // index 3 below maps to the fourth name.
            Assert.Equal(Enum.GetNames(typeof(OperationParam.NamingConvention)), l_frmSettings.comBOX_NamingConv.Items.Cast<string>());
            l_frmSettings.rdobtn_EML.Checked = true;
            // Choosing EML unticks and disables the calendar category.
            Assert.False(l_frmSettings.chkBox_Cal.Checked || l_frmSettings.chkBox_Cal.Enabled);
            l_frmSettings.comBOX_NamingConv.SelectedIndex = 3;
            l_frmSettings.ChkBox_DTfilter.Checked = true;
            // Times are given on purpose: Start keeps only the date part, so 10:30 and 8:00 become
            // midnight.
            l_frmSettings.dtTimePick_From.Value = new DateTime(2020, 1, 5, 10, 30, 0);
            l_frmSettings.dtTimePick_To.Value = new DateTime(2020, 2, 1, 8, 0, 0);
            Click(l_frmSettings, "btn_Start_Click");

            OperationParam l_objParam = l_frmSettings.m_ObjBackupParam;
            Assert.True(l_objParam.startOperation);
            Assert.Equal(OperationParam.WriterType.EML, l_objParam.BackupOption);
            Assert.Equal(3, l_objParam.selectedIndex);
            Assert.Equal(new DateTime(2020, 1, 5), l_objParam.fromDate);
            Assert.Equal(new DateTime(2020, 2, 1), l_objParam.todate);
            // The category and date-filter flags are static on OperationParam, so a later Start
            // overwrites them; the second form below shows that.
            Assert.True(OperationParam.IsDateFilter && OperationParam.IsEmails);
            Assert.False(OperationParam.IsCalendar || OperationParam.IsContacts);

            l_frmSettings = new AdvanceSettings();
            Click(l_frmSettings, "btn_Start_Click");
            Assert.Equal(OperationParam.WriterType.PST, l_frmSettings.m_ObjBackupParam.BackupOption);
            // With the date filter off, fromDate stays DateTime.MinValue; the defaults are PST
            // with calendar and contacts ticked.
            Assert.Equal(DateTime.MinValue, l_frmSettings.m_ObjBackupParam.fromDate);
            Assert.False(OperationParam.IsDateFilter);
            Assert.True(OperationParam.IsCalendar && OperationParam.IsContacts);
        }

        [Fact]
        public void StartRefusesNoCategoryAndAReversedDateRange()
        {
            AdvanceSettings l_frmSettings = new AdvanceSettings();
            l_frmSettings.chkbox_Mails.Checked = l_frmSettings.chkBox_Cal.Checked = l_frmSettings.chkBox_Contact.Checked = false;
            // With all three categories unticked, Start shows the select-category alert and goes
            // no further.
            Assert.Equal(new[] { CommonClass.MESSAGE_SELECT_CATAGORY }, AnswerAlerts(() => Click(l_frmSettings, "btn_Start_Click")));

            l_frmSettings.chkbox_Mails.Checked = true;
            l_frmSettings.ChkBox_DTfilter.Checked = true;
            l_frmSettings.dtTimePick_From.Value = new DateTime(2020, 3, 2);
            l_frmSettings.dtTimePick_To.Value = new DateTime(2020, 3, 1);
            // A From date later than the To date, here by one day, shows the date-validation
            // alert.
            Assert.Equal(new[] { CommonClass.MESSAGE_DATE_VALIDATION }, AnswerAlerts(() => Click(l_frmSettings, "btn_Start_Click")));
            // After either refusal, startOperation stays false.
            Assert.False(l_frmSettings.m_ObjBackupParam.startOperation);
        }

        [Fact]
        public void J15_AboutShowsTheProductAndItsSiteLinkStartsTheDesktopOpener()
        {
            string l_strOpened = Path.Combine(m_strRoot, "opened.txt"), l_strOpener = Path.Combine(m_strRoot, "xdg-open");
            // A shell script named xdg-open writes its first argument to a file; with the temp
            // folder first on PATH, opening the site link runs this script.
            File.WriteAllText(l_strOpener, "#!/bin/sh\necho \"$1\" > " + l_strOpened + "\n");
            // The script must be executable, or it could not be run from PATH.
            System.Diagnostics.Process.Start("chmod", "+x " + l_strOpener).WaitForExit();
            string l_strPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", m_strRoot + ":" + l_strPath);
            List<string> l_lstShown;
            try
            {
                using (SysMainForm l_frmMain = new SysMainForm("DEMO", "0"))
                    l_lstShown = CloseShown<AboutUs>(() => Click(l_frmMain, "SysMainForm_SettingsButtonClick"), f =>
                    {
                        List<string> l_lstTexts = new[] { "lbl_ProductName", "lbl_Version", "lnkLbl_WebSite", "lbl_Copyright" }.Select(n => Find(f, n).Text).ToList();
                        typeof(AboutUs).GetMethod("lnkLbl_WebSite_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                        return l_lstTexts;
                    });
                // The product label's Text holds a doubled ampersand, which a label with mnemonics
                // on shows as a single one.
                Assert.Equal(new[] { "PrinoVex Office365 Backup && Restore", "Version 1.1.0.0", "http://www.vendor.example/office365-backup/",
                    "Copyright \u00A9 2016 PrinoVex. All rights reserved." }, l_lstShown);
                // The opener runs as a separate process, so the test waits until the file holds
                // text; echo adds the trailing newline.
                Assert.True(Pump(() => File.Exists(l_strOpened) && File.ReadAllText(l_strOpened).Length > 0));
                Assert.Equal("http://www.vendor.example/office365-backup/\n", File.ReadAllText(l_strOpened));
            }
            finally
            {
                // PATH is restored even if an assertion fails, so later tests do not find the
                // script.
                Environment.SetEnvironmentVariable("PATH", l_strPath);
            }
        }

        [Fact]
        public void J16_ClosingTheMainWindowAsksAndNoKeepsIt()
        {
            using (SysMainForm l_frmMain = new SysMainForm("DEMO", "0"))
            {
                // The closing handler is called directly with a user close that is not yet
                // cancelled.
                FormClosingEventArgs l_objClosing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                Assert.Equal(new[] { CommonClass.MESSAGE_CLOSE_APPLICATION }, AnswerAlerts(() => l_frmMain.SysMainForm_FormClosing(l_frmMain, l_objClosing)));
                // The confirmation alert is closed without a yes answer, so the handler cancels
                // the close and the window is not disposed.
                Assert.True(l_objClosing.Cancel);
                Assert.False(l_frmMain.IsDisposed);
            }
        }
    }
}
