using System;
using System.Net;

namespace tellatro.e_Sklepy.RestSharp
{
    /// <summary>
    /// WebProxy implementation that enables a proxy without a specified address
    /// </summary>
    public class DefaultProxy : IWebProxy
    {
        /// <summary>
        /// Never supplies a proxy address for the given URI
        /// </summary>
        /// <param name="destination">The requested URI</param>
        /// <returns>Always returns null</returns>
        public Uri GetProxy(Uri destination)
        {
            // Returning null means no proxy address is ever used.
            return null;
        }

        /// <summary>
        /// Always forces the bypass of proxy settings for any given host
        /// </summary>
        /// <param name="host">The host to determine bypass information about</param>
        /// <returns>Always returns true</returns>
        public bool IsBypassed(Uri host)
        {
            // Every host bypasses the proxy, so requests always go direct.
            return true;
        }

        /// <summary>
        /// Gets or sets the credentials to submit to the proxy server for authentication.
        /// </summary>
        /// <returns>An <see cref="T:System.Net.ICredentials"/> used for authenticating the request with the Internet resource.</returns>
        public ICredentials Credentials { get; set; }
    }
}
