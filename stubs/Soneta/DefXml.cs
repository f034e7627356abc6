// Stand-in for the host ERP (Soneta.Core): XML definitions of the Integrator. The engine is XSLT 1.0:
// a row is exported in one generic XML form and the definition's stylesheet is applied to it; an
// import applies the stylesheet to the incoming XML to get that form back and reads it into a row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Soneta.Business;

namespace Soneta.Core
{
    public partial class DefXmlNag : GuidedRow
    {
        public string Nazwa { get => Get<string>(); set => Set(value); }
        public SelektorDefXml Selektor { get => Get<SelektorDefXml>(); set => Set(value); }
        public CoreModule Module => CoreModule.GetInstance(Session);
        public override string ToString() => Nazwa;
    }

    public partial class DefXmlElem { }

    public partial class PropertyCalculator
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public void AddToDict(string name, string value) => Values[name] = value;
    }

    public partial class ImportExportInfo
    {
        public bool ReadFile { get; set; }
        public byte[] Xml { get; set; }
        public bool AddInfo { get; set; }
        public Row SourceRow { get; set; }
    }

    public partial class DefXmlNagIntegrator : DefXmlNag
    {
        /// <summary>The namespace of the stylesheet attribute that names the definition's table.</summary>
        public const string DefinitionNamespace = "urn:soneta:defxml";

        private readonly PropertyCalculator calculator = new PropertyCalculator();

        public DefXmlNagIntegrator()
        {
            Selektor = SelektorDefXml.Integracja;
            KodowanieZnakow = 65001;
        }

        public string TableName { get => Get<string>(); set => Set(value); }
        public bool Blokada { get => Get<bool>(); set => Set(value); }
        public int KodowanieZnakow { get => Get<int>(); set => Set(value); }
        public string Xslt { get => Get<string>(); set => Set(value); }
        public DefXmlElem DefXmlElemRoot { get; } = new DefXmlElem();

        /// <summary>Reads a stylesheet file as a definition named after the file.</summary>
        public static DefXmlNagIntegrator FromFile(string path)
        {
            var xslt = File.ReadAllText(path);
            return new DefXmlNagIntegrator
            {
                Nazwa = Path.GetFileNameWithoutExtension(path),
                TableName = (string)XDocument.Parse(xslt).Root.Attribute(XName.Get("table", DefinitionNamespace)),
                Xslt = xslt
            };
        }

        public PropertyCalculator GetPropertyCalculator(DefXmlElem root) => calculator;

        public string ProcessExport(ImportExportInfo info)
        {
            var generic = new XDocument(GenericXml.Write(info.SourceRow, false));
            var encoding = Encoding.GetEncoding(KodowanieZnakow);
            using (var stream = new MemoryStream())
            {
                var transform = Transform();
                var settings = transform.OutputSettings.Clone();
                settings.Encoding = encoding is UTF8Encoding ? new UTF8Encoding(false) : encoding;
                settings.Indent = true;
                using (var writer = XmlWriter.Create(stream, settings))
                    transform.Transform(generic.CreateReader(), Arguments(), writer);
                return settings.Encoding.GetString(stream.ToArray());
            }
        }

        public Row ProcessImport(ImportExportInfo info)
        {
            var builder = new StringBuilder();
            using (var input = XmlReader.Create(new MemoryStream(info.Xml)))
            using (var writer = XmlWriter.Create(builder))
                Transform().Transform(input, Arguments(), writer);
            var root = XDocument.Parse(builder.ToString()).Root;
            // A root named Rows holds several rows, each in the table its attribute Table names
            // (the definition's table by default); the first row read is returned.
            if (root.Name.LocalName != "Rows") return GenericXml.Read(Session, TableName, root);
            return root.Elements().Select(e => GenericXml.Read(Session, TableName, e)).ToList().FirstOrDefault();
        }

        private XslCompiledTransform Transform()
        {
            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(Xslt)))
                transform.Load(reader);
            return transform;
        }

        private XsltArgumentList Arguments()
        {
            var arguments = new XsltArgumentList();
            foreach (var pair in calculator.Values.Where(p => p.Value != null))
                arguments.AddParam(pair.Key, "", pair.Value);
            return arguments;
        }
    }

    /// <summary>The generic XML form of a row: scalar properties as elements, referenced rows nested
    /// one level, row collections as repeated elements; ID and Guid as attributes. On import the
    /// attributes ID, Guid or Key (property names, separated by commas or spaces) name an existing row;
    /// Delete="true" deletes it; a reference may name its table in the attribute Table. The row's
    /// external relations are elements RelacjaZewn (attribute SystemZewn, the external id as text; on
    /// import the attributes Zapis and ZapisTabela may name another row), its features are exported as
    /// Cecha elements (attribute Nazwa); binary values are written in base64.</summary>
    internal static class GenericXml
    {
        private static IEnumerable<PropertyInfo> Properties(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Row) && p.DeclaringType != typeof(GuidedRow)
                            && !typeof(Table).IsAssignableFrom(p.PropertyType));

        private static bool IsScalar(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
            || type == typeof(Guid) || type == typeof(Soneta.Types.Date) || type == typeof(byte[]);

        /// <summary>Writes a row; a nested row (a reference or an item of a collection) has its scalar
        /// properties only, but an item's references are written too (e.g. the product of a document's
        /// item). Every row but an item carries its external relations.</summary>
        public static XElement Write(Row row, bool nested, string name = null, bool item = false)
        {
            var element = new XElement(name ?? row.GetType().Name, new XAttribute("ID", row.ID));
            if (row is GuidedRow guided) element.Add(new XAttribute("Guid", guided.Guid));
            foreach (var property in Properties(row.GetType()))
            {
                var value = property.GetValue(row);
                if (value == null) continue;
                if (IsScalar(property.PropertyType)) element.Add(new XElement(property.Name, Format(value)));
                else if (item && value is Row itemReference) element.Add(Write(itemReference, true, property.Name));
                else if (nested) continue;
                else if (value is Row reference) element.Add(Write(reference, true, property.Name));
                else if (value is IEnumerable items)
                    element.Add(items.OfType<Row>().Select(i => Write(i, true, property.Name, true)));
            }
            if (!item && row is GuidedRow owner && row.Session != null)
                element.Add(row.Session.Tables["RelacjeZewn"].OfType<RelacjaZewn>().Where(r => r.Zapis == owner.Guid)
                    .Select(r => new XElement("RelacjaZewn", new XAttribute("SystemZewn", r.SystemZewn?.Symbol ?? ""), r.ZapisZewn)),
                    row.Session.Tables["FeatureDefs"].OfType<FeatureDefinition>().Where(d => d.TableName == row.Table?.Name && row[d.Name] != null)
                    .Select(d => new XElement("Cecha", new XAttribute("Nazwa", d.Name), Format(row[d.Name]))));
            return element;
        }

        public static Row Read(Session session, string tableName, XElement element)
        {
            tableName = (string)element.Attribute("Table") ?? tableName;
            var row = Find(session.Tables[tableName], element);
            var relations = element.Elements("RelacjaZewn").ToList();
            if ((string)element.Attribute("Delete") == "true")
            {
                row?.Delete();
                return Relate(session, tableName, row, relations);
            }
            bool added = row == null;
            if (added)
            {
                var rowType = Database.Schema[tableName].Row;
                var type = rowType.Assembly.GetTypes().FirstOrDefault(t => t.Name == element.Name.LocalName && rowType.IsAssignableFrom(t)) ?? rowType;
                row = (Row)Activator.CreateInstance(type);
                if (row is GuidedRow guided && Guid.TryParse((string)element.Attribute("Guid"), out var guid)) guided.Guid = guid;
            }
            foreach (var child in element.Elements().Except(relations))
            {
                if (child.Name.LocalName.Contains(".")) continue;
                var property = row.GetType().GetProperty(child.Name.LocalName);
                if (property == null || !property.CanWrite)
                    throw new InvalidOperationException($"Pole '{child.Name.LocalName}' nie istnieje w tabeli '{tableName}'.");
                object value;
                if (typeof(Row).IsAssignableFrom(property.PropertyType))
                    value = Find(session.Tables[(string)child.Attribute("Table") ?? Database.TableNameOf(property.PropertyType)], child)
                            ?? throw new InvalidOperationException($"Nie znaleziono zapisu '{child}' dla pola '{property.Name}'.");
                else
                    value = Parse(child.Value, property.PropertyType);
                property.SetValue(row, value);
            }
            if (added) session.AddRow(row);
            return Relate(session, tableName, row, relations);
        }

        /// <summary>Adds the relations of a row (or of the row named by their attributes Zapis and ZapisTabela).</summary>
        private static Row Relate(Session session, string tableName, Row row, List<XElement> relations)
        {
            foreach (var relation in relations)
            {
                var system = (SystemZewn)CoreModule.GetInstance(session).SystemyZewn.WgSymbol[(string)relation.Attribute("SystemZewn")];
                var table = (string)relation.Attribute("ZapisTabela") ?? tableName;
                // A row linked again to the same external record keeps its one relation.
                if (session.Tables["RelacjeZewn"].OfType<RelacjaZewn>().Any(r => r.SystemZewn == system && r.ZapisTabela == table && r.ZapisZewn == relation.Value))
                    continue;
                session.AddRow(new RelacjaZewn { SystemZewn = system, ZapisTabela = table, ZapisZewn = relation.Value,
                    Zapis = relation.Attribute("Zapis") != null ? Guid.Parse((string)relation.Attribute("Zapis")) : ((GuidedRow)row).Guid });
            }
            return row;
        }

        private static Row Find(Table table, XElement element)
        {
            var id = (string)element.Attribute("ID");
            var guid = (string)element.Attribute("Guid");
            var key = (string)element.Attribute("Key");
            if (!string.IsNullOrEmpty(id) && int.Parse(id) > 0)
                return table.FirstOrDefault(r => r.ID == int.Parse(id));
            if (!string.IsNullOrEmpty(key))
                return table.FirstOrDefault(r => key.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).All(k => Format(r.GetValue(k)) == element.Element(k)?.Value));
            if (Guid.TryParse(guid, out var g))
                return table.FirstOrDefault(r => (r as GuidedRow)?.Guid == g);
            return null;
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null: return null;
                case bool b: return b ? "true" : "false";
                case byte[] bytes: return Convert.ToBase64String(bytes);
                case DateTime d: return XmlConvert.ToString(d, XmlDateTimeSerializationMode.Unspecified);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private static object Parse(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Guid)) return Guid.Parse(text);
            if (type == typeof(byte[])) return Convert.FromBase64String(text);
            if (type == typeof(DateTime)) return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Unspecified);
            if (type == typeof(Soneta.Types.Date)) return Soneta.Types.Date.Parse(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
