using System;

namespace RenteTix
{
    /// <summary>
    /// The settings RENTETIX_PORTAL_URL and RENTETIX_SUPPORT_URL (environment): when set, such an
    /// address (scheme, host and port) takes the place of the one in the code; path and query stay.
    /// </summary>
    public static class ServerAddress
    {
        public static string Apply(string url, string setting)
        {
            var address = Environment.GetEnvironmentVariable(setting);
            return string.IsNullOrEmpty(address) ? url : address.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }
}
