/*
 * Keeps process-wide settings as static strings, plus four attribute-name strings in
 * RdrWriXMlAttributes, each equal to its own field name; every setting except AppLanguage starts
 * empty and means nothing until assigned elsewhere.
 */
using System;

namespace Office365Backup.Common
{
    class AppSettings
    {
        /// <summary>
        /// Language code passed with every resource lookup in CommonClass, so changing it changes
        /// the text returned by later lookups.
        /// </summary>
        internal static string AppLanguage="en-US";
        internal static string Company = "";
        internal static string Product = "";
        internal static string Version = "";
        internal static string VersionSequence = "";
        internal static string ProductWebsite = "";
        internal static string BuyWebsite = "";
        internal static string HelpWebsite = "";
        internal static string TestBuild = "";
        internal static string Username = "";
        internal static string SupportWebsite = "";
        internal static string ProductTitle = "";
        internal static string ImapServerName = "";
        internal static string PortNumber = "";
    }

    internal static class RdrWriXMlAttributes
    {
        internal static string Name = "Name";
        internal static string Extensions = "Extensions";
        internal static string Dll = "Dll";
        internal static string ClassName = "ClassName";
    }

}
