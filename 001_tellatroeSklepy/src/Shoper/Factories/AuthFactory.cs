/*
 * Obtains an access token by posting the stored client id and secret as a form-encoded body to the
 * "auth" resource. Execute gets a null token, since this request is the one that obtains a token.
 */
using System;
using tellatro.e_Sklepy.Helpers;
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class AuthFactory : ShoperGenericFactory<ShoperAccessToken>
    {
        private readonly string _clientId;
        private readonly string _clientSecret;

        protected override string EntityName { get; } = "auth";

        public AuthFactory(string baseUrl, string clientId, string clientSecret, string logPath = "") : base(baseUrl, logPath)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
        }

        public ShoperAccessToken GetAccessToken()
        {
            var request = new RestRequest(EntityName, Method.POST);

            request.AddHeader("Content-Type", RequestBodyType.FormUrlEncoded.StringifyRequestBodyType());
            request.AddParameter("client_id", _clientId);
            request.AddParameter("client_secret", _clientSecret);
            try
            {
               return Execute<ShoperAccessToken>(request, null);
            }
            catch (Exception e)
            {
                // The rethrown exception carries only the rewritten message; the original
                // exception is not kept as InnerException, so its stack trace is lost.
                throw new Exception(e.ModifyExceptionWhenWrongCredentials());
            }
        }
    }
}
