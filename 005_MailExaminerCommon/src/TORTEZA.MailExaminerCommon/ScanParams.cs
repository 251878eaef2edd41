/*
 * Base settings for a scan pass, all as public fields: scan type, thread pool size, output mode,
 * item types to check, a nested GetParams and two folder switches. Every constructor writes
 * defaults first (mode ObjectAndEmlFile, no GetParams, folder hierarchy kept) and then copies its
 * arguments, and DownloadParams extends this class.
 */
using System;
using Logger = TORTEZA.Logger;
using FilterValues = TORTEZA.FilterValues;
using System.Runtime.CompilerServices;

namespace TORTEZA.MailExaminerCommon
{
    #region class ScanParams
    [Serializable]
    public class ScanParams
    {
        #region Member Variables
        public ScanType m_objScanType;
        /// <summary>
        /// Gets no default, so the parameterless constructor leaves it at 0; m_bSkipSystemFolders
        /// likewise starts false in every constructor.
        /// </summary>
        public int m_iNumOfThreadsInPool;
        public Mode m_objMode;
        public CheckItemType m_ObjScanObjectList;
        public GetParams m_objGetParams;
        public bool m_bSkipSystemFolders;
        public bool m_bMaintainFolderHiearchy;
        #endregion Member Variables

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanParams()
        {
            this.m_objMode = Mode.ObjectAndEmlFile;
            this.m_objGetParams = null;
            this.m_bMaintainFolderHiearchy = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_ObjScanObjectList, GetParams p_objGetParams)
        {
            this.m_objMode = Mode.ObjectAndEmlFile;
            this.m_objGetParams = null;
            this.m_bMaintainFolderHiearchy = true;

            this.m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            this.m_objScanType = p_objScanType;
            this.m_objMode = p_objMode;
            this.m_ObjScanObjectList = p_ObjScanObjectList;
            this.m_objGetParams = p_objGetParams;
        }

        /// <summary>
        /// Same as the five-argument overload but without p_objGetParams, so m_objGetParams stays
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_ObjScanObjectList)
        {
            this.m_objMode = Mode.ObjectAndEmlFile;
            this.m_objGetParams = null;
            this.m_bMaintainFolderHiearchy = true;

            this.m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            this.m_objScanType = p_objScanType;
            this.m_objMode = p_objMode;
            this.m_ObjScanObjectList = p_ObjScanObjectList;
        }
        #endregion Constructors
    } 
    #endregion class ScanParams
}
