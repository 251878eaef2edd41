/*
 * Builds PST files with the PST writer and selects folders the way the Browse PST screen does. It
 * then runs O365Manager restores on a background thread and inspects the resulting mailboxes
 * through the EWS client and the server's folder classes. Each instance creates a "server" folder
 * with accounts.csv under a unique temporary root. A test sets the MessageClass and OperationParam
 * statics, then calls StartRestore, which fills an OperationParam, hooks the manager's events into
 * a Restoration and starts InitializeRestore. The tests wait on Restoration.Completed or join the
 * thread, then compare per-mailbox counts, completion codes, the failure report and the folder
 * contents that ReadMailbox returns.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ExchangeOnlineStandIn;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup;
using Office365Backup.Model;
using Office365Backup.Presenter;
using Office365Backup.View;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;
using CreateWriterParams = TORTEZA.Writer.SysWriterCommon.CreateWriterParams;
using EwsFolder = Microsoft.Exchange.WebServices.Data.Folder;
using Folder = TORTEZA.SysMessagingItems.Folder;
using WriterMode = TORTEZA.Writer.SysWriterCommon.Mode;

namespace QuavaDex.Tests
{
    /// <summary>
    /// Restore of PSTs into Office 365 mailboxes (J11–J14) as RestorationOption starts it: the PST's folder tree through
    /// SysMainformPresenter, O365Manager.InitializeRestore on a thread of its own, the Office 365 writer of Writer.xml;
    /// the mailboxes of a temporary server folder are read back through the EWS Managed API stand-in.
    /// The class changes O365_STANDIN_ROOT and the MessageClass/OperationParam statics: it is in the collection
    /// "O365_STANDIN_ROOT" with the other classes that change them (BackupTests, which changes them too, runs alone).
    /// </summary>
    [Collection("O365_STANDIN_ROOT")]
    public class RestoreTests : IDisposable
    {
        /// <summary>
        /// Only Admin is written with the "impersonation" field, so User2 is refused when it tries
        /// to open another mailbox.
        /// </summary>
        private const string User1 = "user1@contoso.test", User2 = "user2@contoso.test", Admin = "admin@contoso.test";
        /// <summary>
        /// These passwords serve the account file, StartRestore and ReadMailbox. An address that is
        /// missing here throws KeyNotFoundException from the indexer.
        /// </summary>
        private static readonly Dictionary<string, string> Passwords = new Dictionary<string, string>
            { { User1, "Passw0rd1" }, { User2, "Passw0rd2" }, { Admin, "AdminPass1" } };
        /// <summary>
        /// The server lives in the "server" subfolder, and the PSTs and the writer's temporary
        /// storage sit beside it.
        /// </summary>
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "restore-" + Guid.NewGuid().ToString("N"));
        private readonly string m_strOldRoot = Environment.GetEnvironmentVariable("O365_STANDIN_ROOT");

        /// <summary>What one restore reported through O365Manager's events.</summary>
        private class Restoration
        {
            /// <summary>
            /// Counts are keyed by the lower-cased address. Each int[6] is indexed by progress
            /// column, and every event overwrites its column with the latest count.
            /// </summary>
            public ConcurrentDictionary<string, int[]> Counts = new ConcurrentDictionary<string, int[]>();
            /// <summary>
            /// Holds one completion code per lower-cased mailbox: 0 for success, and 3 where the
            /// tests expect a refused or stopped mailbox.
            /// </summary>
            public ConcurrentDictionary<string, int> Completions = new ConcurrentDictionary<string, int>();
            /// <summary>
            /// Set by eveOperationComplete. J13 expects it to stay unset when Stop ends the
            /// restore.
            /// </summary>
            public ManualResetEvent Completed = new ManualResetEvent(false);
            /// <summary>
            /// Holds the path from eveShowFailureReport and stays null if that event never fires.
            /// </summary>
            public string FailureReport;
            public Thread Thread;
            public O365Manager Manager;

            /// <summary>Mails, calendar, contacts, tasks, journals counted for a mailbox (progress window columns 1–5).</summary>
            public int[] Of(string p_strUser)
            {
                // GetOrAdd returns zeros for a mailbox that never raised a count, instead of
                // throwing. Skip(1) drops column 0, so Of(u)[0] is column 1, the mails.
                return Counts.GetOrAdd(p_strUser.ToLowerInvariant(), k => new int[6]).Skip(1).ToArray();
            }
        }

        public RestoreTests()
        {
            Directory.CreateDirectory(Path.Combine(m_strRoot, "server"));
            // For example, the Admin line is the address, "AdminPass1" and "impersonation", while
            // the other lines have two fields.
            File.WriteAllLines(Path.Combine(m_strRoot, "server", "accounts.csv"), Passwords.Select(p => p.Key + "," + p.Value + (p.Key == Admin ? ",impersonation" : "")));
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", Path.Combine(m_strRoot, "server"));
            // Demo mode is what caps J14 at 100 mails and 25 tasks.
            MessageClass.DemoVersion = true;
            MessageClass.IsBackupMailBox = false;
            MessageClass.IsStop = MessageClass.IsPause = MessageClass.AppImpersonation = false;
            // Every kind except notes starts on, and a test switches kinds off before it calls
            // StartRestore.
            OperationParam.IsEmails = OperationParam.IsCalendar = OperationParam.IsContacts = OperationParam.IsTask = OperationParam.IsJournals = true;
            // With notes off, the Notes folder of a PST is never restored (J14).
            OperationParam.IsNotes = OperationParam.IsDateFilter = OperationParam.IsFolderHierarchy = false;
        }

        public void Dispose()
        {
            // The count of running user-list restores is static and each own-mailbox restore lowers it (the program runs one
            // restore a session): zero it once the last completion handler (500 ms after its signal) is done.
            Thread.Sleep(1000);
            typeof(O365Manager).GetField("m_Counter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
            // Puts backup mode back and turns stop, impersonation, the date filter and the folder
            // hierarchy off, with the kinds on again, so changes made by one test do not reach the
            // next.
            MessageClass.IsBackupMailBox = true;
            MessageClass.IsStop = MessageClass.AppImpersonation = false;
            OperationParam.IsDateFilter = OperationParam.IsFolderHierarchy = false;
            OperationParam.IsEmails = OperationParam.IsCalendar = OperationParam.IsContacts = OperationParam.IsTask = OperationParam.IsJournals = true;
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strOldRoot);
            Directory.Delete(m_strRoot, true);
        }

        #region helpers
        /// <summary>The PST writer as the backup creates it (factory of Writer.xml, a new file).</summary>
        private static IWriter NewPstWriter(string p_strPst)
        {
            // The 2 GB limit keeps each of these PSTs in a single file.
            CreateWriterParams l_objParams = new CreateWriterParams { p_strPath = p_strPst, objMode = WriterMode.CREATE, SizeLimit = 2 };
            return (IWriter)new TORTEZA.WriterManager.WriterManager().GetWriter(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSTWriter.dll"), "RedemptionWriterFactory", new object[] { l_objParams });
        }

        /// <summary>A folder of the PST as the backup writes a mailbox folder ("\\mailbox\Top of Information Store\…").</summary>
        private static Folder NewPstFolder(IWriter p_objWriter, string p_strMailbox, string p_strPath, FolderType p_objType)
        {
            // The display name is the last path segment, so "Inbox\\Projects" is named "Projects"
            // with the ID "Inbox\\Projects-id".
            Folder l_objFolder = new Folder(new FolderID("reader", p_strMailbox, p_strPath + "-id", p_objType), p_strMailbox, null, p_strPath.Split('\\').Last());
            // For example, \\ + mailbox + \Top of Information Store\Inbox\Projects, which is the
            // form PstFolders later lists.
            l_objFolder.m_folderPath = "\\\\" + p_strMailbox + "\\Top of Information Store\\" + p_strPath;
            l_objFolder.m_FolderType = p_objType;
            Assert.True(p_objWriter.AddFolder(l_objFolder));
            return l_objFolder;
        }

        /// <summary>
        /// Writes a PST as the backup writes one (PST writer of Writer.xml, folders "\\mailbox\Top of Information Store\…"):
        /// Inbox (a mail of 2021 with an HTML body and one of 2019, plus p_iExtraMails more), Inbox\Projects, Calendar (out of
        /// office), Contacts (a contact and a list), Tasks (1 + p_iExtraTasks), Journal, Notes.
        /// </summary>
        private string WritePst(string p_strName, string p_strMailbox, int p_iExtraMails = 0, int p_iExtraTasks = 0)
        {
            string l_strPst = Path.Combine(m_strRoot, p_strName + ".pst");
            IWriter l_objWriter = NewPstWriter(l_strPst);
            // These lambdas bind the writer and mailbox, so each write below names only the folder
            // and the item.
            Func<string, FolderType, Folder> l_Folder = (name, type) => NewPstFolder(l_objWriter, p_strMailbox, name, type);
            Action<Folder, GenericMessageItem> l_Write = (folder, item) =>
                Assert.True(l_objWriter.AddItem(folder, new CreateParams { objGenericMsgItem = item, TempStorageFolderPath = m_strRoot }));

            Folder l_objInbox = l_Folder("Inbox", FolderType.INBOX);
            // The HTML body is UTF-8 with a matching meta tag and codepage. J11 finds
            // "<body>Figures</body>" in the body stored on the server.
            l_Write(l_objInbox, new Mail { Subject = "Budget 2021", Body = "Figures", ByteArrHtmlBody = System.Text.Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\" /></head><body>Figures</body></html>"),
                InternetCodepage = System.Text.Encoding.UTF8.CodePage, SenderEmailAddress = User1, To = User2, ReceivedDateTime = new DateTime(2021, 3, 4, 9, 0, 0) });
            // This 2019 mail is dropped by J11's 2021 window but restored when there is no date
            // filter.
            l_Write(l_objInbox, new Mail { Subject = "Old news", Body = "2019", SenderEmailAddress = User1, ReceivedDateTime = new DateTime(2019, 1, 2, 9, 0, 0) });
            for (int i = 0; i < p_iExtraMails; i++)
                l_Write(l_objInbox, new Mail { Subject = "Bulk " + i, ReceivedDateTime = new DateTime(2021, 6, 1).AddHours(i) });
            // The only item in Inbox\Projects. J11 unticks this folder and J14 expects it to be
            // skipped.
            l_Write(l_Folder("Inbox\\Projects", FolderType.INBOX), new Mail { Subject = "Kick-off", ReceivedDateTime = new DateTime(2021, 5, 1) });
            // The server stores out of office as the legacy free/busy value "OOF", which J11
            // checks.
            l_Write(l_Folder("Calendar", FolderType.CALENDAR), new AppointmentItem { Subject = "Review", Location = "Room 4",
                Start = new DateTime(2021, 3, 5, 10, 0, 0), End = new DateTime(2021, 3, 5, 11, 0, 0), Duration = 60, BusyStatus = (int)olBusyStatus.olOutOfOffice });
            Folder l_objContacts = l_Folder("Contacts", FolderType.CONTACTS);
            l_Write(l_objContacts, new ContactItem { FirstName = "Carl", LastName = "Jones", FullName = "Carl Jones", Subject = "Carl Jones", Email1Address = "carl@contoso.test" });
            // The contact and this list together give the 2 in the contacts column.
            l_Write(l_objContacts, new DistListItem { Subject = "Team", DLName = "Team", Members = new System.Collections.ArrayList { new DistListEntry { Name = "Carl Jones", EmailID = "carl@contoso.test" } } });
            Folder l_objTasks = l_Folder("Tasks", FolderType.TASKS);
            // The loop runs from 0 to p_iExtraTasks inclusive, so it writes 1 + p_iExtraTasks
            // tasks. With an extra count of 2 it writes Plan, Task 1 and Task 2.
            for (int i = 0; i <= p_iExtraTasks; i++)
                l_Write(l_objTasks, new TaskItem { Subject = i == 0 ? "Plan" : "Task " + i, DueDate = new DateTime(2021, 6, 1) });
            l_Write(l_Folder("Journal", FolderType.JOURNAL), new JournalItem { Subject = "Call", Type = "Phone call", Duration = 30 });
            // Notes are written but never restored while OperationParam.IsNotes stays false.
            l_Write(l_Folder("Notes", FolderType.STICKYNOTES), new NoteItem { Subject = "Remember", Body = "milk" });
            // Release finishes the file before any test opens it.
            l_objWriter.Release();
            return l_strPst;
        }

        /// <summary>The PST's folder tree as the restore screen gets it (Browse PST), less the folders named in p_strUntick.</summary>
        private static Dictionary<string, string> PstFolders(string p_strPst, params string[] p_strUntick)
        {
            // The presenter is created without a view. GetPSTFolderscollection fills
            // m_PstFolderDict from the PST.
            SysMainformPresenter l_objPresenter = new SysMainformPresenter(null);
            Assert.True(l_objPresenter.GetPSTFolderscollection(p_strPst));
            // Removes keys while looping over a copy, because changing a Dictionary during its own
            // enumeration throws.
            foreach (string l_strKey in l_objPresenter.m_PstFolderDict.Keys.ToList())
                if (p_strUntick.Any(u => l_strKey.EndsWith("\\" + u)))
                    l_objPresenter.m_PstFolderDict.Remove(l_strKey);
            return l_objPresenter.m_PstFolderDict;
        }

        /// <summary>Starts a restore as RestorationOption.StartRestoration does, on a thread of its own.</summary>
        private static Restoration StartRestore(string p_strSignedIn, Dictionary<string, string> p_objUsers, string p_strPst,
            Dictionary<string, string> p_objFolders, DateTime p_dtFrom = default(DateTime), DateTime p_dtTo = default(DateTime))
        {
            Restoration l_objRun = new Restoration { Manager = new O365Manager() };
            // Keeps the latest count for each mailbox and column, as the progress window would
            // show it.
            l_objRun.Manager.eveUpdateCount += (user, count, column) => l_objRun.Counts.GetOrAdd(user.ToLowerInvariant(), k => new int[6])[column] = count;
            l_objRun.Manager.eveMailboxComplete += mailbox => l_objRun.Completions[mailbox.UserName.ToLowerInvariant()] = mailbox.ErrorCode;
            l_objRun.Manager.eveShowFailureReport += path => l_objRun.FailureReport = path;
            l_objRun.Manager.eveOperationComplete += status => l_objRun.Completed.Set();
            // The date filter is on only when a from-date is given. Tests that pass neither date
            // restore every date.
            OperationParam.IsDateFilter = p_dtFrom != default(DateTime);
            OperationParam l_objParam = new OperationParam { password = Passwords[p_strSignedIn], fromDate = p_dtFrom, todate = p_dtTo,
                BackupOption = OperationParam.WriterType.O365, sourcePath = p_strPst, startOperation = true };
            // With impersonation, the signed-in account is the admin. Otherwise it restores into
            // its own mailbox.
            if (MessageClass.AppImpersonation)
                l_objParam.adminID = p_strSignedIn;
            else
                l_objParam.userID = p_strSignedIn;
            // The folder choice is set before the thread starts. User-list restores pass null here
            // and a user dictionary instead.
            l_objRun.Manager.m_PstFolderDict = p_objFolders;
            // As a background thread, a restore that hangs cannot keep the test process alive.
            l_objRun.Thread = new Thread(() => l_objRun.Manager.InitializeRestore(p_objUsers, l_objParam)) { IsBackground = true };
            l_objRun.Thread.Start();
            return l_objRun;
        }

        /// <summary>Folder path (under Top of Information Store) → names of its items, as the EWS Managed API reads the mailbox.</summary>
        private static Dictionary<string, List<string>> ReadMailbox(string p_strUser)
        {
            ExchangeService l_objService = new ExchangeService(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2013) { Credentials = new WebCredentials(p_strUser, Passwords[p_strUser]) };
            // The redirection callback returns true for every URL.
            l_objService.AutodiscoverUrl(p_strUser, url => true);
            Dictionary<string, List<string>> l_objContent = new Dictionary<string, List<string>>();
            // Declared first so the lambda can call itself for subfolders.
            Action<EwsFolder, string> l_Read = null;
            l_Read = (folder, path) =>
            {
                // Reads at most 1000 items per folder. Contacts and groups are listed by
                // DisplayName and all other items by Subject, sorted.
                List<string> l_lstNames = folder.FindItems(new ItemView(1000, 0)).Select(i => i is Contact ? ((Contact)i).DisplayName
                    : i is ContactGroup ? ((ContactGroup)i).DisplayName : i.Subject).OrderBy(s => s).ToList();
                // Empty folders are left out, so ContainsKey being false means the folder is empty
                // or absent.
                if (l_lstNames.Count > 0)
                    l_objContent[path] = l_lstNames;
                foreach (EwsFolder l_objChild in folder.FindFolders(new FolderView(1000)))
                    l_Read(l_objChild, path.Length == 0 ? l_objChild.DisplayName : path + "\\" + l_objChild.DisplayName);
            };
            // The walk starts at the message folder root, so the keys are relative to Top of
            // Information Store.
            l_Read(EwsFolder.Bind(l_objService, WellKnownFolderName.MsgFolderRoot), "");
            return l_objContent;
        }
        #endregion

        [Fact]
        public void J11_RestoreIntoOwnMailbox_HonoursFoldersDateFilterAndCounts()
        {
            // A PST written for User1 is restored into User2's own mailbox.
            string l_strPst = WritePst("user1", User1);
            // Projects is unticked and only 2021 dates pass.
            Restoration l_objRun = StartRestore(User2, null, l_strPst, PstFolders(l_strPst, "Projects"), new DateTime(2021, 1, 1), new DateTime(2021, 12, 31));
            Assert.True(l_objRun.Completed.WaitOne(60000));
            // After the completion signal, the restore thread must also finish within 10 s.
            Assert.True(l_objRun.Thread.Join(10000));

            Dictionary<string, List<string>> l_objMailbox = ReadMailbox(User2);
            // Old news (2019) is filtered out, leaving the 2021 mail.
            Assert.Equal(new[] { "Budget 2021" }, l_objMailbox["Inbox"]);
            Assert.False(l_objMailbox.ContainsKey("Inbox\\Projects"));
            Assert.Equal(new[] { "Review" }, l_objMailbox["Calendar"]);
            Assert.Equal(new[] { "Carl Jones", "Team" }, l_objMailbox["Contacts"]);
            Assert.Equal(new[] { "Plan" }, l_objMailbox["Tasks"]);
            Assert.Equal(new[] { "Call" }, l_objMailbox["Journal"]);
            // The columns are mails 1 (Budget 2021), calendar 1, contacts 2 (contact and list),
            // tasks 1 and journals 1. Notes have no column here.
            Assert.Equal(new[] { 1, 1, 2, 1, 1 }, l_objRun.Of(User2));
            Assert.Equal(0, l_objRun.Completions[User2]);
            Assert.Null(l_objRun.FailureReport);
            ServerFolder l_objRoot = new ExchangeServer(Path.Combine(m_strRoot, "server")).GetRoot(User2);
            // Reads the stored property straight from the server folder, bypassing EWS.
            Assert.Equal("OOF", l_objRoot.FindChild("Calendar").GetItems().Single().Get(PropertyNames.LegacyFreeBusyStatus));
            Assert.Contains("<body>Figures</body>", l_objRoot.FindChild("Inbox").GetItems().Single().Get(PropertyNames.Body));
        }

        [Fact]
        public void J11_OnlyTheChosenKinds_MailsInThePstsFolderHierarchy()
        {
            // An archive PST of User2 is restored into User1.
            string l_strPst = WritePst("archive", User2);
            // Mails and tasks remain the only chosen kinds.
            OperationParam.IsCalendar = OperationParam.IsContacts = OperationParam.IsJournals = false;
            OperationParam.IsFolderHierarchy = true;
            Restoration l_objRun = StartRestore(User1, null, l_strPst, PstFolders(l_strPst));
            Assert.True(l_objRun.Completed.WaitOne(60000));

            Dictionary<string, List<string>> l_objMailbox = ReadMailbox(User1);
            string l_strTop = "archive\\" + User2 + "\\Top of Information Store\\";
            // With the hierarchy, mail folders land under "archive\<mailbox>\Top of Information
            // Store\…", while tasks go to the mailbox's own Tasks folder.
            Assert.Equal(new[] { l_strTop + "Inbox", l_strTop + "Inbox\\Projects", "Tasks" }, l_objMailbox.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "Budget 2021", "Old news" }, l_objMailbox[l_strTop + "Inbox"]);
            Assert.Equal(new[] { "Kick-off" }, l_objMailbox[l_strTop + "Inbox\\Projects"]);
            // Three mails are counted (Budget 2021, Old news and Kick-off, with no date filter),
            // plus one task.
            Assert.Equal(new[] { 3, 0, 0, 1, 0 }, l_objRun.Of(User1));
        }

        [Fact]
        public void J11_ItemsTheServerRefuses_AreListedInTheFailureReport()
        {
            // A hand-built PST with one folder, because this test needs an item the server
            // refuses.
            string l_strPst = Path.Combine(m_strRoot, "faulty.pst");
            IWriter l_objWriter = NewPstWriter(l_strPst);
            Folder l_objInbox = NewPstFolder(l_objWriter, User1, "Inbox", FolderType.INBOX);
            l_objWriter.AddItem(l_objInbox, new CreateParams { objGenericMsgItem = new Mail { Subject = "Fine", Body = "ok" }, TempStorageFolderPath = m_strRoot });
            // The BEL control character in the body is what the server refuses, as the count and
            // the report below show.
            l_objWriter.AddItem(l_objInbox, new CreateParams { objGenericMsgItem = new Mail { Subject = "Bell", Body = "ring \u0007" }, TempStorageFolderPath = m_strRoot });
            l_objWriter.Release();

            Restoration l_objRun = StartRestore(User2, null, l_strPst, PstFolders(l_strPst));
            Assert.True(l_objRun.Completed.WaitOne(60000));
            // Only "Fine" is counted as restored.
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, l_objRun.Of(User2));
            Assert.NotNull(l_objRun.FailureReport);
            try
            {
                // The report folder is "Failure Report" beside the executable of the test host.
                Assert.Equal(Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Failure Report"), Path.GetDirectoryName(l_objRun.FailureReport));
                // The report's file name begins with the target mailbox and an underscore.
                Assert.StartsWith(User2 + "_", Path.GetFileName(l_objRun.FailureReport));
                string[] l_strLines = File.ReadAllLines(l_objRun.FailureReport);
                // The report has three lines: one before the failed items, one for the failed item
                // and one for the total.
                Assert.Equal(3, l_strLines.Length);
                // The item line is "<mailbox>\<PST name>\<PST folder path>,<subject>,". Here that
                // is User2, faulty, then User1's Inbox path and Bell.
                Assert.Equal(User2 + "\\faulty\\" + User1 + "\\Top of Information Store\\Inbox,Bell,", l_strLines[1]);
                Assert.Equal("Total Failure Count  =  1", l_strLines[2]);
            }
            finally
            {
                File.Delete(l_objRun.FailureReport);
                // The folder is removed only when the report was its last entry.
                if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(l_objRun.FailureReport)).Any())
                    Directory.Delete(Path.GetDirectoryName(l_objRun.FailureReport)); // the test host's folder
            }
        }

        [Fact]
        public void J12_CsvList_RestoresEachPstIntoItsMailbox()
        {
            // Impersonation makes StartRestore pass the signed-in account as the admin.
            MessageClass.AppImpersonation = true;
            // The "second" PST gets 2 extra tasks, which makes 3 tasks, so User1's task count
            // differs from User2's.
            string l_strPst1 = WritePst("first", User1), l_strPst2 = WritePst("second", User2, 0, 2);
            string l_strCsv = Path.Combine(m_strRoot, "users.csv");
            // The rows are a valid pair, a line whose address is invalid, another valid pair, and
            // an address whose PST does not exist.
            File.WriteAllLines(l_strCsv, new[] { User1 + "," + l_strPst2, "not an address," + l_strPst1, User2 + "," + l_strPst1,
                "user3@contoso.test," + Path.Combine(m_strRoot, "missing.pst") });

            // The screen gets a presenter and the CSV path before Readcsv runs.
            RestorationOption l_objScreen = new RestorationOption { m_ObjSysMainPresneter = new SysMainformPresenter(null), m_StrFilePath = l_strCsv };
            object l_objSource = l_objScreen;
            // Readcsv returns false for this file but still fills the screen's grid, which is read
            // below.
            Assert.False(l_objScreen.m_ObjSysMainPresneter.Readcsv(ref l_objSource));
            System.Windows.Forms.DataGridView l_objGrid = (System.Windows.Forms.DataGridView)l_objScreen.Controls.Find("dgView_PST", true)[0];
            // Keeps the rows ticked in column 0 and maps the address in column 1 to the PST path
            // in column 2.
            Dictionary<string, string> l_objUsers = l_objGrid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Where(r => r.Cells[0].Value.Equals(true))
                .ToDictionary(r => r.Cells[1].Value.ToString(), r => r.Cells[2].Value.ToString());
            // Only the two valid rows stay ticked, in file order: the invalid address and the
            // missing PST are left out.
            Assert.Equal(new[] { User1, User2 }, l_objUsers.Keys);

            // A user-list restore passes no PST path and no folder choice.
            Restoration l_objRun = StartRestore(Admin, l_objUsers, null, null);
            Assert.True(l_objRun.Completed.WaitOne(120000));
            Assert.True(l_objRun.Thread.Join(10000));
            // User1 received second.pst: 3 mails with no date filter, 1 calendar item, 2 contacts,
            // 3 tasks and 1 journal.
            Assert.Equal(new[] { 3, 1, 2, 3, 1 }, l_objRun.Of(User1));
            Assert.Equal(new[] { 3, 1, 2, 1, 1 }, l_objRun.Of(User2));
            Assert.Equal(new[] { "Plan", "Task 1", "Task 2" }, ReadMailbox(User1)["Tasks"]);
            Assert.Equal(new[] { "Budget 2021", "Old news" }, ReadMailbox(User2)["Inbox"]);
            Assert.Equal(0, l_objRun.Completions[User1]);
            Assert.Equal(0, l_objRun.Completions[User2]);
        }

        [Fact]
        public void J12_MailboxesTheSignedInAccountMayNotOpen_AreReportedFailed()
        {
            MessageClass.AppImpersonation = true;
            string l_strPst = WritePst("first", User1);
            // User2 has no impersonation right for User1's mailbox.
            Restoration l_objRun = StartRestore(User2, new Dictionary<string, string> { { User1, l_strPst } }, null, null);
            Assert.True(l_objRun.Completed.WaitOne(60000));
            // The refused mailbox completes with code 3.
            Assert.Equal(3, l_objRun.Completions[User1]);
            // Nothing at all is written into the mailbox that could not be opened.
            Assert.False(ReadMailbox(User1).Any());
        }

        [Fact]
        public void J13_Stop_EndsTheRestoreOfAUserList()
        {
            MessageClass.AppImpersonation = true;
            // 60 extra mails make 62 in Inbox, so the restore is still running when Stop arrives.
            string l_strPst = WritePst("big", User1, 60);
            Restoration l_objRun = StartRestore(Admin, new Dictionary<string, string> { { User1, l_strPst }, { User2, l_strPst } }, null, null);
            // Waits until the first mail of User1 is counted (Of(User1)[0] is column 1).
            SpinWait.SpinUntil(() => l_objRun.Of(User1)[0] > 0, 60000);
            // Both the static flag and StopRestore are used, in this order.
            MessageClass.IsStop = true;
            l_objRun.Manager.StopRestore();

            Assert.True(l_objRun.Thread.Join(30000));
            // A stopped restore raises no operation-complete signal.
            Assert.False(l_objRun.Completed.WaitOne(0));
            Assert.Equal(3, l_objRun.Completions[User1]);
            Assert.Equal(3, l_objRun.Completions[User2]);
            // Some items are restored before the stop, but at most 30, which is far below a full
            // restore.
            Assert.InRange(ReadMailbox(User1).Values.Sum(v => v.Count), 1, 30);
            // User2 comes after User1 in the list and receives nothing.
            Assert.False(ReadMailbox(User2).Any());
        }

        [Fact]
        public void J14_Demo_RestoresAtMost100MailsAnd25Tasks()
        {
            // 110 extra mails make 112 in Inbox, and 30 extra tasks make 31.
            string l_strPst = WritePst("large", User1, 110, 30);
            Restoration l_objRun = StartRestore(User2, null, l_strPst, PstFolders(l_strPst));
            Assert.True(l_objRun.Completed.WaitOne(120000));
            // Mails are capped at 100 of 112 and tasks at 25 of 31. The other kinds are below
            // their caps.
            Assert.Equal(new[] { 100, 1, 2, 25, 1 }, l_objRun.Of(User2));
            Dictionary<string, List<string>> l_objMailbox = ReadMailbox(User2);
            Assert.Equal(100, l_objMailbox["Inbox"].Count);
            Assert.False(l_objMailbox.ContainsKey("Inbox\\Projects")); // ScanPST skips mail folders once 100 mails are written
            Assert.Equal(25, l_objMailbox["Tasks"].Count);
            // Notes are off, so the Notes folder stays empty and is not listed.
            Assert.False(l_objMailbox.ContainsKey("Notes"));
        }
    }
}
