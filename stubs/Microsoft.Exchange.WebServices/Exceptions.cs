// Stands in for the EWS Managed API (Microsoft.Exchange.WebServices.Data): the exceptions its callers catch.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>The request needs a newer server version.</summary>
    public class ServiceVersionException : Exception
    {
        public ServiceVersionException(string p_strMessage) : base(p_strMessage) { }
    }

    /// <summary>The server refused the request (e.g. a mailbox that does not exist).</summary>
    public class ServiceRemoteException : Exception
    {
        public ServiceRemoteException(string p_strMessage) : base(p_strMessage) { }
    }

    /// <summary>The request did not reach the server or was not answered.</summary>
    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string p_strMessage) : base(p_strMessage) { }
        public ServiceRequestException(string p_strMessage, Exception p_Inner) : base(p_strMessage, p_Inner) { }
    }

    /// <summary>Autodiscover found no end point for the address and credentials.</summary>
    public class AutodiscoverLocalException : Exception
    {
        public AutodiscoverLocalException(string p_strMessage) : base(p_strMessage) { }
    }
}
