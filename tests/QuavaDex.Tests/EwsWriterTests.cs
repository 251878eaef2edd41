/*
 * Restores one item of each kind (mail, two appointments, contact, distribution list, task,
 * journal and note) through an Exchange writer loaded from its DLL, then reopens the written
 * mailbox folders under a temporary root and checks the stored properties. The constructor builds
 * that root with an accounts file and points an environment variable at it, and Dispose puts the
 * variable back and deletes the folder, so each test starts against an empty server. The writer's
 * success and failure events feed two lists that the test compares with the restore order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ExchangeOnlineStandIn;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace QuavaDex.Tests
{
    /// <summary>
    /// The Office 365 writer (part 006) over the Independentsoft stand-in: created as 008 creates it (003's WriterManager,
    /// factory Office365Factory), driven with the IWriter calls of O365WritingManager.AddtoOffice365, read back from the
    /// server folder.
    /// </summary>
    [Collection("O365_STANDIN_ROOT")]
    public class EwsWriterTests : IDisposable
    {
        /// <summary>
        /// A fresh directory for each test instance; the GUID keeps runs from sharing or reusing a
        /// root.
        /// </summary>
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "ewswriter-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so Dispose can put back whatever value the variable held before, including none at
        /// all.
        /// </summary>
        private readonly string m_strOldRoot = Environment.GetEnvironmentVariable("O365_STANDIN_ROOT");
        /// <summary>
        /// Filled by the writer's OnExportSuccess handler in export order; the test compares its
        /// item types against the order of the Restore calls.
        /// </summary>
        private readonly List<ItemInfo> m_objSucceeded = new List<ItemInfo>();
        /// <summary>
        /// Must stay empty: any item the writer reports as failed lands here.
        /// </summary>
        private readonly List<ItemInfo> m_objFailed = new List<ItemInfo>();

        public EwsWriterTests()
        {
            Directory.CreateDirectory(m_strRoot);
            // Each line is address and password; only the admin line carries a third field marking
            // impersonation, and CreateWriter logs on with that admin account.
            File.WriteAllLines(Path.Combine(m_strRoot, "accounts.csv"), new[]
                { "admin@contoso.test,AdminPass1,impersonation", "user1@contoso.test,Passw0rd1", "user2@contoso.test,Passw0rd2" });
            // Set only after the accounts file exists, so the root is complete when anything reads
            // it.
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strRoot);
        }

        public void Dispose()
        {
            // The variable is restored before the recursive delete, so a failing delete still
            // leaves the environment as it was.
            Environment.SetEnvironmentVariable("O365_STANDIN_ROOT", m_strOldRoot);
            Directory.Delete(m_strRoot, true);
        }

        /// <summary>
        /// Returns null when the writer manager yields no writer; event handlers are attached only
        /// when a writer exists, and callers assert non-null.
        /// </summary>
        private IWriter CreateWriter(string p_strAdmin, string p_strPassword, string p_strMailbox, bool p_bImpersonation)
        {
            // The admin credentials and the target mailbox are passed separately; with
            // impersonation on, the items are expected in the target mailbox, which the test
            // confirms by reading that mailbox back.
            CreateMailboxWriterParams l_objParams = new CreateMailboxWriterParams
            {
                tempPath = Path.GetTempPath(),
                ISOffice365UserImpersonation = p_bImpersonation,
                userInfo = new ExchangeUserCredentials
                {
                    UserAdmin = new Credentials(p_strAdmin, p_strPassword),
                    SamAccountName = p_strMailbox,
                    ExchangeVersion = ExchangeVersion.Exchange_Server_2013
                }
            };
            // The writer assembly is expected beside the test binaries; the manager gets this
            // path, the factory name and the params array.
            string l_strDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TORTEZA.ExchangeEwsWriter.dll");
            IWriter l_objWriter = (IWriter)new TORTEZA.WriterManager.WriterManager().GetWriter(l_strDll, "Office365Factory", new object[] { l_objParams });
            if (l_objWriter != null)
            {
                // Method-group handlers append each reported ItemInfo, so both lists keep the
                // order in which the writer raised the events.
                l_objWriter.OnExportSuccess += m_objSucceeded.Add;
                l_objWriter.OnExportFailure += m_objFailed.Add;
            }
            return l_objWriter;
        }

        /// <summary>The IWriter calls AddtoOffice365 makes for one item.</summary>
        private static void Restore(IWriter p_objWriter, string p_strFolderPath, FolderType p_FolderType, GenericMessageItem p_objItem)
        {
            Folder l_objFolder = new Folder { m_folderPath = p_strFolderPath, m_FolderType = p_FolderType };
            p_objWriter.DiskFullContinue = true;
            // AddFolder is called for every item, including paths already created by an earlier
            // item (Friends twice, Calendar before Calendar\Fairs), so it has to succeed on an
            // existing folder.
            Assert.True(p_objWriter.AddFolder(l_objFolder));
            // The outcome of the item is checked later through the event lists rather than here.
            p_objWriter.AddItem(l_objFolder, new CreateParams { objGenericMsgItem = p_objItem });
        }

        private ServerItem ReadSingle(string p_strMailbox, params string[] p_strPath)
        {
            ServerFolder l_objFolder = new ExchangeServer(m_strRoot).GetRoot(p_strMailbox);
            foreach (string l_strName in p_strPath)
                l_objFolder = l_objFolder.FindChild(l_strName);
            // Single() throws unless the folder holds exactly one item, so this helper also
            // catches an item written twice.
            return l_objFolder.GetItems().Single();
        }

        [Fact]
        public void Restore_ItemsOfEachKind_LandInTheImpersonatedMailbox()
        {
            IWriter l_objWriter = CreateWriter("admin@contoso.test", "AdminPass1", "user1@contoso.test", true);
            Assert.NotNull(l_objWriter);

            // Kept for the comparison after conversion to UTC; its kind is unspecified, so
            // ToUniversalTime treats it as local time.
            DateTime l_dtReceived = new DateTime(2024, 3, 4, 9, 16, 0);
            Mail l_objInner = new Mail { Subject = "Forwarded", Body = "inner" };
            l_objInner.Attachments.Add(new Attachment { FileName = "inner.txt", AsArray = Encoding.UTF8.GetBytes("i") });
            // Importance 2 and Sensitivity 2 are expected back as High and Private, and the
            // category string must come back unchanged.
            Mail l_objMail = new Mail { Subject = "Quarterly report", Body = "Figures attached.", SenderEmailAddress = "user2@contoso.test",
                SenderName = "User Two", To = "user1@contoso.test", Importance = 2, Sensitivity = 2, ReceivedDateTime = l_dtReceived, Categories = "Red;Blue" };
            l_objMail.Attachments.Add(new Attachment { FileName = "report.txt", AsArray = Encoding.UTF8.GetBytes("42"), ContentID = "cid1" });
            // An embedded message that has its own attachment checks that nested items are
            // written, not only flat files.
            l_objMail.Attachments.Add(new Attachment { IsEmbeded = true, EmbeddedMessage = l_objInner });
            // A two-level path under the inbox; ReadSingle later walks Inbox and then Projects to
            // find it.
            Restore(l_objWriter, "Inbox\\Projects", FolderType.INBOX, l_objMail);

            // BusyStatus 2, Sensitivity 1 and FlagStatus 2 are asserted below as Busy, Personal
            // and Flagged.
            AppointmentItem l_objAppointment = new AppointmentItem { Subject = "Team meeting", Location = "Room 1", BusyStatus = 2, Sensitivity = 1,
                Start = new DateTime(2024, 5, 6, 10, 0, 0), End = new DateTime(2024, 5, 6, 11, 0, 0), RequiredAttendees = "user2@contoso.test",
                FlagStatus = 2, IsRecurring = true, RecurrenceString = "Occurs every Monday and Friday", RecurrenceObject = new Recurrence() };
            l_objAppointment.RecurrenceObject.m_RecurrencePattern = RecType.olRecursWeekly;
            l_objAppointment.RecurrenceObject.RecurrenceStartDate = l_objAppointment.Start;
            l_objAppointment.RecurrenceObject.WeeklyRecurrence.Interval = 1;
            // Day numbers 1 and 5 come back as Monday and Friday; EndAfter with Occurrence 10
            // yields a Numbered range that ends in NumberOfOccurrences=10.
            l_objAppointment.RecurrenceObject.WeeklyRecurrence.WeekDays = "1;5";
            l_objAppointment.RecurrenceObject.WeeklyRecurrence.EndAfter = true;
            l_objAppointment.RecurrenceObject.WeeklyRecurrence.Occurrence = 10;
            Restore(l_objWriter, "Calendar", FolderType.CalendarFolder, l_objAppointment);
            // A relative yearly rule (last Sunday of March, no end date) must come out as
            // RelativeYearly with Range=NoEnd.
            AppointmentItem l_objYearly = new AppointmentItem { Subject = "Spring fair", IsRecurring = true, RecurrenceString = "yearly", RecurrenceObject = new Recurrence() };
            l_objYearly.RecurrenceObject.m_RecurrencePattern = RecType.olRecursYearly;
            l_objYearly.RecurrenceObject.RecurrenceStartDate = new DateTime(2024, 3, 31);
            l_objYearly.RecurrenceObject.YearlyRecurrence.RecSubType = RecSubType.BYDAY;
            l_objYearly.RecurrenceObject.YearlyRecurrence.MonthOfYearEnum = Months.olMarch;
            l_objYearly.RecurrenceObject.YearlyRecurrence.WeekEnum = Weeks.Last;
            l_objYearly.RecurrenceObject.YearlyRecurrence.WeekDaysEnum = WeekDays.Sunday;
            l_objYearly.RecurrenceObject.YearlyRecurrence.NoEndDate = true;
            Restore(l_objWriter, "Calendar\\Fairs", FolderType.CalendarFolder, l_objYearly);

            // Sensitivity 3 and Gender 1 are expected as Confidential and Female, and the display
            // name is built from the first and last names.
            Restore(l_objWriter, "Friends", FolderType.CONTACTS, new ContactItem { FirstName = "Jane", LastName = "Doe",
                Email1Address = "jane.doe@contoso.test", BusinessTelephoneNumber = "+1 555 0100", Sensitivity = 3, Gender = 1 });
            // Goes into the same Friends folder as the contact, so the checks below pick items by
            // ItemClass instead of using ReadSingle.
            Restore(l_objWriter, "Friends", FolderType.CONTACTS, new DistListItem { Subject = "Project team", Members = new ArrayList {
                new DistListEntry { Name = "Jane Doe", EmailID = "jane.doe@contoso.test" }, new DistListEntry { Name = "User Two", EmailID = "user2@contoso.test" } } });
            // In-progress status, 50 percent and Priority 1 are expected back as InProgress, "50"
            // and High.
            Restore(l_objWriter, "Tasks", FolderType.TASKS, new TaskItem { Subject = "Plan", DueDate = new DateTime(2024, 6, 1),
                Status = Status.tsk_inprogress, PercentComplete = 50, Priority = 1 });
            // FlagStatus 1 is expected to read back as Complete, and the Type string becomes the
            // journal type.
            Restore(l_objWriter, "Journal", FolderType.JOURNAL, new JournalItem { Subject = "Call", Type = "Phone call", Duration = 30, FlagStatus = 1 });
            // Color 3 and Importance 2 are expected as Pink and High.
            Restore(l_objWriter, "Notes", FolderType.STICKYNOTES, new NoteItem { Subject = "Remember", Body = "milk", Color = 3, Importance = 2 });

            Assert.Empty(m_objFailed);
            // Eight successes in restore order; the distribution list reports the Contact type,
            // just as the contact does.
            Assert.Equal(new[] { ItemType.Mail, ItemType.Appointment, ItemType.Appointment, ItemType.Contact, ItemType.Contact, ItemType.Tasks, ItemType.Journal, ItemType.Note },
                m_objSucceeded.Select(i => i.Type).ToArray());

            ServerItem l_objSaved = ReadSingle("user1@contoso.test", "Inbox", "Projects");
            // The folder class comes from the FolderType given to AddFolder: INBOX gives IPF.Note.
            Assert.Equal("IPF.Note", l_objSaved.Folder.FolderClass);
            Assert.Equal(new[] { "Quarterly report", "Figures attached.", "High", "Private", "Red;Blue" }, new[] { PropertyNames.Subject,
                PropertyNames.Body, PropertyNames.Importance, PropertyNames.Sensitivity, PropertyNames.Categories }.Select(l_objSaved.Get));
            // Both sides are converted to UTC, so the check holds whatever DateTimeKind the server
            // returns.
            Assert.Equal(l_dtReceived.ToUniversalTime(), l_objSaved.GetDate(PropertyNames.DateTimeReceived).Value.ToUniversalTime());
            // The sender is stored as a From recipient, ahead of the To recipient.
            Assert.Equal(new[] { "From:user2@contoso.test", "To:user1@contoso.test" }, l_objSaved.Recipients.Select(r => r.Kind + ":" + r.Address));
            Assert.Equal("42", Encoding.UTF8.GetString(l_objSaved.Attachments[0].Content));
            Assert.Equal("cid1", l_objSaved.Attachments[0].ContentId);
            Assert.Equal("Forwarded", l_objSaved.Attachments[1].EmbeddedItem.Get(PropertyNames.Subject));
            Assert.Equal("inner.txt", l_objSaved.Attachments[1].EmbeddedItem.Attachments.Single().Name);

            l_objSaved = ReadSingle("user1@contoso.test", "Calendar");
            Assert.Equal(new[] { "Room 1", "Busy", "Personal", "Flagged" }, new[] { PropertyNames.Location, PropertyNames.LegacyFreeBusyStatus,
                PropertyNames.Sensitivity, PropertyNames.FlagStatus }.Select(l_objSaved.Get));
            // Only the prefix and the suffix are pinned; the fields between them, such as the
            // start date, are not checked.
            Assert.StartsWith("Pattern=Weekly;Interval=1;DaysOfWeek=Monday,Friday;Range=Numbered;", l_objSaved.Get(PropertyNames.Recurrence));
            Assert.EndsWith(";NumberOfOccurrences=10", l_objSaved.Get(PropertyNames.Recurrence));
            Assert.Equal("Attendee:user2@contoso.test", l_objSaved.Recipients.Select(r => r.Kind + ":" + r.Address).Single());
            l_objSaved = ReadSingle("user1@contoso.test", "Calendar", "Fairs");
            Assert.Equal("IPF.Appointment", l_objSaved.Folder.FolderClass);
            Assert.StartsWith("Pattern=RelativeYearly;DaysOfWeek=Sunday;DayOfWeekIndex=Last;Month=March;Range=NoEnd;", l_objSaved.Get(PropertyNames.Recurrence));

            List<ServerItem> l_objContacts = new ExchangeServer(m_strRoot).GetRoot("user1@contoso.test").FindChild("Friends").GetItems();
            // Both items share one folder, so the first item's folder is enough to check the
            // class.
            Assert.Equal("IPF.Contact", l_objContacts[0].Folder.FolderClass);
            ServerItem l_objContact = l_objContacts.Single(i => i.ItemClass == "IPM.Contact");
            Assert.Equal(new[] { "Jane Doe", "jane.doe@contoso.test", "+1 555 0100", "Confidential", "Female" }, new[] { PropertyNames.DisplayName,
                PropertyNames.EmailAddress1, PropertyNames.BusinessPhone, PropertyNames.Sensitivity, PropertyNames.Gender }.Select(l_objContact.Get));
            ServerItem l_objList = l_objContacts.Single(i => i.ItemClass == "IPM.DistList");
            Assert.Equal("Project team", l_objList.Get(PropertyNames.Subject));
            Assert.Equal(new[] { "jane.doe@contoso.test", "user2@contoso.test" }, l_objList.Recipients.Where(r => r.Kind == "Member").Select(r => r.Address));

            Assert.Equal(new[] { "IPM.Task", "Plan", "InProgress", "50", "High" }, new[] { ReadSingle("user1@contoso.test", "Tasks") }
                .SelectMany(t => new[] { t.ItemClass, t.Get(PropertyNames.Subject), t.Get(PropertyNames.Status), t.Get(PropertyNames.PercentComplete), t.Get(PropertyNames.Priority) }));
            Assert.Equal(new[] { "IPM.Activity", "Phone call", "30", "Complete" }, new[] { ReadSingle("user1@contoso.test", "Journal") }
                .SelectMany(j => new[] { j.ItemClass, j.Get(PropertyNames.JournalType), j.Get(PropertyNames.Duration), j.Get(PropertyNames.FlagStatus) }));
            Assert.Equal(new[] { "IPM.StickyNote", "Remember", "Pink", "High" }, new[] { ReadSingle("user1@contoso.test", "Notes") }
                .SelectMany(n => new[] { n.ItemClass, n.Get(PropertyNames.Subject), n.Get(PropertyNames.NoteColor), n.Get(PropertyNames.Importance) }));
        }
    }
}
