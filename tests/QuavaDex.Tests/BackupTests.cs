/*
 * Runs whole backups through O365Manager.InitializeBackup against a per-test copy of the sample
 * server, then checks the results in two ways: through the events the manager raised, collected
 * into a Run, and by reading the written PST or EML files back. The constructor copies the server
 * into a fresh temp folder, points O365_STANDIN_ROOT at it and resets the MessageClass,
 * OperationParam and CommonCollection statics that the engine reads. Dispose restores the variable
 * and deletes the folder. A test ticks folders with SelectFolders, builds its parameters with
 * Param and calls InitializeBackup. Pause and stop tests go through BackupAndPress, where a second
 * thread presses the button partway through a run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using ExchangeOnlineStandIn;
using Office365Backup;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using Office365Backup.View;
using PrinoVex.Recovery.Email;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace QuavaDex.Tests
{
    /// <summary>
    /// Backups (jobs J7-J10, J14) run as AddImpersonatedUsers.StartBackup runs them: O365Manager.InitializeBackup with the
    /// OperationParam and statics that AdvanceSettings and the backup screen leave, against a copy of the sample server.
    /// The collection runs alone: it sets O365_STANDIN_ROOT and the MessageClass/OperationParam statics.
    /// </summary>
    [CollectionDefinition("Backup", DisableParallelization = true)]
    public class BackupCollection { }

    [Collection("Backup")]
    public class BackupTests : IDisposable
    {
        /// <summary>
        /// User1 owns the sample tree that SelectFolders ticks. User2 is the sender AddItems writes
        /// and the second mailbox in the CSV test. Admin is used only when AppImpersonation is set.
        /// </summary>
        private const string User1 = "user1@contoso.test", User2 = "user2@contoso.test", Admin = "admin@contoso.test";
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own GUID-named folder and
        /// Dispose can delete the whole tree without touching another test's files.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "backup_" + Guid.NewGuid().ToString("N"));
        private readonly string m_strServer, m_strDest;
        /// <summary>
        /// Captured before the constructor overwrites the variable, so Dispose can put back
        /// whatever value the process had.
        /// </summary>
        private readonly string m_strOldRoot = Environment.GetEnvironmentVariable("O365_STANDIN_ROOT");

        /// <summary>What the engine reported to the backup screen.</summary>
        private class Run
        {
            public O365Manager Manager = new O365Manager();
            /// <summary>
            /// Keyed "user/column", holding the last count reported. The tests read column 1 as
            /// mails, column 2 as calendar items and column 3 as contacts.
            /// </summary>
            public ConcurrentDictionary<string, int> Counts = new ConcurrentDictionary<string, int>();
            public ConcurrentQueue<ClsMailboxCompletion> Completed = new ConcurrentQueue<ClsMailboxCompletion>();
            public ConcurrentQueue<string> Found = new ConcurrentQueue<string>();
            /// <summary>
            /// Raised once when a run finishes, so it reads 1 after a completed backup and 0 after
            /// one that is paused or stopped. It is incremented with Interlocked because handlers
            /// may fire on engine threads.
            /// </summary>
            public int OperationCompleted;
        }

        public BackupTests()
        {
            m_strServer = Path.Combine(m_strDir, "server");
            m_strDest = Path.Combine(m_strDir, "dest");
            // Walks four directories up from the test output folder to reach
            // stubs\ExchangeOnline\SampleServer, so it depends on the build output layout.
            string l_strSample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "ExchangeOnline", "SampleServer");
            foreach (string l_strFile in Directory.GetFiles(l_strSample, "*", SearchOption.AllDirectories))
            {
                // Strips the sample root and its separator, so a file at <sample>\a\b lands at
                // <server>\a\b.
                string l_strCopy = Path.Combine(m_strServer, l_strFile.Substring(l_strSample.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(l_strCopy));
                File.Copy(l_strFile, l_strCopy);
            }
            Directory.CreateDirectory(m_strDest);
            // Points the server classes at the copy, so AddItems can add to mailboxes without
            // changing the sample.
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strServer);
            // These statics live across tests. Every test resets them here, because Param's EML
            // branch, J7 and J9 change them.
            MessageClass.IsBackupMailBox = true;
            MessageClass.AppImpersonation = MessageClass.IsPause = MessageClass.IsStop = false;
            MessageClass.DemoVersion = true;
            OperationParam.IsEmails = OperationParam.IsCalendar = OperationParam.IsContacts = true;
            OperationParam.IsDateFilter = false;
            CommonCollection.SelectedFolders.Clear();
        }

        public void Dispose()
        {
            // Clears pause and stop, so a test that fails while paused does not leave the next
            // test paused.
            MessageClass.IsPause = MessageClass.IsStop = MessageClass.AppImpersonation = false;
            MessageClass.DemoVersion = true;
            CommonCollection.SelectedFolders.Clear();
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strOldRoot);
            // The recursive delete removes the server copy, the destination folder and any CSV
            // written.
            Directory.Delete(m_strDir, true);
        }

        #region helpers
        /// <summary>The parameters AdvanceSettings leaves (date filter only when both dates are given) and the screen completes.</summary>
        private OperationParam Param(OperationParam.WriterType p_objType, int p_iNaming, DateTime? p_dtFrom = null, DateTime? p_dtTo = null)
        {
            // selectedIndex carries the naming convention, which the EML test reads. PST tests
            // pass 0.
            OperationParam l_objParam = new OperationParam { BackupOption = p_objType, selectedIndex = p_iNaming, startOperation = true, destinationPath = m_strDest };
            // IsDateFilter is static and set on every call, so a call without dates turns off a
            // filter set earlier. Passing a from date without a to date throws at p_dtTo.Value.
            OperationParam.IsDateFilter = p_dtFrom.HasValue;
            if (p_dtFrom.HasValue)
            {
                l_objParam.fromDate = p_dtFrom.Value;
                l_objParam.todate = p_dtTo.Value;
            }
            // An EML backup writes mails only, so the calendar and contact flags are cleared. They
            // stay cleared until the next test's constructor.
            if (p_objType == OperationParam.WriterType.EML)
                OperationParam.IsCalendar = OperationParam.IsContacts = false;
            // With impersonation the admin logs in and the mailbox list comes from the caller.
            // Without it, the run backs up User1 alone.
            if (MessageClass.AppImpersonation)
                l_objParam.adminID = Admin;
            else
                l_objParam.userID = User1;
            l_objParam.password = MessageClass.AppImpersonation ? "AdminPass1" : "Passw0rd1";
            return l_objParam;
        }

        /// <summary>Ticks folders of user1's tree as the backup screen does (keys \\user\Top of Information Store\path\).</summary>
        private static void SelectFolders(params string[] p_Folders)
        {
            // For "Inbox\Projects" the key becomes \\<user>\Top of Information
            // Store\Inbox\Projects\ and the value stays the relative path.
            foreach (string l_strFolder in p_Folders)
                CommonCollection.SelectedFolders.Add("\\\\" + User1 + "\\Top of Information Store\\" + l_strFolder + "\\", l_strFolder);
        }

        /// <summary>A manager subscribed as AddImpersonatedUsers subscribes it.</summary>
        private static Run NewRun()
        {
            Run l_objRun = new Run();
            // The indexer overwrites, so a later report for the same user and column replaces the
            // earlier one.
            l_objRun.Manager.eveUpdateCount += (p_strUser, p_iCount, p_iColumn) => l_objRun.Counts[p_strUser + "/" + p_iColumn] = p_iCount;
            l_objRun.Manager.eveMailboxComplete += c => l_objRun.Completed.Enqueue(c);
            l_objRun.Manager.eveMailboxFound += u => l_objRun.Found.Enqueue(u);
            l_objRun.Manager.eveOperationComplete += s => Interlocked.Increment(ref l_objRun.OperationCompleted);
            return l_objRun;
        }

        private static int Count(Run p_objRun, string p_strUser, int p_iColumn)
        {
            int l_iCount;
            // A column never reported reads as 0, as J7's contacts column does.
            return p_objRun.Counts.TryGetValue(p_strUser + "/" + p_iColumn, out l_iCount) ? l_iCount : 0;
        }

        /// <summary>The folders and items of a PST as the PST reader (OSTCRE) returns them.</summary>
        private static List<object> ReadPst(string p_strPst, List<Folder> p_lstFolders)
        {
            List<object> l_lstItems = new List<object>();
            IReader2 l_objReader = (IReader2)new OSTReaderFactory().CreateInstance(p_strPst, Path.GetTempPath(), "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}");
            l_objReader.eGetFolder += f => p_lstFolders.Add((Folder)f);
            l_objReader.eGetMail += m => l_lstItems.Add(m);
            l_objReader.eventCalendarFound += a => l_lstItems.Add(a);
            l_objReader.eventContactFound += c => l_lstItems.Add(c);
            l_objReader.eventDistListFound += d => l_lstItems.Add(d);
            // Every item type is ticked, so mails, appointments, contacts and distribution lists
            // are all collected.
            CheckItemType l_objAll = new CheckItemType { bChkAll = true, bCkhMail = true, bCkhCalendar = true, bCkhContact = true, bCkhDistList = true };
            // Scan raises eGetFolder for each folder, which fills p_lstFolders before items are
            // fetched.
            Assert.True(l_objReader.Scan(new ScanParams(ScanType.Scan_All, 1, Mode.EXPORT, l_objAll)));
            // Loops over a copy, so an eGetFolder raised during GetFolderItems can append to the
            // list without breaking the enumeration.
            foreach (Folder l_objFolder in p_lstFolders.ToList())
                l_objReader.GetFolderItems(new GetParams { ObjectFilter = new FilterOption() }, l_objFolder.m_objFolderID);
            return l_lstItems;
        }

        /// <summary>Adds items to a mailbox of the server copy.</summary>
        private void AddItems(string p_strUser, string p_strFolder, string p_strClass, int p_iCount)
        {
            // FindChild takes a path relative to the mailbox root, for example "Inbox".
            ServerFolder l_objFolder = new ExchangeServer(m_strServer).GetRoot(p_strUser).FindChild(p_strFolder);
            for (int i = 0; i < p_iCount; i++)
            {
                ServerItem l_objItem = new ServerItem { ItemClass = p_strClass };
                l_objItem.Set(PropertyNames.Subject, p_strClass + " " + i);
                l_objItem.Set(PropertyNames.GivenName, "Given" + i);
                // Item i is received i hours after midnight on the base day and spans a one-hour
                // meeting. J10_ResumeKeepsTheDateFilter relies on this spacing: item 47 is the
                // last one on the second day.
                l_objItem.SetDate(PropertyNames.DateTimeReceived, new DateTime(2024, 1, 1).AddHours(i));
                l_objItem.SetDate(PropertyNames.Start, new DateTime(2024, 2, 1).AddHours(i));
                l_objItem.SetDate(PropertyNames.End, new DateTime(2024, 2, 1).AddHours(i + 1));
                // Each added item is from User2, as the sample mails are.
                l_objItem.Recipients.Add(new ServerRecipient("From", "User Two", User2));
                l_objFolder.SaveItem(l_objItem);
            }
        }
        #endregion

        [Fact]
        public void J7_ChosenFoldersEndInAPstWithTheChosenCategoriesAndDates()
        {
            SelectFolders("Inbox", "Inbox\\Projects", "Calendar", "Contacts");
            // Contacts stays ticked while its category is off, so no contacts are written and
            // column 3 stays at 0. The category flag wins over the folder tick.
            OperationParam.IsContacts = false;
            Run l_objRun = NewRun();

            // The date range keeps the two Inbox mails and drops the one in Projects. The empty
            // list means the single user from Param.
            l_objRun.Manager.InitializeBackup(Param(OperationParam.WriterType.PST, 0, new DateTime(2024, 3, 1), new DateTime(2024, 5, 31)), new List<string>());

            // InitializeBackup returns only after the run has ended, so the events can be checked
            // straight away.
            Assert.Equal(1, l_objRun.OperationCompleted);
            Assert.Equal(" Download completed successfully.", l_objRun.Manager.m_ReadManager.m_StrLastErrorCode);
            Assert.Equal(new[] { User1 }, l_objRun.Found);
            Assert.Equal(0, Assert.Single(l_objRun.Completed).ErrorCode);
            // The counts are 2 mails, 1 meeting and 0 contacts: the categories and the date range
            // applied together.
            Assert.Equal(2, Count(l_objRun, User1, 1));
            Assert.Equal(1, Count(l_objRun, User1, 2));
            Assert.Equal(0, Count(l_objRun, User1, 3));

            List<Folder> l_lstFolders = new List<Folder>();
            List<object> l_lstItems = ReadPst(Path.Combine(m_strDest, User1 + ".pst"), l_lstFolders);
            Assert.Contains(l_lstFolders, f => f.m_folderPath.EndsWith(User1 + "\\Top of Information Store\\Inbox"));
            // Deleted Items was not ticked, so the PST has no such folder.
            Assert.DoesNotContain(l_lstFolders, f => f.m_strFolderName == "Deleted Items");
            Assert.Equal(new[] { "Lunch on Friday", "Quarterly report" }, l_lstItems.OfType<Mail>().Select(m => m.Subject).OrderBy(s => s));
            Mail l_objMail = l_lstItems.OfType<Mail>().Single(m => m.Subject == "Quarterly report");
            Assert.EndsWith("Top of Information Store\\Inbox", l_objMail.FolderPath);
            Assert.Equal(User2, l_objMail.SenderEmailAddress);
            Assert.Contains(User1, l_objMail.To);
            Assert.Contains("the report is attached.", l_objMail.Body);
            // Single asserts that the mail has exactly one attachment.
            TORTEZA.SysMessagingItems.Attachment l_objAttachment = (TORTEZA.SysMessagingItems.Attachment)l_objMail.Attachments.Cast<object>().Single();
            Assert.Equal("report.txt", l_objAttachment.FileName);
            Assert.Equal("Quarterly figures: 42\n", System.Text.Encoding.UTF8.GetString(l_objAttachment.AsArray));
            AppointmentItem l_objMeeting = l_lstItems.OfType<AppointmentItem>().Single();
            Assert.Equal("Room 1", l_objMeeting.Location);
            Assert.EndsWith("Top of Information Store\\Calendar", l_objMeeting.FolderPath);
            Assert.Empty(l_lstItems.OfType<ContactItem>());
        }

        [Fact]
        public void J8_EmlBackupWritesOneFilePerMailNamedByTheConvention()
        {
            // Calendar is ticked, but Param cleared the calendar flag for EML, so no Calendar
            // directory may appear.
            SelectFolders("Inbox", "Inbox\\Projects", "Calendar");
            Run l_objRun = NewRun();

            l_objRun.Manager.InitializeBackup(Param(OperationParam.WriterType.EML, (int)OperationParam.NamingConvention.Subject_DateTimeDDMMYYYY), new List<string>());

            Assert.Equal(1, l_objRun.OperationCompleted);
            string l_strInbox = Path.Combine(m_strDest, User1, "Top of Information Store", "Inbox");
            Assert.Equal(new[] { "Lunch on Friday_1052024.eml", "Quarterly report_432024.eml" },
                Directory.GetFiles(l_strInbox).Select(Path.GetFileName).OrderBy(s => s));
            Assert.Equal(new[] { "Project kick-off_362024.eml" }, Directory.GetFiles(Path.Combine(l_strInbox, "Projects")).Select(Path.GetFileName));
            Assert.Contains("Subject: Quarterly report", File.ReadAllText(Path.Combine(l_strInbox, "Quarterly report_432024.eml")));
            Assert.False(Directory.Exists(Path.Combine(m_strDest, User1, "Top of Information Store", "Calendar")));
            // Three mails: two in Inbox and one in Inbox\Projects.
            Assert.Equal(3, Count(l_objRun, User1, 1));
        }

        [Fact]
        public void J8_EmlBackupIntoADeepFolderKeepsEveryMail()
        {
            SelectFolders("Inbox", "Inbox\\Projects");
            OperationParam l_objParam = Param(OperationParam.WriterType.EML, (int)OperationParam.NamingConvention.Subject_DateTimeDDMMYYYY);
            string l_strInbox = Path.Combine(User1, "Top of Information Store", "Inbox");
            // The Inbox folder's path takes 246 characters, within the 248 of a folder; its mails' paths take more.
            l_objParam.destinationPath = Path.Combine(m_strDest, new string('d', 244 - m_strDest.Length - l_strInbox.Length));

            NewRun().Manager.InitializeBackup(l_objParam, new List<string>());

            // All three mails must be written even though their full paths pass the folder length.
            Assert.Equal(3, Directory.GetFiles(l_objParam.destinationPath, "*.eml", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void J9_MailboxesOfACsvListEndInOnePstEach()
        {
            // Param then logs in as Admin, and the mailboxes come from the CSV list.
            MessageClass.AppImpersonation = true;
            AddItems(User2, "Inbox", "IPM.Note", 2);
            string l_strCsv = Path.Combine(m_strDir, "users.csv");
            // These lines hold an address with an extra field, a blank line, a line that is not an
            // address, and a plain address.
            File.WriteAllLines(l_strCsv, new[] { User1 + ",x", "", "not an address", User2 });
            AddImpersonatedUsers l_objScreen = new AddImpersonatedUsers { m_StrFilePath = l_strCsv };

            l_objScreen.Readcsv();
            // Appending right after Readcsv fails with an IOException if Readcsv still holds the
            // file open.
            File.AppendAllText(l_strCsv, "closed\n");
            // Only rows marked Select count. The blank and non-address lines give no selected row.
            List<string> l_lstUsers = l_objScreen.m_UserDataTable.Rows.Cast<DataRow>().Where(r => (bool)r["Select"]).Select(r => (string)r["User ID"]).ToList();
            Assert.Equal(new[] { User1, User2 }, l_lstUsers);
            l_objScreen.m_StrFilePath = Path.Combine(m_strDir, "missing.csv");
            // A missing file leaves an empty table. Readcsv throws nothing the test would have to
            // catch.
            l_objScreen.Readcsv();
            Assert.Empty(l_objScreen.m_UserDataTable.Rows);

            Run l_objRun = NewRun();
            l_objRun.Manager.InitializeBackup(Param(OperationParam.WriterType.PST, 0), l_lstUsers);

            Assert.Equal(1, l_objRun.OperationCompleted);
            Assert.Equal(new[] { User1, User2 }, l_objRun.Found);
            // Mailboxes complete in the order of the list passed in.
            Assert.Equal(new[] { User1, User2 }, l_objRun.Completed.Select(c => c.UserName));
            // With every category on, User1's sample mailbox gives 3 mails, 1 meeting and 2
            // contacts or lists. User2 has only the 2 mails added above.
            Assert.Equal(new[] { 3, 1, 2 }, new[] { Count(l_objRun, User1, 1), Count(l_objRun, User1, 2), Count(l_objRun, User1, 3) });
            Assert.Equal(new[] { 2, 0, 0 }, new[] { Count(l_objRun, User2, 1), Count(l_objRun, User2, 2), Count(l_objRun, User2, 3) });
            List<object> l_lstItems = ReadPst(Path.Combine(m_strDest, User1 + ".pst"), new List<Folder>());
            Assert.Equal(new[] { 3, 1, 2 }, new[] { l_lstItems.OfType<Mail>().Count(), l_lstItems.OfType<AppointmentItem>().Count(), l_lstItems.Count(i => i is ContactItem || i is DistListItem) });
            Assert.Equal(new[] { "IPM.Note 0", "IPM.Note 1" },
                ReadPst(Path.Combine(m_strDest, User2 + ".pst"), new List<Folder>()).OfType<Mail>().Select(m => m.Subject).OrderBy(s => s));
        }

        /// <summary>
        /// Runs a backup of user1's Inbox (100 mails more) and presses p_Press on another thread, as the progress window's
        /// buttons do, once the reader has sent its tenth mail (the reader waits a moment, as a user's click takes).
        /// </summary>
        private Run BackupAndPress(Action<Run> p_Press, DateTime? p_dtFrom = null, DateTime? p_dtTo = null)
        {
            Run l_objRun = NewRun();
            // A fresh reading manager, so the handler sits on the instance the backup reads
            // through. Its serialize path is checked later.
            l_objRun.Manager.m_ReadManager = new O365ReadingManager();
            int l_iMails = 0;
            l_objRun.Manager.m_ReadManager.eve_ReaderMailFound += m =>
            {
                // Only the tenth mail acts, exactly once. Interlocked keeps the count right if
                // mails arrive on several threads.
                if (Interlocked.Increment(ref l_iMails) != 10)
                    return;
                // The press runs on its own thread, as a click would. This reader thread sleeps a
                // second, so the press lands while reading is under way.
                new Thread(() => p_Press(l_objRun)).Start();
                Thread.Sleep(1000);
            };
            // Returns once the run finishes, pauses or stops.
            l_objRun.Manager.InitializeBackup(Param(OperationParam.WriterType.PST, 0, p_dtFrom, p_dtTo), new List<string>());
            return l_objRun;
        }

        /// <summary>Runs BackupAndPress with the progress window's Pause and waits until the pause has taken hold.</summary>
        private Run BackupAndPause(DateTime? p_dtFrom = null, DateTime? p_dtTo = null)
        {
            ManualResetEvent l_objPaused = new ManualResetEvent(false);
            Run l_objRun = BackupAndPress(r =>
            {
                // Pause sets both flags before PauseBackup, and the resume in the tests clears
                // both again.
                MessageClass.IsPause = MessageClass.IsStop = true;
                r.Manager.PauseBackup();
                l_objPaused.Set();
            }, p_dtFrom, p_dtTo);
            // The 30-second wait makes a pause that never takes hold fail the test instead of
            // hanging it.
            Assert.True(l_objPaused.WaitOne(30000));
            return l_objRun;
        }

        [Fact]
        public void J10_PauseResumesWithoutRepeatsAndStopEndsTheRun()
        {
            AddItems(User1, "Inbox", "IPM.Note", 90);
            SelectFolders("Inbox");
            string l_strPst = Path.Combine(m_strDest, User1 + ".pst");

            Run l_objRun = BackupAndPause();
            Assert.Equal(0, l_objRun.OperationCompleted);
            // The state saved for resuming must not hold the user's password in plain text.
            Assert.DoesNotContain("Passw0rd1", File.ReadAllText(l_objRun.Manager.m_ReadManager.m_StrSerializePath));
            // Inbox holds 92 mails, 90 added plus 2 from the sample, so a paused run has reported
            // at most 91.
            Assert.InRange(Count(l_objRun, User1, 1), 0, 91);
            MessageClass.IsPause = MessageClass.IsStop = false;
            // With both flags cleared, PauseBackup resumes the run. It returns true and finishes
            // it before returning, so OperationCompleted is 1 at once.
            Assert.True(l_objRun.Manager.PauseBackup());
            Assert.Equal(1, l_objRun.OperationCompleted);
            List<string> l_lstSubjects = ReadPst(l_strPst, new List<Folder>()).OfType<Mail>().Select(m => m.Subject).ToList();
            // 92 distinct subjects and 92 mails show that the resumed run wrote every mail once
            // and repeated none.
            Assert.Equal(92, l_lstSubjects.Distinct().Count());
            Assert.Equal(92, l_lstSubjects.Count);
            Assert.Equal(92, Count(l_objRun, User1, 1));

            // Deleting the PST first leaves only what the stopped run writes.
            File.Delete(l_strPst);
            Run l_objStopped = BackupAndPress(r =>
            {
                MessageClass.IsStop = true;
                r.Manager.StopBackup();
            });
            Assert.Equal(0, l_objStopped.OperationCompleted);
            // The 10 mails read before the press must be there, and fewer than all 92, showing the
            // stop cut the run short.
            Assert.InRange(ReadPst(l_strPst, new List<Folder>()).Count, 10, 91);
        }

        [Fact]
        public void J10_ResumeKeepsTheDateFilter()
        {
            AddItems(User1, "Inbox", "IPM.Note", 90);
            SelectFolders("Inbox");
            // A two-day filter over the hourly mails added above.
            Run l_objRun = BackupAndPause(new DateTime(2024, 1, 1), new DateTime(2024, 1, 2));
            MessageClass.IsPause = MessageClass.IsStop = false;
            Assert.True(l_objRun.Manager.PauseBackup());

            // Mails received from 00:00:01 on the first day to the end of the second: IPM.Note 1 to IPM.Note 47.
            List<string> l_lstSubjects = ReadPst(Path.Combine(m_strDest, User1 + ".pst"), new List<Folder>()).OfType<Mail>().Select(m => m.Subject).ToList();
            Assert.Equal(Enumerable.Range(1, 47).Select(i => "IPM.Note " + i).OrderBy(s => s), l_lstSubjects.OrderBy(s => s));
        }

        [Fact]
        public void J14_DemoWritesNoMoreThanTheDemoCountsPerMailbox()
        {
            // Counting the sample items, the mailbox holds 113 mails, 31 meetings and 32 contacts
            // or lists. The demo caps them at 100, 25 and 25.
            AddItems(User1, "Inbox", "IPM.Note", 110);
            AddItems(User1, "Calendar", "IPM.Appointment", 30);
            AddItems(User1, "Contacts", "IPM.Contact", 30);
            SelectFolders("Inbox", "Inbox\\Projects", "Calendar", "Contacts");
            Run l_objRun = NewRun();

            l_objRun.Manager.InitializeBackup(Param(OperationParam.WriterType.PST, 0), new List<string>());

            Assert.Equal(1, l_objRun.OperationCompleted);
            List<object> l_lstItems = ReadPst(Path.Combine(m_strDest, User1 + ".pst"), new List<Folder>());
            Assert.Equal(100, l_lstItems.OfType<Mail>().Count());
            Assert.Equal(25, l_lstItems.OfType<AppointmentItem>().Count());
            Assert.Equal(25, l_lstItems.Count(i => i is ContactItem || i is DistListItem));
            // The reported counts must match the capped numbers written, not the totals on the
            // server.
            Assert.Equal(new[] { 100, 25, 25 }, new[] { Count(l_objRun, User1, 1), Count(l_objRun, User1, 2), Count(l_objRun, User1, 3) });
        }
    }
}
