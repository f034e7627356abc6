/*
 * XML helpers for Integrator exchanges. CreateDeleteTaskRequest serializes sync tasks and wraps
 * them, through CreateUpdateParamsData, in the UpdateParamsData envelope that Integrator.Update
 * receives. Deserialize maps a document back to a type. CheckForErrors turns an error row in a Get
 * or Update result into an exception.
 */
using tellatro.Integrator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Soneta.Tools;
using System.IO;

namespace tellatro.e_Sklepy
{
    public static partial class XmlHelper
    {

        public static string CreateUpdateParamsData(this string document)
        {
            // The payload is placed verbatim inside a CDATA section in the Xml element of the
            // envelope's single Row.
            return @"<?xml version=""1.0"" encoding=""utf-8""?>
            <UpdateParamsData>
                <Rows>
                    <Row>
                        <Xml><![CDATA[" + document + @"]]></Xml>
                    </Row>
                </Rows>
            </UpdateParamsData>";
        }

        public static string CreateDeleteTaskRequest(List<ZadanieSynchronizacji> zadaniaSynchronizacji)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<ZadanieSynchronizacji>));
            var stringReq = "";
            // Utf8StringWriter makes XmlWriter declare encoding="utf-8" instead of the UTF-16 that
            // a plain StringWriter reports.
            using (var stringWriter = new Utf8StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter))
                {
                    serializer.Serialize(xmlWriter, zadaniaSynchronizacji);
                    stringReq = stringWriter.ToString();
                }
            }
            // Renames the serializer's default root ArrayOfZadanieSynchronizacji to
            // ZadaniaSynchronizacji. Replace changes both the opening and closing tags.
            return CreateUpdateParamsData(stringReq.Replace("ArrayOfZadanieSynchronizacji", "ZadaniaSynchronizacji"));
        }

        public class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }

        /// <summary>
        /// Deserializes XML to an object of type T
        /// </summary>
        /// <typeparam name="T">The return type</typeparam>
        /// <param name="xmlDocumentRow">The document to deserialize</param>
        /// <returns>An object of type T</returns>
        public static T Deserialize<T>(XmlDocument xmlDocumentRow)
        {
            T result;
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Deserializes from the document's InnerXml text rather than from the node tree.
            using (StringReader reader = new StringReader(xmlDocumentRow.InnerXml))
            {
                result = (T)serializer.Deserialize(reader);
            }
            return result;
        }

        /// <summary>
        /// Checks whether error message occurred
        /// </summary>
        /// <param name="document">The Xml document</param>
        /// <param name="action">The action to check for errors</param>
        /// <exception cref="Exception">If error message occurs</exception>
        public static void CheckForErrors(this XmlDocument document, IntegratorAction action)
        {
            string resultNodeName = null;
            // Get reads "GetResult" and Update reads "UpdateResult". For any other action
            // resultNodeName stays null, so the path becomes "/Rows/Row".
            switch (action)
            {
                case IntegratorAction.Get: resultNodeName = "GetResult"; break;
                case IntegratorAction.Update: resultNodeName = "UpdateResult"; break;
            }

            XmlNodeList nodeList = document.SelectNodes(resultNodeName + "/Rows/Row");
            // A document without result rows is treated as containing no error.
            if (nodeList.Count <= 0)
                return;

            // Only the first row is checked. It throws only when MessageType is "Error" and a
            // Message node exists, so an error row without Message passes silently.
            var node = nodeList.Item(0);
            var messageType = node.SelectSingleNode("MessageType");
            if (messageType != null && messageType.InnerText.Equals("Error"))
            {
                var message = node.SelectSingleNode("Message");
                if (message != null)
                    throw new Exception(message.InnerText);
            }
        }
    }
}
