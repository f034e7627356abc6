/*
 * Exception that carries a failed response's content, its error message and, in one constructor,
 * its HTTP status code. The base message joins content, a space and the error message. The status
 * form also appends " HttpStatusCode: " and the code, and both forms keep the given exception as
 * the inner one.
 */
using System;
using System.Net;

namespace tellatro.e_Sklepy.WooCommerce
{
    public class WooCommerceClientException : ApplicationException
    {
        /// <summary>
        /// Keeps its default value of 0 when the three-argument constructor is used.
        /// </summary>
        public HttpStatusCode ResponseHttpStatusCode { get; set; }

        public string ResponseContent { get; set; }

        public string ResponseErrorMessage { get; set; }

        public WooCommerceClientException() { }

        /// <summary>
        /// String concatenation treats null as empty, so null content with message "Timeout" gives
        /// the message " Timeout".
        /// </summary>
        public WooCommerceClientException(string responseContent, string responseErrorMessage, Exception responseErrorException) : base(responseContent + " " + responseErrorMessage, responseErrorException)
        {
            this.ResponseContent = responseContent;
            this.ResponseErrorMessage = responseErrorMessage;
        }

        public WooCommerceClientException(string responseContent, string responseErrorMessage, HttpStatusCode responseHttpStatusCode, Exception responseErrorException) : base(responseContent + " " + responseErrorMessage + " HttpStatusCode: " + responseHttpStatusCode, responseErrorException)
        {
            this.ResponseContent = responseContent;
            this.ResponseErrorMessage = responseErrorMessage;
            this.ResponseHttpStatusCode = responseHttpStatusCode;
        }
    }
}
