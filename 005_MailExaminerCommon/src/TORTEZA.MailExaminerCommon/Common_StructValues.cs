/*
 * Holds the option objects for a fetch pass and a few small field bags. GetParams carries the
 * object and attachment filters, the MD5 and preview switches and the output mode, and ScanParams
 * keeps one in m_objGetParams. CloudGetParams adds header-only, date-range, time-slot throttling
 * and server-delete settings on top of GetParams. ClsFolderCompletion, ClsMailboxCompletion and
 * ClsStopProcessParams only hold public fields and have no behavior of their own.
 */
using System;
using System.Security.Principal;
using TORTEZA;
using System.Runtime.CompilerServices;

namespace TORTEZA.MailExaminerCommon
{
    #region class GetParams
    [Serializable]
    public class GetParams
    {
        #region Member Variables
        /// <summary>
        /// Unlike the other members this is a public field with no property, and it starts as an
        /// empty string rather than null.
        /// </summary>
        public string m_caseID;
        private FilterOption m_objFilter;
        private AttachFilterOptions m_objAttachFilter;
        private bool m_bIsCalculateMD5;
        private bool m_bPreviewAll;
        private Mode m_enumMode;
        #endregion Member Variables
        #region Properties

        public AttachFilterOptions AttachFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_objAttachFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_objAttachFilter = value; }
        }

        public FilterOption ObjectFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_objFilter; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_objFilter = value; }
        }

        public Mode EnumMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_enumMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_enumMode = value; }
        }

        public bool IsCalculateMD5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_bIsCalculateMD5; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_bIsCalculateMD5 = value; }
        }

        public bool PreviewAll
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_bPreviewAll; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_bPreviewAll = value; }
        }
        #endregion Properties

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetParams()
        {
            this.m_caseID = string.Empty;
            // Both filters start null, so a new instance carries no object or attachment filter
            // until ObjectFilter or AttachFilter is assigned.
            this.m_objFilter = null;
            this.m_objAttachFilter = null;
            this.m_bIsCalculateMD5 = false;
            this.m_bPreviewAll = false;
            // ObjectAndEmlFile is also the mode ScanParams picks by default.
            this.m_enumMode = Mode.ObjectAndEmlFile;
        }
    } 
    #endregion class GetParams

    #region class CloudGetParams
    [Serializable]
    public class CloudGetParams : GetParams
    {
        public bool DownloadOnlyHeaders;
        /// <summary>
        /// Dates are kept as strings with no parsing here; both start empty rather than null.
        /// </summary>
        public string FromFilterDate;
        public string ToFilterDate;

        //Throttling
        public bool IsUseTimeSloatThrottleList;
        /// <summary>
        /// Stays null until a caller assigns it, and the IsUseTimeSloatThrottleList flag beside it
        /// starts false.
        /// </summary>
        public ThrottleOptions[] ThrottleValueList;

        //delete server 
        public bool IsDeleteTheServerMails;
        #region CONSTRUCTORS
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CloudGetParams()
        {
            DownloadOnlyHeaders = false;
            FromFilterDate = string.Empty;
            ToFilterDate = string.Empty;
            IsUseTimeSloatThrottleList = false;
            ThrottleValueList = null;
            IsDeleteTheServerMails = false;
        }
        #endregion CONSTRUCTORS
    } 
    #endregion class CloudGetParams

    #region class ClsFolderCompletion
    public class ClsFolderCompletion
    {
        #region Member Variables
        /// <summary>
        /// Typed as object, so any kind of folder identifier fits; the item count is unsigned and
        /// starts at zero.
        /// </summary>
        public object m_objFolderID = null;
        public uint m_uiFolderItemsCnt = 0;
        #endregion Member Variables

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClsFolderCompletion() { }
    } 
    #endregion class ClsFolderCompletion

    #region class ClsMailboxCompletion

    public class ClsMailboxCompletion
    {
        public string UserName = string.Empty;
        /// <summary>
        /// Starts at -1001 rather than zero, so an instance that was never filled in does not read
        /// as code 0.
        /// </summary>
        public int ErrorCode = -1001;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClsMailboxCompletion() { }
    } 
    #endregion ClsMailboxCompletion

    #region ClsStopProcessParams

    public class ClsStopProcessParams
    {
        /// <summary>
        /// Starts empty rather than null, as UserName does in ClsMailboxCompletion.
        /// </summary>
        public string UserName = string.Empty;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClsStopProcessParams() { }
    } 
    #endregion ClsStopProcessParams
}
