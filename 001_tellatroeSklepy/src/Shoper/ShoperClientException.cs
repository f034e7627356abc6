/*
 * An exception for a failed response that carries the response content, its error message and,
 * optionally, its HTTP status code. Both detailed constructors build the base message by joining
 * the content and the error message with a space, and pass the inner exception through. The
 * four-argument constructor also appends the status code.
 */
using System;
using System.Net;

namespace tellatro.e_Sklepy.Shoper
{
    public class ShoperClientException : ApplicationException
    {
        // Getters
        // -------
        /// <summary>
        /// HTTP status code.
        /// </summary>
        public HttpStatusCode ResponseHttpStatusCode { get; set; }

        /// <summary>
        /// Response content string.
        /// </summary>
        public string ResponseContent { get; set; }

        /// <summary>
        /// Response error message.
        /// </summary>
        public string ResponseErrorMessage { get; set; }



        // Constructors
        // ------------
        public ShoperClientException()
            : base()
        {
        }


        /// <summary>
        /// ResponseHttpStatusCode keeps its default value of 0 here, which is not a named
        /// HttpStatusCode member.
        /// </summary>
        public ShoperClientException(string responseContent, string responseErrorMessage, Exception responseErrorException)
            : base(responseContent + " " + responseErrorMessage, responseErrorException)
        {
            ResponseContent = responseContent;
            ResponseErrorMessage = responseErrorMessage;
        }


        /// <summary>
        /// Example: content "{}", message "Bad" and status NotFound give the message "{} Bad
        /// HttpStatusCode: NotFound", because the enum is concatenated by its name.
        /// </summary>
        public ShoperClientException(string responseContent, string responseErrorMessage, HttpStatusCode responseHttpStatusCode, Exception responseErrorException)
            : base(responseContent + " " + responseErrorMessage + " HttpStatusCode: " + responseHttpStatusCode, responseErrorException)
        {
            ResponseContent = responseContent;
            ResponseErrorMessage = responseErrorMessage;
            ResponseHttpStatusCode = responseHttpStatusCode;
        }
    }
}
