/*
 * Base for WordPress REST API v2 clients: the site address is extended to the wp-json/wp/v2 root,
 * and each call uses a fresh RestClient. Basic authentication is added only when both user name
 * and password are non-blank. Non-blank request bodies are appended to the log file at LogPath.
 * Execute<T> also logs the response and deserializes it with Newtonsoft.Json, while the void
 * Execute only checks the status.
 */
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;
using Soneta.Business;
using System.Linq;
using System.Net;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public abstract class WordPressFactory
    {
        protected string BaseUrl { get; }
        protected string LogPath { get; }
        protected string Username { get; }
        protected string Password { get; }

        protected WordPressFactory(string baseUrl, string logPath, string userName
            , string password)
        {
            BaseUrl = baseUrl + @"/wp-json/wp/v2/";
            LogPath = logPath;
            Username = userName;
            Password = password;
        }

        protected T Execute<T>(RestRequest request)
        {
            // ServicePointManager.SecurityProtocol is process-wide, so setting it here changes TLS
            // settings for every connection in the process.
            System.Net.ServicePointManager.SecurityProtocol =  SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Forces the reply to be treated as JSON whatever content type the server reports.
            request.OnBeforeDeserialization = res => { res.ContentType = "application/json"; };

            var client = new RestClient(BaseUrl);
            if (!string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password))
                client.Authenticator = new HttpBasicAuthenticator(Username, Password);

            var requestBodyParameter = request.Parameters.FirstOrDefault(x => x.Type == ParameterType.RequestBody);
            var requestBody = requestBodyParameter?.Value.ToString() ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(requestBody))
                Log(true, requestBody);

            var restResponse = client.Execute(request);

            Log(false, restResponse.Content);

            if (!RequestHelper.IsSuccessfulStatusCode(restResponse.StatusCode))
            {
                // The error text lists every parameter value separated by blank lines, followed by
                // the response content.
                var content = new System.Text.StringBuilder(System.Environment.NewLine);
                foreach (Parameter par in request.Parameters)
                {
                    content.Append(par.Value);
                    content.Append(System.Environment.NewLine);
                    content.Append(System.Environment.NewLine);
                }

                throw new WooCommerceClientException(content.ToString() + restResponse.Content, restResponse.ErrorMessage,
                    restResponse.StatusCode, restResponse.ErrorException);
            }

            // Deserialization reads the raw content directly with Newtonsoft.Json.
            return JsonConvert.DeserializeObject<T>(restResponse.Content);
        }

        /// <summary>
        /// Writes nothing when LogPath is blank. Each entry opens a fresh LogWriter and writes a
        /// line with the local time in general format and REQUEST or RESPONSE, then the payload.
        /// </summary>
        private void Log(bool request, string payload)
        {
            if (string.IsNullOrWhiteSpace(LogPath)) return;

            using (var logWriter = new LogWriter(LogPath))
            {
                string title = request ? @"REQUEST" : @"RESPONSE";

                logWriter.Write(string.Format("\r\n{0:G} WOOCOMMERCE - {1} MESSAGE:", System.DateTime.Now, title));
                logWriter.Write(payload);
            }
        }

        /// <summary>
        /// Unlike Execute&lt;T&gt;, this overload logs only the request; it raises
        /// ResourceNotFoundException on 404 and the client exception on other failure statuses.
        /// </summary>
        protected void Execute(RestRequest request)
        {
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            RestClient client = new RestClient(BaseUrl);

            if (!string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password))
                client.Authenticator = new HttpBasicAuthenticator(Username, Password);

            var requestBodyParameter = request.Parameters.FirstOrDefault(x => x.Type == ParameterType.RequestBody);
            var requestBody = requestBodyParameter?.Value.ToString() ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(requestBody))
                Log(true, requestBody);

            var restResponse = client.Execute(request);

            // The 404 check comes first, so a missing resource never becomes a
            // WooCommerceClientException.
            if (restResponse.StatusCode == HttpStatusCode.NotFound)
                throw new ResourceNotFoundException(Soneta.Tools.CoreTools.Translate("Resource not found"), restResponse.ErrorException);
            if (!RequestHelper.IsSuccessfulStatusCode(restResponse.StatusCode))
                throw new WooCommerceClientException(restResponse.Content, restResponse.ErrorMessage, restResponse.StatusCode, restResponse.ErrorException);
        }
    }
}
