/*
 * Base for the WooCommerce REST clients. It holds the API root and log path and runs RestSharp
 * requests, signed with OAuth 1.0 HMAC-SHA1 when both a key and a secret are given. Execute<T>
 * logs the request body and the response, throws WooCommerceClientException on a non-success
 * status and deserializes the content into T. The void Execute logs only the request, maps 404 to
 * ResourceNotFoundException and returns nothing. Each call sets the process-wide TLS protocols and
 * creates a new RestClient.
 */
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;
using Soneta.Tools;
using System;
using System.Linq;
using RestSharp.Authenticators.OAuth;
using System.Net;
using Environment = System.Environment;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public abstract class WooCommerceFactory
    {
        protected string BaseUrl { get; }
        protected string LogPath { get; }

        protected WooCommerceFactory(string baseUrl, string logPath)
        {
            // The v3 REST root is appended as is, so a site root "x" gives "x/wp-json/wc/v3/", and
            // a baseUrl with a trailing slash would produce a double slash.
            BaseUrl = baseUrl + "/wp-json/wc/v3/";
            LogPath = logPath;
        }

        protected T Execute<T>(RestRequest request, string consumerKey = null, string consumerSecret = null)
        {
            // ServicePointManager is process-wide, so this setting also affects every other
            // connection the process opens, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
            // Overrides the response content type to application/json before any RestSharp
            // deserialization step runs.
            request.OnBeforeDeserialization = res => { res.ContentType = "application/json"; };
            var client = new RestClient(BaseUrl);

            // A signer is attached only when both values are non-blank; otherwise the request is
            // sent without authentication.
            if (!String.IsNullOrWhiteSpace(consumerKey) && !String.IsNullOrWhiteSpace(consumerSecret))
            {
                client.Authenticator = OAuth1Authenticator.ForRequestToken(consumerKey, consumerSecret, OAuthSignatureMethod.HmacSha1);
            }
            // The first request-body parameter, if there is one, is the text to log; with none the
            // payload is empty and nothing is logged.
            var payload = request.Parameters
                .FirstOrDefault(x => x.Type == ParameterType.RequestBody)
                ?.Value.ToString() ?? string.Empty;
            if (!String.IsNullOrWhiteSpace(payload))
            {
                Log(true, payload);
            }
            var response = client.Execute(request);
            // The response is logged before the status check, so failed responses are recorded
            // too.
            Log(false, response.Content);
            if (!RequestHelper.IsSuccessfulStatusCode(response.StatusCode))
            {
                // The message starts with a newline, then gives each parameter's value followed by
                // a blank line, then the response body, so the JSON that was sent appears in the
                // exception.
                var message = Environment.NewLine;
                foreach (var parameter in request.Parameters)
                {
                    message += parameter.Value?.ToString() + Environment.NewLine + Environment.NewLine;
                }
                throw new WooCommerceClientException(message + response.Content, response.ErrorMessage,
                    response.StatusCode, response.ErrorException);

            }
            // The raw response content is deserialized with default Json.NET settings.
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// Returns at once when LogPath is blank. Otherwise it opens a LogWriter for each message
        /// and writes a local-time header marked REQUEST or RESPONSE, followed by the payload.
        /// </summary>
        private void Log(bool request, string payload)
        {
            if (string.IsNullOrWhiteSpace(LogPath))
                return;
            using (LogWriter logger = new LogWriter(LogPath))
            {
                var messageType = request ? "REQUEST" : "RESPONSE";
                logger.Write($"\r\n{DateTime.Now:G} WOOCOMMERCE - {messageType} MESSAGE:");
                logger.Write(payload);
            }
        }

        protected void Execute(RestRequest request, string consumerKey = null, string consumerSecret = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
            var client = new RestClient(BaseUrl);

            if (!String.IsNullOrWhiteSpace(consumerKey) && !String.IsNullOrWhiteSpace(consumerSecret))
            {
                client.Authenticator = OAuth1Authenticator.ForRequestToken(consumerKey, consumerSecret, OAuthSignatureMethod.HmacSha1);
            }
            var payload = request.Parameters
                .FirstOrDefault(x => x.Type == ParameterType.RequestBody)
                ?.Value.ToString() ?? string.Empty;
            if (!String.IsNullOrWhiteSpace(payload))
            {
                Log(true, payload);
            }
            var response = client.Execute(request);
            // 404 raises ResourceNotFoundException; other failure statuses raise the client
            // exception, as in Execute<T>.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new ResourceNotFoundException(CoreTools.Translate("Resource not found"), response.ErrorException);
            }
            if (!RequestHelper.IsSuccessfulStatusCode(response.StatusCode))
            {
                // In this method the exception message is only the response content, without the
                // request parameters.
                throw new WooCommerceClientException(response.Content, response.ErrorMessage, response.StatusCode, response.ErrorException);
            }
        }
    }
}
