// Stands in for the Independentsoft EWS client library (Independentsoft.Exchange.Autodiscover): the user-settings lookup
// answers from the accounts of the ExchangeOnline server folder; the URL is never contacted.
using System.Collections.Generic;
using System.Net;
using ExchangeOnlineStandIn;

namespace Independentsoft.Exchange.Autodiscover
{
    /// <summary>Names of the user settings a client asks for.</summary>
    public enum UserSettingName
    {
        InternalRpcClientServer
    }

    /// <summary>The Autodiscover service of the server.</summary>
    public class AutodiscoverService
    {
        private readonly NetworkCredential m_objCredential;

        public AutodiscoverService(string p_strUrl, ICredentials p_objCredentials)
        {
            m_objCredential = p_objCredentials.GetCredential(null, null);
        }

        /// <summary>
        /// The settings of the address: present only when the credentials sign in and the address has a mailbox.
        /// </summary>
        public GetUserSettingsResponse GetUserSettings(string p_strEmailAddress, IList<UserSettingName> p_objSettingNames)
        {
            ExchangeServer l_objServer = new ExchangeServer();
            UserResponse l_objResponse = new UserResponse();
            // A wrong password or an address without a mailbox gives a response with no settings
            // here, not an error as a refused Autodiscover request would.
            if (l_objServer.CheckPassword(m_objCredential.UserName, m_objCredential.Password) && l_objServer.HasMailbox(p_strEmailAddress))
            {
                foreach (UserSettingName l_Name in p_objSettingNames)
                    l_objResponse.UserSettings.m_objSettings[l_Name] = new UserSetting();
            }
            return new GetUserSettingsResponse(l_objResponse);
        }
    }

    /// <summary>The answer to <see cref="AutodiscoverService.GetUserSettings"/>.</summary>
    public class GetUserSettingsResponse
    {
        internal GetUserSettingsResponse(UserResponse p_objResponse)
        {
            UserResponses = new List<UserResponse> { p_objResponse };
        }

        public IList<UserResponse> UserResponses { get; private set; }
    }

    /// <summary>The settings found for one address.</summary>
    public class UserResponse
    {
        public UserSettingCollection UserSettings { get; } = new UserSettingCollection();
    }

    /// <summary>Settings by name; null for a setting that is absent.</summary>
    public class UserSettingCollection
    {
        internal readonly Dictionary<UserSettingName, UserSetting> m_objSettings = new Dictionary<UserSettingName, UserSetting>();

        public UserSetting this[UserSettingName p_Name]
        {
            get
            {
                UserSetting l_objSetting;
                return m_objSettings.TryGetValue(p_Name, out l_objSetting) ? l_objSetting : null;
            }
        }
    }

    /// <summary>One user setting (callers only test that it is there).</summary>
    public class UserSetting
    {
        internal UserSetting() { }
    }
}
