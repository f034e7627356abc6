// Stand-in for the host ERP: storage of files and serialised settings (Soneta.Business.App), the
// log, actions and workers, import filters, message boxes, web API methods, the CSV-like reader of
// import files (Soneta.EI), amounts (Soneta.Types), features and attachments. Only what the add-ons call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Soneta.Business.App;
using Soneta.Types;

namespace Soneta.Business.App
{
    public interface IStorageProvider
    {
        bool Exists(string fileName);
        Stream OpenRead(string fileName);
    }

    /// <summary>Files of one folder; a provider without a folder holds no files.</summary>
    public partial class FileStorageProvider : IStorageProvider
    {
        private readonly string folder;

        public FileStorageProvider(string folder) { this.folder = folder; }

        /// <summary>The host's own folder: the add-ons' files are copied beside the program.</summary>
        public static IStorageProvider Global { get; } = new FileStorageProvider(AppDomain.CurrentDomain.BaseDirectory);

        public bool Exists(string fileName) => folder != null && File.Exists(Path.Combine(folder, fileName));
        public Stream OpenRead(string fileName) => File.OpenRead(Path.Combine(folder, fileName));
    }

    /// <summary>Settings kept as XML files in a storage.</summary>
    public abstract partial class SerializeBase
    {
        public static object Load(IStorageProvider provider, string fileName, Type type)
        {
            using (var stream = provider.OpenRead(fileName))
                return new XmlSerializer(type).Deserialize(stream);
        }
    }
}

namespace Soneta.Business
{
    /// <summary>A named log of the host; here its lines go to the trace output.</summary>
    public partial class Log
    {
        private readonly string name;

        public Log(string name) : this(name, false) { }
        public Log(string name, bool show) { this.name = name; }

        public void WriteLine(string format, params object[] args) =>
            Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args), name);
    }

    [Flags]
    public enum ActionTarget { Menu = 1, SessionOnly = 2, ToolbarWithText = 4, SelectableRow = 8, Row = 16, Object = 32 }

    [Flags]
    public enum ActionMode { None = 0, SingleSession = 1, ConfirmFinished = 2, ConfirmSave = 4, Progress = 8 }

    public enum ActionIcon { None, Import, INSERT }

    /// <summary>Marks a worker's method as an action of the host's menu.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public partial class ActionAttribute : Attribute
    {
        public ActionAttribute(string caption) { Caption = caption; }
        public string Caption { get; }
        public ActionTarget Target { get; set; }
        public ActionMode Mode { get; set; }
        public ActionIcon Icon { get; set; }
        public int Priority { get; set; }
        public string IconPath { get; set; }
    }

    /// <summary>Registers a worker with the host: the host makes it with the action's context and
    /// offers its actions for the rows of the given table type (null: for the whole database).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class WorkerAttribute : Attribute
    {
        public WorkerAttribute(Type worker) : this(worker, null) { }
        public WorkerAttribute(Type worker, Type rowType)
        {
            Worker = worker;
            RowType = rowType;
        }

        public Type Worker { get; }
        public Type RowType { get; }
    }

    /// <summary>A file chosen by the user.</summary>
    public partial class NamedStream
    {
        private readonly byte[] data;

        public NamedStream(string fileName, byte[] data)
        {
            FileName = fileName;
            this.data = data;
        }

        public string FileName { get; }
        public byte[] GetData() => data;
    }

    /// <summary>Asks the user for a value (parameters to fill, or a value of type T) and hands it to
    /// the add-on's handler.</summary>
    public partial class QueryContextInformation
    {
        private readonly Func<object, object> accept;

        public QueryContextInformation(object parameters)
        {
            Parameters = parameters;
            accept = value => AcceptHandler();
        }

        private QueryContextInformation(Type type, Func<object, object> accept)
        {
            Type = type;
            this.accept = accept;
        }

        public string Caption { get; set; }
        public Type Type { get; }
        public object Parameters { get; }
        public Func<object> AcceptHandler { get; set; }

        public static QueryContextInformation Create<T>(Func<T, object> accept) =>
            new QueryContextInformation(typeof(T), value => accept((T)value));

        /// <summary>Called by the host once the user accepted, with the value the user gave.</summary>
        public object Accept(object value) => accept(value);
    }

    public enum FeatureTypeNumber { String, Int, Decimal, Bool, Date, ReferenceToRow }

    /// <summary>A feature that rows of one table may carry.</summary>
    public partial class FeatureDefinition : GuidedRow
    {
        public string TableName { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public FeatureTypeNumber TypeNumber { get => Get<FeatureTypeNumber>(); set => Set(value); }
        public string ReferenceTableName { get => Get<string>(); set => Set(value); }
        public Table ReferenceTable => ReferenceTableName == null ? null : Session.Tables[ReferenceTableName];
        public override string ToString() => Name;

        public Type FeatureType
        {
            get
            {
                switch (TypeNumber)
                {
                    case FeatureTypeNumber.Int: return typeof(int);
                    case FeatureTypeNumber.Decimal: return typeof(decimal);
                    case FeatureTypeNumber.Bool: return typeof(bool);
                    case FeatureTypeNumber.Date: return typeof(DateTime);
                    case FeatureTypeNumber.ReferenceToRow: return typeof(Row);
                    default: return typeof(string);
                }
            }
        }
    }

    public partial class Features
    {
        private readonly Row row;
        internal Features(Row row) { this.row = row; }

        public DefinitionCollection Definitions => new DefinitionCollection(row);

        public partial class DefinitionCollection
        {
            private readonly Row row;
            internal DefinitionCollection(Row row) { this.row = row; }

            public FeatureDefinition this[string name, bool required]
            {
                get
                {
                    var definition = row.Session.Tables["FeatureDefs"].OfType<FeatureDefinition>()
                        .FirstOrDefault(d => d.TableName == row.Table.Name && d.Name == name);
                    if (definition == null && required)
                        throw new ArgumentException($"Brak definicji cechy '{name}' w tabeli {row.Table.Name}");
                    return definition;
                }
            }
        }
    }
}

namespace Soneta.Business.Db
{
    public enum AttachmentType { File }

    /// <summary>A file attached to a row.</summary>
    public partial class Attachment : BusinessModule.AttachmentRow
    {
        public Attachment() { }

        public Attachment(Row parent, AttachmentType type)
        {
            Parent = parent;
            Type = type;
        }

        public void LoadFromStream(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                Data = memory.ToArray();
            }
        }
    }
}

namespace Soneta.Business.ImpExp
{
    using Soneta.Business;

    /// <summary>A format of the host's import dialog: CreateReader10 tells the dialog what to ask for.</summary>
    public abstract partial class ImportFilter
    {
        public Login Login { get; set; }
        public virtual object CreateReader10() => null;
    }

    /// <summary>Registers an import filter with the host's import dialog.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class ImportFilterAttribute : Attribute
    {
        public ImportFilterAttribute(Type filter) { Filter = filter; }
        public Type Filter { get; }
    }
}

namespace Soneta.Business.UI
{
    public enum MessageBoxInformationType { Information, Warning, Error }

    public partial class MessageBoxInformation
    {
        public MessageBoxInformation(string caption) { Caption = caption; }
        public MessageBoxInformation(string caption, string text) : this(caption) { Text = text; }
        public string Caption { get; }
        public string Text { get; set; }
        public MessageBoxInformationType Type { get; set; }
        public override string ToString() => $"{Type}: {Caption}: {Text}";
    }
}

namespace Soneta.Types.DynamicApi
{
    /// <summary>Publishes a service method in the host's web API.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public partial class DynamicApiMethodAttribute : Attribute
    {
        public DynamicApiMethodAttribute(string method, string name)
        {
            Method = method;
            Name = name;
        }

        public string Method { get; }
        public string Name { get; }
    }
}

namespace Soneta.Types
{
    /// <summary>An amount in a currency (PLN when none is given).</summary>
    public struct Currency
    {
        public Currency(decimal value) : this(value, "PLN") { }

        public Currency(decimal value, string symbol)
        {
            Value = value;
            Symbol = string.IsNullOrEmpty(symbol) ? "PLN" : symbol;
        }

        public decimal Value { get; }
        public string Symbol { get; }

        public static implicit operator Currency(decimal value) => new Currency(value);
        public override string ToString() => Value.ToString("0.00", CultureInfo.InvariantCulture) + " " + Symbol;
    }

    /// <summary>A rate as a fraction: 23% is 0.23.</summary>
    public struct Percent
    {
        public Percent(decimal value) { Value = value; }
        public decimal Value { get; }
    }
}

namespace Soneta.EI
{
    /// <summary>Reads the fields of one line separated by a character (';' by default); a field in
    /// double quotes may hold the separator, "" stands for a quote. Dates are yyyy-MM-dd, decimals
    /// use a dot (a comma is taken too); an empty number is 0 and an empty date Date.Empty.</summary>
    public partial class CommaReader
    {
        private readonly string line;
        private readonly char comma;
        private int position;

        public CommaReader(string line) : this(line, ';') { }

        public CommaReader(string line, char comma)
        {
            this.line = line ?? "";
            this.comma = comma;
        }

        /// <summary>True when no field is left.</summary>
        public bool EOL => position > line.Length;

        /// <summary>The next field, or null when none is left.</summary>
        public string ReadString()
        {
            if (EOL) return null;
            var text = new StringBuilder();
            bool quoted = position < line.Length && line[position] == '"';
            if (quoted) position++;
            while (position < line.Length)
            {
                char c = line[position];
                if (quoted && c == '"')
                {
                    if (position + 1 < line.Length && line[position + 1] == '"')
                    {
                        text.Append('"');
                        position += 2;
                        continue;
                    }
                    quoted = false;
                    position++;
                    continue;
                }
                if (!quoted && c == comma) break;
                text.Append(c);
                position++;
            }
            position++;
            return text.ToString();
        }

        private string ReadRequired() => ReadString() ?? throw new FormatException("Brak wymaganego pola w wierszu: " + line);

        public Date ReadDate()
        {
            var text = ReadRequired().Trim();
            return text.Length == 0 ? Date.Empty
                : DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public decimal ReadDecimal()
        {
            var text = ReadRequired().Trim().Replace(',', '.');
            return text.Length == 0 ? 0m : decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        public int ReadInt()
        {
            var text = ReadRequired().Trim();
            return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
