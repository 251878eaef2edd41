/*
 * Runs the Office 365 reader loaded from ReaderOffice365.dll against a file-backed Exchange server
 * folder built for each test. The constructor writes three accounts, of which only the admin may
 * impersonate, and fills two mailboxes with mails, a subfolder, a meeting, a contact and a group.
 * It then points O365_STANDIN_ROOT at that folder, and Dispose restores the old value. Scan builds
 * the create and download parameters, subscribes bag-filling handlers to the reader's events and
 * runs one synchronous scan. The tests then check the bags, the completions and the last error
 * code, and one test reuses the returned reader for GetFolderItems.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ExchangeOnlineStandIn;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2.ICloudReader;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace QuavaDex.Tests
{
    /// <summary>
    /// The Office 365 reader (007) as O365ReadingManager creates and drives it, on a server folder made here.
    /// </summary>
    [Collection("O365_STANDIN_ROOT")]
    public class Office365ReaderTests : IDisposable
    {
        /// <summary>
        /// Only Admin gets the third "impersonation" field in accounts.csv, so only Admin can read
        /// other mailboxes in the impersonation test.
        /// </summary>
        private const string User = "user@contoso.test", Other = "other@contoso.test", Admin = "admin@contoso.test";
        /// <summary>
        /// The Report mail carries these bytes as its attachment, and the test compares the
        /// read-back attachment with them byte for byte.
        /// </summary>
        private static readonly byte[] AttachmentBytes = Encoding.UTF8.GetBytes("Quarterly figures: 42");
        /// <summary>
        /// A GUID suffix gives each test instance its own server folder, which Dispose deletes
        /// recursively.
        /// </summary>
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "o365reader_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved before the constructor overwrites the variable, so Dispose can put the previous
        /// value back.
        /// </summary>
        private readonly string m_strOldRoot = Environment.GetEnvironmentVariable("O365_STANDIN_ROOT");

        /// <summary>What one Scan reported through the reader's events.</summary>
        private class Reading
        {
            /// <summary>
            /// The bags let handlers add items from whatever thread raises the events. Bags keep no
            /// order, so the tests sort the items or pick them with Single.
            /// </summary>
            public ConcurrentBag<Folder> Folders = new ConcurrentBag<Folder>();
            public ConcurrentBag<Mailbox> Mailboxes = new ConcurrentBag<Mailbox>();
            public ConcurrentBag<Mail> Mails = new ConcurrentBag<Mail>();
            public ConcurrentBag<AppointmentItem> Appointments = new ConcurrentBag<AppointmentItem>();
            public ConcurrentBag<ContactItem> Contacts = new ConcurrentBag<ContactItem>();
            public ConcurrentBag<DistListItem> Lists = new ConcurrentBag<DistListItem>();
            public ConcurrentBag<ClsMailboxCompletion> Completions = new ConcurrentBag<ClsMailboxCompletion>();
            /// <summary>
            /// Kept so a test can call GetFolderItems on the same reader after Scan has returned.
            /// </summary>
            public ICloudReader Reader;
            /// <summary>
            /// Filled from GetLastErrorCode once Scan returns. ErrorMessage receives the out text.
            /// </summary>
            public int ErrorCode;
            public string ErrorMessage;
        }

        public Office365ReaderTests()
        {
            Directory.CreateDirectory(m_strRoot);
            // Each line is "address,password", with an optional third field. For example, the
            // Admin line is written as admin address, "adminpw" and "impersonation".
            File.WriteAllLines(Path.Combine(m_strRoot, "accounts.csv"), new[] { User + ",pw1", Other + ",pw2", Admin + ",adminpw,impersonation" });
            // The server is opened on the explicit root, so building the content does not depend
            // on the environment variable that is set at the end.
            ExchangeServer l_Server = new ExchangeServer(m_strRoot);
            ServerFolder l_Root = l_Server.GetRoot(User);
            ServerFolder l_Inbox = l_Root.FindChild("Inbox");
            // The Report mail (4 March 2024) has a From, a To and a Cc recipient. The first test
            // expects them as SenderEmailAddress, To and CC, and the mail's attachment must arrive
            // as a model Attachment.
            ServerItem l_Mail = NewItem("IPM.Note", "Report", new DateTime(2024, 3, 4, 9, 16, 0));
            l_Mail.Set(PropertyNames.Body, "The report is attached.");
            l_Mail.Recipients.Add(new ServerRecipient("From", "Other", Other));
            l_Mail.Recipients.Add(new ServerRecipient("To", "User", User));
            l_Mail.Recipients.Add(new ServerRecipient("Cc", "Admin", Admin));
            l_Mail.Attachments.Add(new ServerAttachment { Name = "report.txt", ContentType = "text/plain", Content = AttachmentBytes });
            l_Inbox.SaveItem(l_Mail);
            // Lunch (10 May 2024) is the only Inbox mail inside the May windows used by the date
            // filter checks.
            l_Inbox.SaveItem(NewItem("IPM.Note", "Lunch", new DateTime(2024, 5, 10, 11, 1, 0)));
            // Kick-off sits in Inbox\Projects. An own-mailbox scan reaches it only when that
            // subfolder is listed, and its 3 June date falls outside the May filters.
            l_Inbox.CreateChild("Projects", "IPF.Note").SaveItem(NewItem("IPM.Note", "Kick-off", new DateTime(2024, 6, 3, 8, 0, 0)));
            // This mail is in the second mailbox and is reached only by the impersonation scan,
            // which finds it by its folder path.
            l_Server.GetRoot(Other).FindChild("Inbox").SaveItem(NewItem("IPM.Note", "Other's mail", new DateTime(2024, 4, 1)));
            // Deleted Items is never in an own-mailbox folder list, but the impersonation scan
            // still delivers this mail, which gives 5 mails in total.
            l_Root.FindChild("Deleted Items").SaveItem(NewItem("IPM.Note", "Old", new DateTime(2024, 5, 1)));
            // The meeting is received on 1 May and runs from 10:00 to 11:00 on 6 May. The first
            // test expects Duration 60, and the date filter test keeps it in the 30 April–31 May
            // window.
            ServerItem l_Meeting = NewItem("IPM.Appointment", "Team meeting", new DateTime(2024, 5, 1));
            l_Meeting.SetDate(PropertyNames.Start, new DateTime(2024, 5, 6, 10, 0, 0));
            l_Meeting.SetDate(PropertyNames.End, new DateTime(2024, 5, 6, 11, 0, 0));
            l_Meeting.Set(PropertyNames.Location, "Room 1");
            l_Meeting.Recipients.Add(new ServerRecipient("Attendee", "Other", Other));
            l_Root.FindChild("Calendar").SaveItem(l_Meeting);
            ServerFolder l_Contacts = l_Root.FindChild("Contacts");
            // Contacts and groups get a null subject and carry their names in their own
            // properties.
            ServerItem l_Contact = NewItem("IPM.Contact", null, new DateTime(2024, 1, 15));
            l_Contact.Set(PropertyNames.GivenName, "Jane");
            l_Contact.Set(PropertyNames.Surname, "Doe");
            l_Contact.Set(PropertyNames.EmailAddress1, "jane@contoso.test");
            l_Contacts.SaveItem(l_Contact);
            // The group's two members are expected back in this order, as DistListEntry e-mail
            // IDs.
            ServerItem l_Group = NewItem("IPM.DistList", null, new DateTime(2024, 1, 16));
            l_Group.Set(PropertyNames.DisplayName, "Team");
            l_Group.Recipients.Add(new ServerRecipient("Member", "Jane Doe", "jane@contoso.test"));
            l_Group.Recipients.Add(new ServerRecipient("Member", "Other", Other));
            l_Contacts.SaveItem(l_Group);
            // Set last, once the content exists. Classes in the same xUnit collection run one at a
            // time, so none of them sees this root while another test is running.
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strRoot);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strOldRoot);
            // The recursive delete also removes the account file and everything the server wrote
            // under the root.
            Directory.Delete(m_strRoot, true);
        }

        /// <summary>
        /// The subject is set even when it is null, which is what the contact and the group are
        /// given.
        /// </summary>
        private static ServerItem NewItem(string p_strClass, string p_strSubject, DateTime p_dtReceived)
        {
            // The item class string, such as "IPM.Note" or "IPM.Contact", decides which model type
            // the reader raises for the item.
            ServerItem l_Item = new ServerItem { ItemClass = p_strClass };
            l_Item.Set(PropertyNames.Subject, p_strSubject);
            l_Item.SetDate(PropertyNames.DateTimeReceived, p_dtReceived);
            return l_Item;
        }

        /// <summary>
        /// Creates the reader as O365ReadingManager.InitializeReader does (ReaderManager.GetReader on the DLL and class of XML/SYSReaderDLLPaths.xml),
        /// subscribes to its events and scans as O365ReadingManager.scan does (own mailbox: the chosen folders; impersonation: the user list).
        /// </summary>
        private Reading Scan(string p_strUser, string p_strPassword, bool p_bImpersonation, List<string> p_UserList, DateTime p_dtFrom, DateTime p_dtTo, params string[] p_Folders)
        {
            // Reads every item kind. The other overload can switch calendar and contact reading
            // off.
            return Scan(p_strUser, p_strPassword, p_bImpersonation, p_UserList, p_dtFrom, p_dtTo, true, p_Folders);
        }

        /// <summary>
        /// p_bAllKinds drives only the calendar and contact check boxes. Mail is always on, so
        /// turning the flag off still reads mail.
        /// </summary>
        private Reading Scan(string p_strUser, string p_strPassword, bool p_bImpersonation, List<string> p_UserList, DateTime p_dtFrom, DateTime p_dtTo, bool p_bAllKinds, params string[] p_Folders)
        {
            // The signed-in account goes into the admin fields with or without impersonation. The
            // demo flag makes the reader apply the demo limits set below.
            O365CreateParams l_objParams = new O365CreateParams
            {
                o365AdminID = p_strUser, O365AdminPassword = p_strPassword, userImpersonation = p_bImpersonation, o365UserList = p_UserList,
                m_strDeSerialiseFilePath = m_strRoot, m_strDestinationPath = m_strRoot, m_IsDemoVersion = true
            };
            // Loads the reader class by name from the DLL in the test output folder and passes the
            // create parameters and the key string as constructor arguments.
            ICloudReader l_objReader = (ICloudReader)new TORTEZA.ReaderManager.ReaderManager().GetReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReaderOffice365.dll"),
                "TORTEZA.Office365Reader.Office365MailReader", new object[] { l_objParams, "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}" });
            Reading l_objReading = new Reading();
            // The events carry untyped objects. The casts make a test fail with an exception if
            // the reader raises a different model type.
            l_objReader.eGetFolder += f => l_objReading.Folders.Add((Folder)f);
            l_objReader.eGetMailbox += m => l_objReading.Mailboxes.Add((Mailbox)m);
            l_objReader.eGetMail += m => l_objReading.Mails.Add((Mail)m);
            // The subject and user arguments of the calendar event are dropped. Only the
            // appointment itself is kept.
            l_objReader.eveCalendarEntry += (a, subject, user) => l_objReading.Appointments.Add((AppointmentItem)a);
            l_objReader.eventContactFound += c => l_objReading.Contacts.Add(c);
            l_objReader.eventDistListFound += d => l_objReading.Lists.Add(d);
            l_objReader.eventMailboxCompletion += c => l_objReading.Completions.Add(c);
            // Uses one worker thread and migrate mode with full bodies. The dates are passed as
            // strings formatted in the current culture, so the reader has to parse them in that
            // culture too.
            DownloadParams l_objDownload = new DownloadParams
            {
                m_objScanType = ScanType.Scan_All, m_objMode = Mode.MIGRATE, m_iNumOfThreadsInPool = 1, DownloadOnlyHeaders = false, IsDownloadAll_MAIL = true,
                m_ObjScanObjectList = new CheckItemType { bChkAll = true, bCkhMail = true, bCkhCalendar = p_bAllKinds, bCkhContact = p_bAllKinds },
                FromFilterDate = p_dtFrom.ToString(), ToFilterDate = p_dtTo.ToString(),
                demolimit = new ItemDownloadlimit { Contactdemolimit = 25, Maildemolimit = 100 }
            };
            // Only an own-mailbox scan is limited to a folder list. An impersonation scan reads
            // every folder of each listed user.
            if (!p_bImpersonation)
            {
                // Each name becomes a full store path with a trailing backslash. For example,
                // "Inbox\\Projects" turns into \\ + User + \Top of Information
                // Store\Inbox\Projects\.
                l_objDownload.IncludeFoldrList = new ArrayList(p_Folders.Select(f => "\\\\" + p_strUser + "\\Top of Information Store\\" + f + "\\").ToList());
                l_objDownload.IsIncludeFolders = true;
            }
            // The tests read the bags as soon as Scan returns, so they count on every event having
            // been raised by then.
            l_objReader.Scan(l_objDownload);
            // The code is returned and the message arrives through the out parameter into the same
            // Reading.
            l_objReading.ErrorCode = l_objReader.GetLastErrorCode(out l_objReading.ErrorMessage);
            l_objReading.Reader = l_objReader;
            return l_objReading;
        }

        [Fact]
        public void OwnMailbox_ChosenFoldersArriveAsModelItems()
        {
            // Deleted Items is not listed, so the mail called Old must not appear.
            Reading l_objReading = Scan(User, "pw1", false, null, DateTime.MinValue, DateTime.MaxValue, "Inbox", "Inbox\\Projects", "Calendar", "Contacts");

            // The expected message keeps its leading space exactly as given.
            Assert.Equal(" Download completed successfully.", l_objReading.ErrorMessage);
            Assert.Equal(User, Assert.Single(l_objReading.Mailboxes).m_strMailboxName);
            // The reported subfolder path has no trailing backslash, unlike the entries of the
            // include list, and its type is ITEM.
            Assert.Contains(l_objReading.Folders, f => f.m_folderPath == "\\\\" + User + "\\Top of Information Store\\Inbox\\Projects" && f.m_FolderType == FolderType.ITEM);
            // Exactly three mails arrive: Report and Lunch from Inbox and Kick-off from Projects.
            // Sorting removes the bag's order.
            Assert.Equal(new[] { "Kick-off", "Lunch", "Report" }, l_objReading.Mails.Select(m => m.Subject).OrderBy(s => s));
            Mail l_objMail = l_objReading.Mails.Single(m => m.Subject == "Report");
            Assert.Equal(Other, l_objMail.SenderEmailAddress);
            Assert.Equal(User, l_objMail.To);
            Assert.Equal(Admin, l_objMail.CC);
            Assert.Equal("The report is attached.", l_objMail.Body);
            Assert.Equal(new DateTime(2024, 3, 4, 9, 16, 0), l_objMail.ReceivedDateTime);
            Assert.EndsWith("Top of Information Store\\Inbox", l_objMail.FolderPath);
            // Attachments is an untyped collection, so it is cast to object before Single picks
            // the one entry.
            TORTEZA.SysMessagingItems.Attachment l_objAttachment = (TORTEZA.SysMessagingItems.Attachment)Assert.Single(l_objMail.Attachments.Cast<object>());
            Assert.Equal("report.txt", l_objAttachment.FileName);
            Assert.Equal(AttachmentBytes, l_objAttachment.AsArray);
            // The mail's ID points back at the ID of the Inbox folder event, which links each item
            // to its reported folder.
            Assert.Equal(l_objReading.Folders.Single(f => f.m_strFolderName == "Inbox").m_objFolderID.m_strFolderID, l_objMail.m_objMailID.m_objFolderID.m_strFolderID);

            AppointmentItem l_objMeeting = Assert.Single(l_objReading.Appointments);
            Assert.Equal("Team meeting", l_objMeeting.Subject);
            Assert.Equal("Room 1", l_objMeeting.Location);
            // 10:00 to 11:00 gives 60 minutes.
            Assert.Equal(60, l_objMeeting.Duration);
            // The attendee arrives as a DistListEntry in the appointment's recipients.
            Assert.Equal(Other, ((DistListEntry)Assert.Single(l_objMeeting.Recipients.Cast<object>())).EmailID);
            ContactItem l_objContact = Assert.Single(l_objReading.Contacts);
            Assert.Equal("Jane", l_objContact.FirstName);
            Assert.Equal("jane@contoso.test", l_objContact.Email1Address);
            DistListItem l_objList = Assert.Single(l_objReading.Lists);
            Assert.Equal("Team", l_objList.DLName);
            // Members come back in the order they were saved.
            Assert.Equal(new[] { "jane@contoso.test", Other }, l_objList.Members.Cast<DistListEntry>().Select(e => e.EmailID));

            // GetFolderItems reads one reported folder again, here with the mail date filter
            GetParams l_objGet = new GetParams { ObjectFilter = new FilterOption { bIsEmailFilter = true, ObjDateMailFrom = new DateTime(2024, 5, 1), ObjDateMailTo = new DateTime(2024, 5, 31) } };
            // Inbox is read again with 1–31 May 2024 as the window. Report (4 March) is dropped
            // and Lunch (10 May) passes. Kick-off is not read because it is in the subfolder. The
            // handlers still add to the same bags.
            Assert.True(l_objReading.Reader.GetFolderItems(l_objGet, l_objReading.Folders.Single(f => f.m_strFolderName == "Inbox").m_objFolderID));
            // The second read adds one more Lunch to the three mails of the scan.
            Assert.Equal(new[] { "Kick-off", "Lunch", "Lunch", "Report" }, l_objReading.Mails.Select(m => m.Subject).OrderBy(s => s));
        }

        [Fact]
        public void DateFilterAndItemKinds_KeepOnlyTheChosenItems()
        {
            // In the window 30 April–31 May 2024, Report (March) and Kick-off (3 June) fall out
            // and Lunch (10 May) stays. The meeting, received on 1 May, also stays.
            Reading l_objReading = Scan(User, "pw1", false, null, new DateTime(2024, 4, 30), new DateTime(2024, 5, 31), "Inbox", "Inbox\\Projects", "Calendar");
            Assert.Equal("Lunch", Assert.Single(l_objReading.Mails).Subject);
            Assert.Equal("Team meeting", Assert.Single(l_objReading.Appointments).Subject);

            // Calendar and Contacts are listed as folders, but their item kinds are switched off,
            // so only mail arrives.
            l_objReading = Scan(User, "pw1", false, null, new DateTime(2024, 4, 30), new DateTime(2024, 5, 31), false, "Inbox", "Calendar", "Contacts");
            Assert.Equal("Lunch", Assert.Single(l_objReading.Mails).Subject);
            Assert.Empty(l_objReading.Appointments);
            Assert.Empty(l_objReading.Contacts);
        }

        [Fact]
        public void Impersonation_ReadsOtherMailboxesOnlyWithTheRight()
        {
            // The third address is not in accounts.csv.
            Reading l_objAdmin = Scan(Admin, "adminpw", true, new List<string> { User, Other, "nobody@contoso.test" }, DateTime.MinValue, DateTime.MaxValue);
            // Five mails arrive: Report, Lunch, Kick-off and Old from User, plus the one mail of
            // Other.
            Assert.Equal(5, l_objAdmin.Mails.Count);
            Assert.Equal("Other's mail", Assert.Single(l_objAdmin.Mails, m => m.FolderPath.Contains(Other)).Subject);
            // Only the two mailboxes that opened are reported. The unknown address raises no
            // mailbox event.
            Assert.Equal(new[] { Other, User }, l_objAdmin.Mailboxes.Select(m => m.m_strMailboxName).OrderBy(s => s));
            // The unknown address still gets a completion, carrying the invalid user name or
            // password code.
            Assert.Equal((int)ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD, l_objAdmin.Completions.Single(c => c.UserName == "nobody@contoso.test").ErrorCode);

            // Other has no impersonation field, so it is refused access to User's mailbox.
            Reading l_objNoRight = Scan(Other, "pw2", true, new List<string> { User }, DateTime.MinValue, DateTime.MaxValue);
            Assert.Empty(l_objNoRight.Mails);
            Assert.Equal((int)ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD, Assert.Single(l_objNoRight.Completions).ErrorCode);
        }

        [Fact]
        public void WrongPassword_IsRefused()
        {
            Reading l_objReading = Scan(User, "wrong", false, null, DateTime.MinValue, DateTime.MaxValue, "Inbox");

            // The refused sign-in shows up as the last error code of the scan.
            Assert.Equal((int)ErrorCode_Messages.ERROR_INVALID_USERNAMEORPASSWORD, l_objReading.ErrorCode);
            Assert.Empty(l_objReading.Mailboxes);
            // Even without an opened mailbox, one completion is raised, naming the account.
            Assert.Equal(User, Assert.Single(l_objReading.Completions).UserName);
        }
    }
}
