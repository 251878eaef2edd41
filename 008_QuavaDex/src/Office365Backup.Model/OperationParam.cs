/*
 * Holds one backup run's settings (credentials, source and destination paths, output format,
 * item-type switches and a date range); the constructor resets only the per-instance fields.
 */
using System;
using System.Management.Automation;

namespace Office365Backup.Model
{
    class OperationParam
    {
        internal string adminID;
        internal string userID;
        internal string password;
        internal string destinationPath;

        internal string sourcePath;

        internal WriterType BackupOption;

        /// <summary>
        /// Subject is fixed at 0, so the ten members take the values 0 through 9 in declaration
        /// order.
        /// </summary>
        internal enum NamingConvention
        { Subject = 0, Subject_From, Subject_DateTimeDDMMYYYY, Subject_DateTimeMMDDYYYY, Subject_DateTimeYYYYMMDD, DateTimeDDMMYYYY_Subject, DateTimeMMDDYYYY_Subject, DateTimeYYYYMMDD_Subject, From_Subject, From_DateTimeDDMMYYYY_Subject }

        internal enum WriterType{PST, EML, O365}
        internal int selectedIndex;
        internal bool startOperation;
        /// <summary>
        /// These switches are static, so every instance shares them and the constructor never
        /// resets them.
        /// </summary>
        internal static bool IsDateFilter = false;
        internal static bool IsEmails = true;
        internal static bool IsContacts = true;
        internal static bool IsCalendar = true; 
        internal static bool IsTask = true;
        internal static bool IsJournals = true;
        internal static bool IsNotes = false;
        internal static bool IsFolderHierarchy = false;
        internal DateTime fromDate;
        internal DateTime todate;

        public OperationParam()
        {
            this.adminID = null;
            this.userID = null;
            this.password = null;
            this.destinationPath = null;
            this.sourcePath = null;

            // Starts at -1, below any zero-based index.
            this.selectedIndex = -1;

            this.startOperation = false;
            // Both bounds start at DateTime.MinValue, so the range begins empty until set.
            this.fromDate = DateTime.MinValue;
            this.todate = DateTime.MinValue;
        }
    }
}
