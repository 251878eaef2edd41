/*
 * Enumerates alert icon kinds and identifiers of the application's views.
 */
namespace Office365Backup.Common
{
	public enum AlertMessageIcon
	{
		IconQuestion,
		IconError,
		IconWarning
	}

	public enum ViewNames
	{
		SysLoginForm,
		SysAddImpersoatedUsers,
		SysFiletrControl,
		SysProgerssControl
	}
}
