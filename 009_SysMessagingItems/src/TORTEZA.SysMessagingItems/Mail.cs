using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// An e-mail message.
    /// </summary>
    [Serializable]
    public class Mail : GenericOutlookItem
    {
        /// <summary>
        /// Creates an empty item of kind IPC_MAIL.
        /// </summary>
        public Mail() : base(IPMClassType.IPC_MAIL)
        {
        }

        #region data members
        /// <summary>Id of the mail (its FolderID is the folder's).</summary>
        public MailID m_objMailID;
        /// <summary>Path of a temporary .eml of the mail (imported by the PST writer, deleted after writing).</summary>
        public string m_strEMLFilePath;
        #endregion

        #region object level properties
        /// <summary>Time the mail was received.</summary>
        public DateTime ReceivedDateTime { get; set; }
        /// <summary>The HTML body as bytes in the code page InternetCodepage.</summary>
        public byte[] ByteArrHtmlBody { get; set; }
        /// <summary>The internet (RFC 822) transport headers.</summary>
        public string TransportMessageHeader { get; set; }
        /// <summary>
        /// These strings hold whatever is set, are null until then, and nothing here checks their
        /// format.
        /// </summary>
        public string InternetMessageID { get; set; }
        public string BodyPrefix { get; set; }
        public string InetAcctID { get; set; }
        public string InetAcctName { get; set; }
        public string ListUnsubscribe { get; set; }
        public string NextSendAcct { get; set; }
        public string PrimarySentAcct { get; set; }
        public string RemoteEID { get; set; }
        public string XMailer { get; set; }
        #endregion
    }
}
