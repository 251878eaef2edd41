using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer.IMailboxWriter
{
    /// <summary>
    /// A writer into a mailbox (e.g. Office 365 over EWS). It has the members of IWriter.
    /// </summary>
    public interface IMailboxWriter : TORTEZA.Writer.IWriter
    {
    }

    /// <summary>
    /// Base of the factories of mailbox writers; the loaders find a factory by this base class name.
    /// </summary>
    public abstract class IMailboxWriterFactory
    {
        /// <summary>
        /// Creates the mailbox writer.
        /// </summary>
        /// <param name="p_objCreateParam">Mailbox, credentials and options of the writer.</param>
        /// <returns>The writer.</returns>
        public abstract IMailboxWriter CreateInstance(CreateMailboxWriterParams p_objCreateParam);
    }
}
