using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace tellatro.e_Sklepy.PrestaShop
{
    /// <summary>
    /// A webservice call that failed: an answer outside 2xx (the status and the server's message
    /// are kept) or no answer at all (status 0).
    /// </summary>
    public class PrestaClientException : ApplicationException
    {
        public HttpStatusCode ResponseHttpStatusCode { get; }

        /// <summary>
        /// The raw body of the answer. It is also part of Message, where callers look for error
        /// codes such as &lt;![CDATA[18]]&gt;.
        /// </summary>
        public string ResponseContent { get; }

        /// <summary>
        /// The texts of the &lt;error&gt; elements of the answer, or the transport error.
        /// </summary>
        public string ResponseErrorMessage { get; }

        public PrestaClientException(string request, HttpStatusCode status, string content, string errorMessage, Exception inner = null)
            : base($"PrestaShop {request}: HTTP {(int)status} {status}. {errorMessage}{Environment.NewLine}{content}", inner)
        {
            ResponseHttpStatusCode = status;
            ResponseContent = content;
            ResponseErrorMessage = errorMessage;
        }

        /// <summary>
        /// Joins "code: message" of each error the webservice lists; a body that is not its XML
        /// gives an empty string.
        /// </summary>
        internal static string ReadErrors(string content)
        {
            try
            {
                var errors = XDocument.Parse(content.Trim()).Descendants("error")
                    .Select(e => $"{e.Element("code")?.Value?.Trim()}: {e.Element("message")?.Value?.Trim()}");
                return string.Join("; ", errors);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
