using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The base class for Message Store entities like Mail, Contact, Appointment, etc.
    /// </summary>
    [Serializable]
    public abstract class GenericMessageItem : GenericEntity, IDisposable
    {
        #region data members
        /// <summary>
        /// The unique ID of the message in the parent folder.
        /// </summary>
        protected long m_msgID;
        /// <summary>
        /// The data table that holds all the info about the attachments.
        /// </summary>
        protected DataTable m_msgAttachments;
        /// <summary>
        /// The data table that holds all the info about the recipients.
        /// </summary>
        protected DataTable m_msgRecipients;

        /// <summary>
        /// To identify the type of the message items
        /// </summary>
        protected string m_IPMClass;
        protected bool m_IsDeleted;

        /// <summary>
        /// Untyped list; Dispose treats entries as Attachment and ignores any other type.
        /// </summary>
        protected System.Collections.ArrayList m_Attachments;
        protected System.Collections.ArrayList m_Recipients;


        /// <summary>
        /// Dictionary holding any custom message properties types inside of the 
        /// GenericMessageItem.This holds some generalised standard properties.
        /// </summary>
        public Hashtable m_objCustomPropertiesHash;

        /// <summary>
        /// To identify the type of the message items in a cleaner style
        /// </summary>
        public IPMClassType m_objIPMClassType;

        /// <summary>
        /// Not derived from Attachments.Count; nothing in this class updates it, so callers must
        /// keep it in step.
        /// </summary>
        public int AttachmentCount = 0;

        /// <summary>
        /// This field holds any additional mail properties required (to be brought from Outlook only).
        /// </summary>
        private object m_ExtraMailProperties = null;

        /// <summary>
        /// This is the actual source path from where the Account Storage Engine reads the E-mail info.
        /// </summary>        
        private string m_strSourceFilePath;
        #endregion //data members

        #region object level properties
        /// <summary>
        /// Untyped, so readers must know which type was stored.
        /// </summary>
        public object ExtraMailProperties
        {
            get { return m_ExtraMailProperties; }
            set { m_ExtraMailProperties = value; }
        }
        public string IPMClass
        {
            get { return m_IPMClass; }
            set { m_IPMClass = value; }
        }

        /// <summary>
        /// Only a flag; nothing in this class acts on it.
        /// </summary>
        public bool IsDeleted
        {
            get { return m_IsDeleted; }
            set { m_IsDeleted = value; }
        }

        public ArrayList Attachments
        {
            get { return m_Attachments; }
            set { this.m_Attachments = value; }
        }

        public ArrayList Recipients
        {
            get { return m_Recipients; }
            set { this.m_Recipients = value; }
        }

        public string SourceFilePath
        {
            get { return m_strSourceFilePath; }
            set { this.m_strSourceFilePath = value; }
        }
        #endregion //object level properties

        #region object level functions

        /// <summary>
        /// Each message type supplies its own logic for copying from source.
        /// </summary>
        public abstract bool Clone(object source);

        #region IDisposable Members

        /// <summary>
        /// Dispose of the memory allocated to the expensive objects in this class.
        /// </summary>
        public virtual void Dispose()
        {
            // Attachments may never have been assigned, so a null list is allowed.
            if (this.Attachments != null)
            {
                for (int count = 0; count < Attachments.Count; count++)
                {
                    // An entry that is null or not an Attachment yields null here, so it is
                    // skipped rather than throwing.
                    Attachment objAttachment = Attachments[count] as Attachment;
                    if (objAttachment != null)
                        objAttachment.Dispose();
                }
            }
            IPMClass = null;
            // The recipient list is dropped, not disposed, and the attachment list itself stays
            // assigned after its entries are disposed.
            Recipients = null;
        }

        #endregion //IDisposable Members

        #endregion //object level functions
    }
}
