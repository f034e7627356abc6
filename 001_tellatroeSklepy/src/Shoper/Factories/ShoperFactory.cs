/*
 * Base for the Shoper REST factories: builds a RestSharp client per call, adds a JWT authenticator
 * when a token is given, throttles by a call counter shared through ShoperApiHelper, logs request
 * and response bodies to LogPath, and turns non-success statuses into exceptions. The generic
 * Execute deserializes the JSON body into T; the void Execute discards it and maps 404 to
 * ResourceNotFoundException.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using RestSharp;
using RestSharp.Authenticators;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Categories;
using Newtonsoft.Json;
using Soneta.Tools;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public abstract class ShoperFactory
    {
        protected string BaseUrl { get; }
        protected string LogPath { get; }

        protected ShoperFactory(string baseUrl, string logPath)
        {
            BaseUrl = baseUrl;
            LogPath = logPath;
        }

        protected T Execute<T>(RestRequest request, string accessToken = null)
        {
            #region Łączenie z serwerem

            // Sets the process-wide allowed TLS versions on every call, affecting all
            // ServicePointManager connections in the process, not only this client.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                              System.Net.SecurityProtocolType.Tls11 |
                                                              System.Net.SecurityProtocolType.Tls12;

            var client = new RestClient(BaseUrl);
            // Forces the content type to JSON before RestSharp deserializes, whatever the server
            // sent.
            request.OnBeforeDeserialization = res =>
            {
                res.ContentType = "application/json";
            };

            if (!string.IsNullOrWhiteSpace(accessToken))
                client.Authenticator = new JwtAuthenticator(accessToken);

            #endregion

            #region Logi Shoper REQUEST

            // Throttle: pauses WaitTime whenever the shared counter is a multiple of 5, including
            // 0, so the first call and every fifth after it wait; counts 0, 5 and 10 sleep, 1 to 4
            // do not.
            if (ShoperApiHelper.CallsCount % 5 == 0) Thread.Sleep(ShoperApiHelper.WaitTime);

            // Only a RequestBody parameter is logged, so a request without a body logs nothing
            // here.
            var requestBodyParameter = request.Parameters.FirstOrDefault(x => x.Type == ParameterType.RequestBody);
            var requestBody = requestBodyParameter?.Value.ToString() ?? string.Empty;

            if (!string.IsNullOrWhiteSpace(requestBody))
                Log(true, requestBody);

            #endregion

            var response = client.Execute(request);
            // Counted whether or not the call succeeded.
            ShoperApiHelper.CallsCount++;

            #region Logi Shoper RESPONSE

            Log(false, response.Content);

            #endregion

            #region Obsługa wyjątków

            // On failure the message lists every parameter value, each followed by a blank line,
            // then the raw response content.
            if (!RequestHelper.IsSuccessfulStatusCode(response.StatusCode))
            {
                var requestParameters = Environment.NewLine;

                foreach (var parameter in request.Parameters)
                {
                    requestParameters += parameter.Value?.ToString() + Environment.NewLine + Environment.NewLine;
                }

                throw new ShoperClientException(requestParameters + response.Content,
                    response.ErrorMessage, response.StatusCode, response.ErrorException);
            }

            #endregion

            // The body is parsed with Newtonsoft.Json rather than RestSharp.
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        /// <summary>
        /// Does nothing when LogPath is blank; otherwise opens a LogWriter per message and writes a
        /// header with the current time and direction, then the payload.
        /// </summary>
        private void Log(bool request, string payload)
        {
            if (string.IsNullOrWhiteSpace(LogPath))
                return;

            using (var logWriter = new LogWriter(LogPath))
            {
                var messageType = request ? "REQUEST" : "RESPONSE";

                logWriter.Write($"\r\n{DateTime.Now:G} SHOPER - {messageType} MESSAGE:");
                logWriter.Write(payload);
            }
        }

        /// <summary>
        /// Variant for calls whose response body is not needed; a 404 is turned into
        /// ResourceNotFoundException, any other failure into ShoperClientException, and nothing is
        /// logged for the response.
        /// </summary>
        protected void Execute(RestRequest request, string accessToken = null)
        {
            #region Łączenie z serwerem

            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
                                                              System.Net.SecurityProtocolType.Tls11 |
                                                              System.Net.SecurityProtocolType.Tls12;
            // No content-type override here, since this variant never deserializes the response.
            var client = new RestClient(BaseUrl);
            if (!string.IsNullOrWhiteSpace(accessToken))
                client.Authenticator = new JwtAuthenticator(accessToken);

            #endregion

            #region Logi Shoper REQUEST

            if (ShoperApiHelper.CallsCount % 5 == 0) Thread.Sleep(ShoperApiHelper.WaitTime);

            var requestBodyParameter = request.Parameters.FirstOrDefault(x => x.Type == ParameterType.RequestBody);
            var requestBody = requestBodyParameter?.Value.ToString() ?? string.Empty;

            if (!string.IsNullOrWhiteSpace(requestBody))
                Log(true, requestBody);

            #endregion

            var response = client.Execute(request);

            // The message is translated, so callers that compare it with the English text depend
            // on the translation.
            if (response.StatusCode == HttpStatusCode.NotFound)
                throw new ResourceNotFoundException(CoreTools.Translate("Resource not found"), response.ErrorException);
            if (!RequestHelper.IsSuccessfulStatusCode(response.StatusCode))
                throw new ShoperClientException(response.Content, response.ErrorMessage, response.StatusCode, response.ErrorException);

            // A failure throws before this line, so that call is not counted for throttling.
            ShoperApiHelper.CallsCount++;
        }
    }
}
