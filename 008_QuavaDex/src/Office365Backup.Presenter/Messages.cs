/*
 * Holds constant strings: two error message fragments and a fully qualified exception type name.
 */
namespace Office365Backup.Presenter
{
	public static class Messages
	{
		public const string Request_Failed = "The request failed";

		public const string connection_closed = "The underlying connection was closed";

		public const string ServiceRequestException = "Microsoft.Exchange.WebServices.Data.ServiceRequestException";
	}
}
