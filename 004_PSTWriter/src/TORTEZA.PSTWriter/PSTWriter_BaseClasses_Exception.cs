/*
 * Defines an exception that carries its own message and integer error code. One constructor takes
 * the text directly; the other maps a PSTErrorCode to a message from CommonMessageLiterals and a
 * matching number. Callers should read WriterMessage and ErrorCode, because the base
 * Exception.Message is not given this text.
 */
using System;
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    class PSTWriterException : Exception
    {
        #region Variables

        string f_Message;
        int f_ErrorCode;

        #endregion Variables

        #region Properties
        public string WriterMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return f_Message;
            }
        }
        public int ErrorCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return f_ErrorCode;
            }
        }

        #endregion Properties

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PSTWriterException(string p_Message)
            : base()
        {
            f_Message = null;
            f_ErrorCode = 0;
            // This constructor sets text only, so ErrorCode stays 0.
            f_Message = p_Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PSTWriterException(PSTErrorCode p_objErrorCode)
        {
            f_Message = null;
            f_ErrorCode = 0;

            // DocumentNull, VersionNull and any other unmatched value leave WriterMessage null and
            // ErrorCode 0.
            switch (p_objErrorCode)
            {
                case PSTErrorCode.SessionNull:
                    f_Message = CommonMessageLiterals.SessionNull;
                    // Each stored number equals the enum value of its case. For example,
                    // SessionNull gives 1 and PathNull gives 5.
                    f_ErrorCode = 1;
                    break;
                case PSTErrorCode.DatabaseNull:
                    f_Message = CommonMessageLiterals.DBNull;
                    f_ErrorCode = 2;
                    break;
                case PSTErrorCode.PathNull:
                    f_Message = CommonMessageLiterals.PathNull;
                    f_ErrorCode = 5;
                    break;
                case PSTErrorCode.ObjectNull:
                    f_Message = CommonMessageLiterals.ObjectNull;
                    f_ErrorCode = 6;
                    break;
                
            }


        }
        #endregion Constructors
    }
}
