namespace VPN_Client_WPF
{
    /// <summary>
    /// The token endpoint's answer, as RestSharp fills it in LoginModel.GetToken.
    /// </summary>
    public class OAuthResponse
    {
        public string access_token { get; set; }
    }
}
