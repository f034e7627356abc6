using System;
using System.Linq;
using RestSharp;
using RestSharp.Authenticators;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Sends requests to the PrestaShop webservice ({shop}/api/), with the webservice key as the
    /// HTTP Basic user and the password (normally empty) as its password. Any answer outside 2xx,
    /// or no answer, raises PrestaClientException. Traffic is logged when a log path is given.
    /// </summary>
    public abstract class PrestaFactoryBase
    {
        protected PrestaFactoryBase(string baseUrl, string account, string password, string logPath)
        {
            BaseUrl = (baseUrl ?? string.Empty).TrimEnd('/') + "/";
            Account = account ?? string.Empty;
            Password = password ?? string.Empty;
            LogPath = logPath;
        }

        protected string BaseUrl { get; }
        protected string Account { get; }
        protected string Password { get; }
        protected string LogPath { get; }

        protected IRestResponse Execute(RestRequest request)
        {
            var client = new RestClient(BaseUrl) { Authenticator = new HttpBasicAuthenticator(Account, Password) };
            var call = $"{request.Method} {client.BuildUri(request)}";
            Log("REQUEST " + call, request.Parameters.FirstOrDefault(p => p.Type == ParameterType.RequestBody)?.Value as string);
            var response = client.Execute(request);
            Log($"RESPONSE {(int)response.StatusCode} {call}", response.Content);

            if (response.ResponseStatus != ResponseStatus.Completed)
                throw new PrestaClientException(call, response.StatusCode, response.Content, response.ErrorMessage, response.ErrorException);
            var status = (int)response.StatusCode;
            if (status < 200 || status > 299)
                throw new PrestaClientException(call, response.StatusCode, response.Content,
                    PrestaClientException.ReadErrors(response.Content ?? string.Empty));
            return response;
        }

        private void Log(string title, string payload)
        {
            if (string.IsNullOrWhiteSpace(LogPath))
                return;
            try
            {
                using (var logger = new LogWriter(LogPath))
                {
                    logger.Write($"\r\n{DateTime.Now:G} PRESTASHOP - {title}");
                    if (!string.IsNullOrEmpty(payload))
                        logger.Write(payload);
                }
            }
            catch
            {
                // A log that cannot be written never stops a call.
            }
        }
    }
}
