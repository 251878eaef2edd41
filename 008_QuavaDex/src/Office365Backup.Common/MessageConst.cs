/*
 * Shares one exception logger instance and the "Writer" tag name across the assembly.
 */
namespace Office365Backup.Common
{
    class MessageConst
    {
        internal static Logger.ExceptionLogger m_ExceptionLogger=new Logger.ExceptionLogger("");
        internal static string WriterXMLTagName = "Writer";
    }

}
