/*
 * WCF client message inspector for the Magento SOAP clients. Before a request is sent, it records
 * the request text, replaces the proxy's fixed base address with Helper.MagentoUrl and
 * /soap/default with /soap/ plus Helper.DefaultView, and adds a bearer token header. On the way
 * back, the reply is recorded and the same replacements are reversed. When logging is on, each
 * rewritten message is appended to the log file.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace tellatro.e_Sklepy.Magento.Proxy
{
    public class ClientMessageInspector : IClientMessageInspector
    {
        bool saveLog;
        string logPath;
        public ClientMessageInspector(bool saveLog, string logPath)
        {
            this.saveLog = saveLog;
            this.logPath = logPath;
        }

        public string LastRequestXml { get; private set; }
        public string LastResponseXml { get; private set; }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // The reply is rebuilt from the recorded text with the rewrite reversed, and the
            // rebuilt message replaces the one passed to the proxy.
            LastResponseXml = reply.ToString();

            reply = CreateMessage(LastResponseXml, reply.Version, false);
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            LastRequestXml = request.ToString();
            request = CreateMessage(LastRequestXml, request.Version, true);

            // The admin token request is the one that obtains the token, so it goes without a
            // header; every other request uses the token stored in Helper.AdminTokens under the
            // current MagentoUrl.
            if (!LastRequestXml.Contains("integrationAdminTokenServiceV1CreateAdminAccessTokenRequest"))
            {
                HttpRequestMessageProperty httpRequestMessage = new HttpRequestMessageProperty();

                httpRequestMessage.Headers["Authorization"] = "Bearer " + Helper.AdminTokens[Helper.MagentoUrl];

                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessage);
            }

            var xml = request.ToString();

            return request;
        }

        private Message CreateMessage(string message, MessageVersion version, bool sending = true)
        {
            string rewrittenXml = string.Empty;
            // The base address is replaced before the view path; with view pl, a path ending
            // /soap/default becomes /soap/pl on the way out and goes back to /soap/default on the
            // way in.
            if (sending)
                rewrittenXml = message.Replace("http://203.0.113.20/magento22/", Helper.MagentoUrl)
                    .Replace("/soap/default", "/soap/" + Helper.DefaultView);
            else
                rewrittenXml = message.Replace(Helper.MagentoUrl, "http://203.0.113.20/magento22/")
                    .Replace("/soap/" + Helper.DefaultView, "/soap/default");
            var stream = new MemoryStream();
            // The writer is not disposed, because disposing a StreamWriter closes the stream that
            // the XmlReader and the message still read from.
            var writer = new StreamWriter(stream);
            writer.Write(rewrittenXml);
            writer.Flush();
            // Rewinds the stream so the reader starts at the first character written.
            stream.Position = 0;
            XmlReader messageReader = XmlReader.Create(stream);
            // int.MaxValue removes the size limit on message headers.
            var msg = Message.CreateMessage(messageReader, int.MaxValue, version);

            if (saveLog)
                Log(sending, rewrittenXml);

            return msg;
        }

        private void Log(bool request, string payload)
        {
            // The log file is opened and disposed for every message; each entry starts with a
            // local timestamp and either REQUEST or RESPONSE.
            using (LogWriter writer = new LogWriter(logPath))
            {
                var prefix = request ? "REQUEST" : "RESPONSE";
                writer.Write(string.Format("\r\n{0:G} MAGENTO - {1} MESSAGE:", System.DateTime.Now, prefix));
                writer.Write(payload);
            }
        }
    }
}
