/*
 * Carries everything a writer needs to export one item: its HTML content, destination folder and
 * file name, the source message or entity, display toggles, and settings objects for watermark,
 * PDF pages, Bates numbers, demo text, custodian and naming conventions. IWriter.AddItem takes one
 * of these, and AddFolderItems takes an array of them. The classes hold data only and validate
 * nothing, so any field left unset stays null, false or zero.
 */
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
using System.Collections;
using TORTEZA.MailExaminerCommon ;
using TORTEZA.Writer.SysWriterCommon;
namespace TORTEZA.Writer
{
    public class CreateParams
    {
        public string HtmlContent;
        public string DestinationFolderPath;
        public string DestinationFileNameWithoutExtension;
        public GenericMessageItem objGenericMsgItem;
        public GenericEntity objGenericItem;
        public string TempStorageFolderPath;
        /// <summary>
        /// Seven header and content toggles start true, so callers only turn off what they want
        /// hidden; ShowRfcHeaders and CreateSeperateFolderForAttachment are the two booleans left
        /// false.
        /// </summary>
        public bool ShowSender = true;
        public bool ShowReceiver = true;
        public bool ShowCC = true;
        public bool ShowDate = true;
        public bool ShowSubject = true;
        public bool ShowAttachment = true;
        public bool ShowImages = true;
        public bool ShowRfcHeaders;
        public bool CreateSeperateFolderForAttachment;
        public string ShortFolderPath;
        public string CssStyleSheetFilePath;
        public WatermarkDetails watermarkDetails;
        public PDFSettings pdfPageDetails;
        public PdfBatesNum pdfBatesDetail;
        public DemoLimitaionDetails demoLimitationDetails;
        public Export_Mode ExportMode;  
        public CustodianDetails custodianDetails;
        public Dictionary<string, string> Properties;
        public ArrayList MailNamingConventionProperties;
        public ArrayList AttachmentNamingConventionProperties;
        public string Delimiter;
        public ArrayList AttachmentsName;


    }
    public class CreateParamsEx :CreateParams
    {
        public bool m_CreateSingleVCardFile ;
        public string m_DestinationPath ;
        public CreateParamsEx()
        {
           // These assignments repeat the fields' default values, so this constructor changes
           // nothing beyond those defaults.
           m_CreateSingleVCardFile=false ;
            m_DestinationPath=null ;
        }
        /// <summary>
        /// Base-class field initializers still run here, so all the Show flags other than
        /// ShowRfcHeaders start true for this overload too.
        /// </summary>
        public CreateParamsEx(bool p_SingleVCardFile,string p_DestinationPath)
        {
             m_CreateSingleVCardFile=p_SingleVCardFile ;
            m_DestinationPath=p_DestinationPath ;
        }
    }
}
