using System;
using System.Net;

namespace tellatro.e_Sklepy.Helpers
{
    public static class RequestHelper
    {
        public static string StringifyRequestBodyType(this RequestBodyType requestBodyType)
        {
            switch (requestBodyType)
            {
                case RequestBodyType.FormUrlEncoded:
                    return "application/x-www-form-urlencoded";
                case RequestBodyType.Json:
                    return "application/json";
                default:
                    // Only form-urlencoded and JSON bodies are supported; any other value throws.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns false when status code is not succeded.
        /// https://developer.mozilla.org/en-US/docs/Web/HTTP/Status
        /// </summary>
        public static bool IsSuccessfulStatusCode(this HttpStatusCode statusCode)
        {
            // The listed errors, every other code in the 4xx or 5xx range and the value 0 (no
            // response) count as failures.
            switch (statusCode)
            {
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.MethodNotAllowed:
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.NotFound:
                    return false;
                default:
                    return statusCode != 0 && (int)statusCode < 400;
            }
        }

    }
}
