/*
 * Appends a text record of each Get or Update request to Integrator.log in a given folder. Each
 * record has a header with the time and request parameters, followed by the result, written as is
 * when it is a string and as indented XML otherwise. The writer opens in the constructor and must
 * be released with Dispose. Each write first checks the file size and empties the file once it
 * reaches the limit.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace tellatro.Integrator
{
    public sealed class LogFileGenerator : IDisposable
    {
        private const int _maxFileSize = 52428800; // 50 MB
        private string _path;
        private StreamWriter _streamWriter;

        public const string LogFile = "Integrator.log";

        public LogFileGenerator(string path)
        {
            // A folder given with or without trailing backslashes gets exactly one separator
            // before Integrator.log.
            this._path = path.TrimEnd('\\') + "\\" + LogFile;
            // AppendText creates the file when it is absent and keeps any existing content.
            this._streamWriter = File.AppendText(_path);
        }

        public void WriteUpdateLog(object result, UpdateParams pars)
        {
            EnsureLogSize();

            this._streamWriter.WriteLine("\r\nIntegrator UPDATE action");
            this._streamWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
            this._streamWriter.WriteLine("Parameters: external system: " + pars.ExternalSystem + ", schema name: " + pars.SchemaName + ", table name: " + pars.TableName);
            this._streamWriter.WriteLine("Data parameter:");
            this._streamWriter.WriteLine(pars.Data);
            this._streamWriter.WriteLine("Result:");
            if ((result is String))
            {
                this._streamWriter.WriteLine(((string)result));
            }
            else
            {
                this._streamWriter.WriteLine(SerializeToString(result)); 
            }
            this._streamWriter.WriteLine("-------------------------------");
        }

        private string SerializeToString(object result)
        {
            XmlSerializerNamespaces ns=new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace suppresses the default xsi and xsd
            // declarations on the root element.
            ns.Add(string.Empty, string.Empty);
            var serializer = new XmlSerializer(result.GetType());
            var builder = new StringBuilder();
            var xmlWriter = XmlWriter.Create(builder, new XmlWriterSettings(){Indent=true});
            serializer.Serialize(xmlWriter, result, ns);
            // Pushes buffered output into the StringBuilder before it is read.
            xmlWriter.Flush();
            return builder.ToString();
        }

        public void WriteGetLog(object result, GetParams pars)
        {
            EnsureLogSize();

            this._streamWriter.WriteLine("\r\nIntegrator GET action");
            this._streamWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
            this._streamWriter.WriteLine("Parameters: external system: " + pars.ExternalSystem + ", schema name: " + pars.SchemaName + ", table name: " + pars.TableName + ", action name: " + pars.ActionName + ", condition: " + pars.Condition);
            this._streamWriter.WriteLine("Result:");
            if ((result is String))
            {
                this._streamWriter.WriteLine((String)result);
            } 
            else 
            {
                this._streamWriter.WriteLine(SerializeToString(result)); 
            }
            this._streamWriter.WriteLine("---------------------------------------------");
        }

        private void EnsureLogSize()
        {
            var fileInfo = new FileInfo(this._path);
            // Example: a file of 52428800 bytes is at the limit, so the writer is closed, the file
            // is emptied and a new appending writer is opened. The log restarts rather than
            // rotating.
            if (fileInfo.Length >= _maxFileSize)
            {
                this._streamWriter.Dispose();
                File.WriteAllText(this._path, string.Empty);
                this._streamWriter = File.AppendText(this._path);
            }
        }

        public void Dispose()
        {
            // The field is set to null after disposal, so a second Dispose call does nothing.
            if (this._streamWriter != null)
            {
                this._streamWriter.Dispose();
                this._streamWriter = null;
            }
        }
    }
}
