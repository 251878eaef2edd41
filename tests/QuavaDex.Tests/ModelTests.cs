/*
 * Unit checks of the messaging model: deep cloning of a Mail, EML export through MailManipulator
 * read back with MimeKit, header parsing with and without decoding, and the string round trip of
 * item and attachment ids for every item kind. NewMail builds the shared sample: a mail with a
 * sender, three recipient lists, a UTC sent time, both bodies and one binary attachment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace QuavaDex.Tests
{
    public class ModelTests
    {
        private static Mail NewMail(string p_strSubject)
        {
            Mail l_objMail = new Mail();
            l_objMail.Subject = p_strSubject;
            l_objMail.SenderName = "Ann Sender";
            l_objMail.SenderEmailAddress = "ann@example.com";
            l_objMail.To = "Bob <bob@example.com>; carl@example.com";
            l_objMail.CC = "dora@example.com";
            l_objMail.BCC = "eve@example.com";
            l_objMail.SentOn = new DateTime(2020, 5, 17, 10, 30, 0, DateTimeKind.Utc);
            l_objMail.Body = "plain text";
            l_objMail.HTMLBody = "<p>html text</p>";
            // The byte 250 lies above 127, so any text-based handling that alters high bytes would
            // fail the later byte comparisons.
            l_objMail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "data.bin", AsArray = new byte[] { 1, 2, 3, 250 } });
            return l_objMail;
        }

        [Fact]
        public void MailCloneIsDeepAndSurvivesDisposeOfTheSource()
        {
            Mail l_objSource = NewMail("original");
            l_objSource.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "inner", IsEmbeded = true, EmbeddedMessage = NewMail("inner mail") });
            l_objSource.Recipients.Add(new DistListEntry { Name = "Bob", EmailID = "bob@example.com" });
            l_objSource.m_objMailID = new MailID("r", "mb", "f", "m1");
            l_objSource.FolderPath = @"\Inbox";

            Mail l_objCopy = new Mail();
            // Clone into a Mail returns true; the next line shows that a ContactItem refuses a
            // Mail source and returns false.
            Assert.True(l_objCopy.Clone(l_objSource));
            Assert.False(new ContactItem().Clone(l_objSource));
            // Disposing the source only after cloning shows that the copy does not depend on
            // anything the source releases.
            l_objSource.Dispose();

            Assert.Equal("original", l_objCopy.Subject);
            Assert.Equal(@"\Inbox", l_objCopy.m_strFolderPath);
            Assert.Equal(IPMClassType.IPC_MAIL, l_objCopy.m_objIPMClassType);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, ((TORTEZA.SysMessagingItems.Attachment)l_objCopy.Attachments[0]).AsArray);
            Assert.Equal("inner mail", ((Mail)((TORTEZA.SysMessagingItems.Attachment)l_objCopy.Attachments[1]).EmbeddedMessage).Subject);
            Assert.Equal("bob@example.com", ((DistListEntry)l_objCopy.Recipients[0]).EmailID);
            Assert.Equal("m1", l_objCopy.m_objMailID.m_strMailID);
            // NotSame shows that the MailID was copied into a new object, not shared.
            Assert.NotSame(l_objSource.m_objMailID, l_objCopy.m_objMailID);
        }

        [Fact]
        public void ConvertEmailItemToEmlWritesHeadersBodiesAttachmentsAndEmbeddedMail()
        {
            Mail l_objMail = NewMail("Grüße");
            // The header block holds a folded Received line and an old Subject; the file must
            // still carry the item's own subject and keep the extra X-Origin header.
            l_objMail.TransportMessageHeader = "Received: from a\r\n by b\r\nX-Origin: test\r\nSubject: old subject\r\n";
            l_objMail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "fwd", IsEmbeded = true, EmbeddedMessage = NewMail("forwarded") });
            string l_strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eml");
            try
            {
                new MailManipulator().convertEmailItemToEml(ref l_objMail, l_strPath, null);
                MimeMessage l_objBack = MimeMessage.Load(l_strPath);

                // The non-ASCII subject checks that header encoding survives the round trip.
                Assert.Equal("Grüße", l_objBack.Subject);
                Assert.Equal("ann@example.com", l_objBack.From.Mailboxes.Single().Address);
                Assert.Equal(new[] { "bob@example.com", "carl@example.com" }, l_objBack.To.Mailboxes.Select(m => m.Address));
                Assert.Equal("dora@example.com", l_objBack.Cc.Mailboxes.Single().Address);
                Assert.Equal("eve@example.com", l_objBack.Bcc.Mailboxes.Single().Address);
                // The sent time, set in UTC, reads back as the Date header with zero offset.
                Assert.Equal(new DateTimeOffset(2020, 5, 17, 10, 30, 0, TimeSpan.Zero), l_objBack.Date);
                Assert.Equal("test", l_objBack.Headers["X-Origin"]);
                Assert.Equal("plain text", l_objBack.TextBody.Trim());
                Assert.Equal("<p>html text</p>", l_objBack.HtmlBody.Trim());
                // Exactly one MimePart is expected, because the embedded mail is written as a
                // MessagePart instead.
                MimePart l_objPart = l_objBack.Attachments.OfType<MimePart>().Single();
                MemoryStream l_objBytes = new MemoryStream();
                l_objPart.Content.DecodeTo(l_objBytes);
                Assert.Equal("data.bin", l_objPart.FileName);
                Assert.Equal(new byte[] { 1, 2, 3, 250 }, l_objBytes.ToArray());
                Assert.Equal("forwarded", l_objBack.Attachments.OfType<MessagePart>().Single().Message.Subject);
            }
            finally
            {
                File.Delete(l_strPath);
            }
        }

        [Fact]
        public void GetInternetHeaderPropsUnfoldsAndDecodesOnlyWhenAsked()
        {
            // The first Received header is folded with CRLF plus a tab, and the second uses
            // lowercase "received", so both must merge under one key.
            string l_strHeaders = "Received: from a\r\n\tby b\r\nreceived: from c\r\nX-Note: =?utf-8?q?Gr=C3=BC=C3=9Fe?=\r\n";
            Dictionary<string, ArrayList> l_objDecoded, l_objRaw;
            new MailManipulator().getInternetHeaderProps(l_strHeaders, out l_objDecoded, true);
            new MailManipulator().getInternetHeaderProps(l_strHeaders, out l_objRaw, false);

            // Unfolding removes the CRLF but keeps the tab, and both Received values are kept in
            // input order.
            Assert.Equal(new object[] { "from a\tby b", "from c" }, l_objDecoded["Received"].ToArray());
            Assert.Equal("Grüße", l_objDecoded["X-Note"][0]);
            // Without decoding, the raw encoded word is kept, and the raw dictionary is looked up
            // by a lowercase key.
            Assert.Equal("=?utf-8?q?Gr=C3=BC=C3=9Fe?=", l_objRaw["x-note"][0]);
        }

        /// <summary>
        /// The attachment id builds the item id of each kind with its own constructor, writes it with the kind's GetUniqueID
        /// and parses it back with the kind's Get…IDObject; FolderID.GetObjectIdAndTheType parses the item's own string.
        /// </summary>
        [Theory]
        [InlineData(IPMClassType.NOTE, typeof(MailID))]
        [InlineData(IPMClassType.APPOINTMENT, typeof(AppointmentID))]
        [InlineData(IPMClassType.CONTACT, typeof(ContactID))]
        [InlineData(IPMClassType.TASK, typeof(TaskID))]
        [InlineData(IPMClassType.STICKYNOTE, typeof(NoteID))]
        [InlineData(IPMClassType.JOURNAL, typeof(JournalID))]
        [InlineData(IPMClassType.DISTRIBUTIONLIST, typeof(DistributionListID))]
        public void ItemIdsSurviveTheStringRoundTrip(IPMClassType p_objKind, Type p_objIDClass)
        {
            // The fifth argument is the attachment index, which ends the id string.
            AttachmentID l_objAttachmentID = new AttachmentID("reader", "mailbox", "folder", "item", "2", p_objKind);
            string l_strItemID = l_objAttachmentID.m_objItemID.GetUniqueID();
            string l_strAttachmentID = l_objAttachmentID.GetUniqueID();
            // Format: item id, underscore, numeric kind, underscore, index; for example, a kind
            // whose value is k with index 2 gives the item id followed by "_k_2".
            Assert.Equal(l_strItemID + "_" + (int)p_objKind + "_2", l_strAttachmentID);

            AttachmentID l_objBack = AttachmentID.GetAttachmentIDObject(l_strAttachmentID);
            Assert.IsType(p_objIDClass, l_objBack.m_objItemID);
            Assert.Equal(p_objKind, l_objBack.m_objItemType);
            Assert.Equal("item", l_objBack.m_objItemID.m_strGenericID);
            // The folder type must survive the parse as well as the generic id.
            Assert.Equal(l_objAttachmentID.m_objItemID.m_objFolderID.m_FolderType, l_objBack.m_objItemID.m_objFolderID.m_FolderType);
            Assert.Equal(l_strAttachmentID, l_objBack.GetUniqueID());

            IPMClassType l_objType;
            // Parses the plain item id, without the attachment suffix, and must choose the same ID
            // class and kind from the string alone.
            GenericItemID l_objParsed = FolderID.GetObjectIdAndTheType(l_strItemID, out l_objType);
            Assert.IsType(p_objIDClass, l_objParsed);
            Assert.Equal(p_objKind, l_objType);
            Assert.Equal(l_strItemID, l_objParsed.GetUniqueID());
        }
    }
}
