/*
 * Extends the scan settings with download options: a rate limit, optional time-slot throttling, a
 * date window, header-only and server-delete switches, user and folder lists, output formats and
 * per-kind item limits. ThrottleOptions, DocumentFormat and ItemDownloadlimit are the value
 * objects DownloadParams points to through ThrottleValueList, DocumentFormat and demolimit. Each
 * DownloadParams constructor first writes the same full set of defaults and only then copies its
 * arguments, so anything not passed keeps its default. The ScanParams parameterless constructor
 * runs before all of this, giving mode ObjectAndEmlFile and folder hierarchy kept on.
 */
using System;
using System.Collections;
using MailExaminer;
using System.Runtime.CompilerServices;



namespace TORTEZA.MailExaminerCommon
{
    #region class DownloadParams

    [Serializable]
    public class DownloadParams : ScanParams
    {
        #region Member Variables

        /// <summary>
        /// Neither throttle value gets a default, so both are 0 after the parameterless
        /// constructor.
        /// </summary>
        public long Throttlingkbps;
        public float ThrottlingPercentage;
        /// <summary>
        /// These fields share names with CloudGetParams fields but are independent of them; nothing
        /// here copies values between this object and a GetParams held in m_objGetParams.
        /// </summary>
        public bool DownloadOnlyHeaders;
        public string FromFilterDate;
        public string ToFilterDate;

        //Throttling
        public bool IsUseTimeSloatThrottleList;
        public ThrottleOptions[] ThrottleValueList;

        //delete server 
        public bool IsDeleteTheServerMails;

        /// <summary>
        /// Starts true in every constructor, and no constructor argument changes it.
        /// </summary>
        public bool IsDownloadAll_MAIL;
        public bool IsIncludeFolders;
        /// <summary>
        /// An untyped ArrayList, so element types are not checked here.
        /// </summary>
        public ArrayList UserList;
        public string Domain;
        public DocumentFormat DocumentFormat;
        public ItemDownloadlimit demolimit;
        public ArrayList IncludeFoldrList;
        public POCParam POCParamObject;

        #endregion Member Variables
        
        #region CONSTRUCTORS

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadParams()
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;
            IsDeleteTheServerMails = false;
            IsDownloadAll_MAIL = true;
            IsIncludeFolders = false;
            UserList = null;
            Domain = string.Empty;
            DocumentFormat = null;
            demolimit = null;
            IncludeFoldrList = null;
            POCParamObject = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadParams(long p_ThrottlingBPS, float p_ThrottlingPercentage, bool p_DownloadOnlyHeaders)
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;
            IsDeleteTheServerMails = false;
            IsDownloadAll_MAIL = true;
            IsIncludeFolders = false;
            UserList = null;
            Domain = string.Empty;
            DocumentFormat = null;
            demolimit = null;
            this.IncludeFoldrList = null;
            POCParamObject = null;

            // p_ThrottlingBPS is stored into Throttlingkbps as is, with no unit conversion.
            Throttlingkbps = p_ThrottlingBPS;
            ThrottlingPercentage = p_ThrottlingPercentage;
            DownloadOnlyHeaders = p_DownloadOnlyHeaders;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadParams(long p_ThrottlingBPS, float p_ThrottlingPercentage, bool p_DownloadOnlyHeaders, string p_FromFilterDate, string p_ToFilterDate)
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;
            IsDeleteTheServerMails = false;
            IsDownloadAll_MAIL = true;
            IsIncludeFolders = false;
            UserList = null;
            Domain = string.Empty;
            DocumentFormat = null;
            demolimit = null;
            this.IncludeFoldrList = null;
            POCParamObject = null;

            Throttlingkbps = p_ThrottlingBPS;
            ThrottlingPercentage = p_ThrottlingPercentage;
            DownloadOnlyHeaders = p_DownloadOnlyHeaders;
            FromFilterDate = p_FromFilterDate;
            ToFilterDate = p_ToFilterDate;
        }

        /// <summary>
        /// Domain, IncludeFoldrList, POCParamObject, the throttle list and the delete flag are not
        /// parameters here and keep their defaults; the list, format and limit objects are stored
        /// by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadParams(long p_ThrottlingBPS, float p_ThrottlingPercentage, bool p_DownloadOnlyHeaders, string p_FromFilterDate, string p_ToFilterDate, ArrayList p_UserList, DocumentFormat p_DocFormat, ItemDownloadlimit p_demolimit)
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;
            IsDeleteTheServerMails = false;
            IsDownloadAll_MAIL = true;
            IsIncludeFolders = false;
            UserList = null;
            Domain = string.Empty;
            DocumentFormat = null;
            demolimit = null;
            this.IncludeFoldrList = null;
            POCParamObject = null;

            Throttlingkbps = p_ThrottlingBPS;
            ThrottlingPercentage = p_ThrottlingPercentage;
            DownloadOnlyHeaders = p_DownloadOnlyHeaders;
            FromFilterDate = p_FromFilterDate;
            ToFilterDate = p_ToFilterDate;
            this.UserList = p_UserList;
            this.DocumentFormat = p_DocFormat;
            this.demolimit = p_demolimit;
        }

        #endregion CONSTRUCTORS
    }
    #endregion class DownloadParams

    #region class ThrottleOptions

    /// <summary>
    /// One throttle time slot, pairing a start and end time with its own rate and percentage; the
    /// constructor leaves all four at their type defaults.
    /// </summary>
    [Serializable]
    public class ThrottleOptions
    {
        public DateTime StartTime;
        public DateTime EndTime;

        public long Throttlingkbps;
        public float ThrottlingPercentage;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThrottleOptions() { }
    }

    #endregion class ThrottleOptions

    #region class DocumentFormat

    /// <summary>
    /// Each format string starts null, so any category a caller does not set reads as null.
    /// </summary>
    [Serializable]
    public class DocumentFormat
    {
        public string DefaultFormat;
        public string PresentationFormat;
        public string PDFFormat;
        public string DrawingFormat;
        public string SpreadsheetFormat;
        public string DocFormat;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentFormat()
        {
            DefaultFormat = null;
            PresentationFormat = null;
            PDFFormat = null;
            DrawingFormat = null;
            SpreadsheetFormat = null;
            DocFormat = null;
        }
    }

    #endregion class DocumentFormat

    #region class ItemDownloadlimit

    /// <summary>
    /// All three limits start at 0 and change only by direct assignment.
    /// </summary>
    [Serializable]
    public class ItemDownloadlimit
    {
        public int Maildemolimit;
        public int Contactdemolimit;
        public int Docdemolimit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDownloadlimit()
        {
            Maildemolimit   = 0;
            Contactdemolimit = 0;
            Docdemolimit = 0;
        }
    }

    #endregion class ItemDownloadlimit
}
