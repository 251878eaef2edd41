/*
 * Writes PST files through the writer DLL's factory and reads them back with the OST reader
 * factory. Each test creates a writer with a size limit, adds folders made by NewFolder, writes
 * model items through AddItem and calls Release before reading. Read collects the folders during
 * Scan and then calls GetFolderItems on each one with an optional date filter, gathering every
 * raised item into one list. Successful exports are recorded through OnExportSuccess in the shared
 * m_lstSucceeded list. Each instance uses its own temporary directory, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrinoVex.Recovery.Email;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using CreateWriterParams = TORTEZA.Writer.SysWriterCommon.CreateWriterParams;
using WriterMode = TORTEZA.Writer.SysWriterCommon.Mode;

namespace QuavaDex.Tests
{
    using Xunit;

    /// <summary>
    /// The PST writer (part 004) created as 008 creates it (003's WriterManager, factory RedemptionWriterFactory),
    /// and the PST reader (OSTCRE) reading the file back, over the Redemption stand-in.
    /// </summary>
    public class PstWriterTests : IDisposable
    {
        /// <summary>
        /// Passed unchanged to the reader factory as its third argument.
        /// </summary>
        private const string ReaderKey = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// The store prefix for every folder path. NewFolder appends the folder name without a
        /// trailing backslash.
        /// </summary>
        private const string Mailbox = @"\\ann@example.com\Top of Information Store\";
        /// <summary>
        /// A per-instance directory holds both the PST files and the writer's temporary storage.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "pstwriter-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled in export order by every writer this instance creates.
        /// </summary>
        private readonly List<ItemInfo> m_lstSucceeded = new List<ItemInfo>();

        public PstWriterTests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        #region helpers
        /// <summary>
        /// p_lSizeLimitGB is given in gigabytes: 2 for ordinary tests and 1 for the split test.
        /// </summary>
        private IWriter NewWriter(string p_strPst, long p_lSizeLimitGB)
        {
            string l_strDll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSTWriter.dll");
            // CREATE mode makes a new PST at p_strPst.
            CreateWriterParams l_objParams = new CreateWriterParams { p_strPath = p_strPst, objMode = WriterMode.CREATE, SizeLimit = p_lSizeLimitGB };
            // Loads the factory class by name from PSTWriter.dll in the test output folder.
            IWriter l_objWriter = (IWriter)new TORTEZA.WriterManager.WriterManager().GetWriter(l_strDll, "RedemptionWriterFactory", new object[] { l_objParams });
            l_objWriter.OnExportSuccess += i => m_lstSucceeded.Add(i);
            return l_objWriter;
        }

        private static Folder NewFolder(string p_strName, FolderType p_objType)
        {
            // The folder ID has the form "<name>-id" and carries the folder type. The display name
            // is the plain name.
            Folder l_objFolder = new Folder(new FolderID("reader", "ann@example.com", p_strName + "-id", p_objType), "ann@example.com", null, p_strName);
            l_objFolder.m_folderPath = Mailbox + p_strName;
            l_objFolder.m_FolderType = p_objType;
            return l_objFolder;
        }

        private bool Write(IWriter p_objWriter, Folder p_objFolder, GenericMessageItem p_objItem)
        {
            // Returns the writer's own result for the item, which some tests assert and others
            // ignore.
            return p_objWriter.AddItem(p_objFolder, new CreateParams { objGenericMsgItem = p_objItem, TempStorageFolderPath = m_strDir });
        }

        private static Mail NewMail(string p_strSubject, DateTime p_dtReceived)
        {
            // To mixes a "Name <address>" entry with a bare address. The backup test expects the
            // string to come back unchanged.
            Mail l_objMail = new Mail { Subject = p_strSubject, SenderName = "Bob Sender", SenderEmailAddress = "bob@example.com",
                To = "Ann <ann@example.com>; carl@example.com", CC = "dora@example.com", Body = "Hello Ann", ReceivedDateTime = p_dtReceived };
            // The byte 250 is above 127, so the byte-for-byte check covers a value outside ASCII.
            l_objMail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "report.bin", AsArray = new byte[] { 1, 2, 3, 250 } });
            return l_objMail;
        }

        /// <summary>Reads a PST as O365ReadingManager.ScanPST does: the item kinds go to Scan, the date filter to each GetFolderItems.</summary>
        private static List<object> Read(string p_strPst, List<Folder> p_lstFolders, CheckItemType p_objKinds, FilterOption p_objFilter)
        {
            List<object> l_lstItems = new List<object>();
            // Opens the PST with the system temporary folder as the reader's work path.
            IReader2 l_objReader = (IReader2)new OSTReaderFactory().CreateInstance(p_strPst, Path.GetTempPath(), ReaderKey);
            // Folders are collected while Scan runs. The loop below then reads each one.
            l_objReader.eGetFolder += f => p_lstFolders.Add((Folder)f);
            l_objReader.eGetMail += m => l_lstItems.Add(m);
            l_objReader.eventCalendarFound += a => l_lstItems.Add(a);
            l_objReader.eventContactFound += c => l_lstItems.Add(c);
            // A null p_objKinds is passed straight through. The backup test shows that every kind
            // is then read.
            Assert.True(l_objReader.Scan(new ScanParams(ScanType.Scan_All, 1, Mode.EXPORT, p_objKinds)));
            // The loop runs over a copy, so folders added by the handler during GetFolderItems do
            // not alter the list being enumerated.
            foreach (Folder l_objFolder in p_lstFolders.ToList())
                l_objReader.GetFolderItems(new GetParams { ObjectFilter = p_objFilter ?? new FilterOption() }, l_objFolder.m_objFolderID);
            return l_lstItems;
        }
        #endregion

        [Fact]
        public void BackupToPstReadsBackThroughThePstReader()
        {
            string l_strPst = Path.Combine(m_strDir, "backup.pst");
            IWriter l_objWriter = NewWriter(l_strPst, 2);
            Folder l_objInbox = NewFolder("Inbox", FolderType.INBOX);
            Folder l_objCalendar = NewFolder("Calendar", FolderType.CALENDAR);
            Folder l_objContacts = NewFolder("Contacts", FolderType.CONTACTS);
            // The && stops at the first failing AddFolder, and the assertion fails in that case
            // too.
            Assert.True(l_objWriter.AddFolder(l_objInbox) && l_objWriter.AddFolder(l_objCalendar) && l_objWriter.AddFolder(l_objContacts));

            Assert.True(Write(l_objWriter, l_objInbox, NewMail("Quarterly report", new DateTime(2021, 3, 4, 9, 0, 0))));
            // 10:00 to 11:30 is the 90 minutes given as Duration, and the test expects both End
            // and Duration back.
            Assert.True(Write(l_objWriter, l_objCalendar, new AppointmentItem { Subject = "Review", Location = "Room 4",
                Start = new DateTime(2021, 3, 5, 10, 0, 0), End = new DateTime(2021, 3, 5, 11, 30, 0), Duration = 90, BusyStatus = 2 }));
            Assert.True(Write(l_objWriter, l_objContacts, new ContactItem { Subject = "Carl Jones", FirstName = "Carl", LastName = "Jones",
                FullName = "Carl Jones", Email1Address = "carl@example.com", ReferredBy = "Ann" }));
            // Release closes the PST. The test reads the file only after this call.
            l_objWriter.Release();
            // Successes are reported in write order, one for each item type.
            Assert.Equal(new[] { ItemType.EMAIL, ItemType.Appointment, ItemType.Contact }, m_lstSucceeded.Select(i => i.Type).ToArray());

            List<Folder> l_lstFolders = new List<Folder>();
            List<object> l_lstItems = Read(l_strPst, l_lstFolders, null, null);
            Folder l_objReadInbox = l_lstFolders.Single(f => f.m_strFolderName == "Inbox");
            // The reader puts "\backup", the PST file name without its extension, in place of the
            // leading double backslash of the written path.
            Assert.Equal(@"\backup\ann@example.com\Top of Information Store\Inbox", l_objReadInbox.m_folderPath);
            Assert.Equal(FolderType.CALENDAR, l_lstFolders.Single(f => f.m_strFolderName == "Calendar").m_FolderType);
            Assert.Equal(FolderType.CONTACTS, l_lstFolders.Single(f => f.m_strFolderName == "Contacts").m_FolderType);

            Mail l_objMail = l_lstItems.OfType<Mail>().Single();
            Assert.Equal("Quarterly report", l_objMail.Subject);
            Assert.Equal("Ann <ann@example.com>; carl@example.com", l_objMail.To);
            Assert.Equal("dora@example.com", l_objMail.CC);
            Assert.Equal("Hello Ann", l_objMail.Body);
            Assert.Equal("bob@example.com", l_objMail.SenderEmailAddress);
            Assert.Equal(new DateTime(2021, 3, 4, 9, 0, 0), l_objMail.ReceivedDateTime);
            Assert.Equal(l_objReadInbox.m_folderPath, l_objMail.FolderPath);
            // The mail's folder ID matches the ID of the read-back Inbox.
            Assert.Equal(l_objReadInbox.m_objFolderID.m_strFolderID, l_objMail.m_objMailID.m_objFolderID.m_strFolderID);
            TORTEZA.SysMessagingItems.Attachment l_objAttachment = (TORTEZA.SysMessagingItems.Attachment)l_objMail.Attachments.Cast<object>().Single();
            Assert.Equal("report.bin", l_objAttachment.FileName);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, l_objAttachment.AsArray);

            AppointmentItem l_objAppointment = l_lstItems.OfType<AppointmentItem>().Single();
            Assert.Equal("Room 4", l_objAppointment.Location);
            Assert.Equal(new DateTime(2021, 3, 5, 11, 30, 0), l_objAppointment.End);
            Assert.Equal(90, l_objAppointment.Duration);
            Assert.Equal(@"\backup\ann@example.com\Top of Information Store\Calendar", l_objAppointment.FolderPath);

            ContactItem l_objContact = l_lstItems.OfType<ContactItem>().Single();
            Assert.Equal("carl@example.com", l_objContact.Email1Address);
            Assert.Equal("Ann", l_objContact.ReferredBy);
        }

        [Fact]
        public void PstReaderHonoursItemKindsAndTheMailDateFilter()
        {
            string l_strPst = Path.Combine(m_strDir, "kinds.pst");
            IWriter l_objWriter = NewWriter(l_strPst, 2);
            Folder l_objInbox = NewFolder("Inbox", FolderType.INBOX);
            Folder l_objCalendar = NewFolder("Calendar", FolderType.CALENDAR);
            // The results of AddFolder and Write are not checked here. This test asserts only on
            // what the reader returns.
            l_objWriter.AddFolder(l_objInbox);
            l_objWriter.AddFolder(l_objCalendar);
            Write(l_objWriter, l_objInbox, NewMail("old", new DateTime(2019, 1, 10)));
            Write(l_objWriter, l_objInbox, NewMail("new", new DateTime(2021, 6, 10)));
            // The appointment is dated 2019, outside the later mail window, yet it is still
            // expected because that filter is a mail filter.
            Write(l_objWriter, l_objCalendar, new AppointmentItem { Subject = "Review", Start = new DateTime(2019, 1, 10), End = new DateTime(2019, 1, 11) });
            l_objWriter.Release();

            CheckItemType l_objCalendarOnly = new CheckItemType { bCkhCalendar = true };
            // Calendar only: both mails are dropped and the appointment remains.
            Assert.Equal(new[] { "Review" }, Read(l_strPst, new List<Folder>(), l_objCalendarOnly, null).Select(i => ((GenericOutlookItem)i).Subject));

            CheckItemType l_objMailAndCalendar = new CheckItemType { bCkhMail = true, bCkhCalendar = true };
            // The 2021 window keeps "new" (10 June 2021) and drops "old" (10 January 2019).
            FilterOption l_objDates = new FilterOption { bIsEmailFilter = true, ObjDateMailFrom = new DateTime(2021, 1, 1), ObjDateMailTo = new DateTime(2021, 12, 31) };
            // The Inbox mail comes before the appointment because Inbox is reported and read
            // before Calendar.
            Assert.Equal(new[] { "new", "Review" }, Read(l_strPst, new List<Folder>(), l_objMailAndCalendar, l_objDates).Select(i => ((GenericOutlookItem)i).Subject));
        }

        [Fact]
        public void PstIsSplitWhenAnItemWouldPassTheSizeLimitInGB()
        {
            string l_strPst = Path.Combine(m_strDir, "big.pst");
            // The limit is 1 GB, so one item of 1 GB is enough to force a split.
            IWriter l_objWriter = NewWriter(l_strPst, 1);
            Folder l_objInbox = NewFolder("Inbox", FolderType.INBOX);
            Write(l_objWriter, l_objInbox, NewMail("small", new DateTime(2021, 1, 1)));
            Mail l_objHuge = NewMail("huge", new DateTime(2021, 1, 2));
            // 1L << 30 is 1,073,741,824 bytes, a full gigabyte. With the small mail already
            // written, adding it would pass the 1 GB limit.
            l_objHuge.Size = 1L << 30;
            Write(l_objWriter, l_objInbox, l_objHuge);
            l_objWriter.Release();

            // The small mail stays in big.pst, and the huge one goes into big_0.pst, which is the
            // file name plus "_0".
            Assert.Equal(new[] { "small" }, Read(l_strPst, new List<Folder>(), null, null).Select(i => ((Mail)i).Subject));
            Assert.Equal(new[] { "huge" }, Read(Path.Combine(m_strDir, "big_0.pst"), new List<Folder>(), null, null).Select(i => ((Mail)i).Subject));
        }
    }
}
