/*
 * Groups four nested classes under one static container; each has only an empty parameterless
 * constructor, and one derives from Exception.
 */
using System;
using TORTEZA.ExchangeEwsWriter;
using TORTEZA.Utility;
using SystemConsts = TORTEZA.ExchangeEwsWriter.Constants.General;
namespace TORTEZA.ExchangeEwsWriter
{
    static class Constants
    {
        public class General
        {
            public General(){}
        }
        /// <summary>
        /// Deriving from Exception lets instances be thrown and caught; no message is passed to the
        /// base constructor.
        /// </summary>
        public class ExchangeExceptions : Exception
        {
            public ExchangeExceptions() : base(){}
        }
        public class LDAP 
        {
            public LDAP(){}
        }
        public class UserProperties
        {
            public UserProperties() { }
        }
    }
}
