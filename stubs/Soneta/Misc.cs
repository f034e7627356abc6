// Stand-in for the host ERP: small host types (Soneta.Types, Soneta.Tools, Soneta.Langs,
// Soneta.Business.Db, Soneta.Business.UI, Soneta.Business.Licence). Only what the add-ons call.
using System;
using System.Globalization;
using Soneta.Business;

namespace Soneta.Types
{
    [AttributeUsage(AttributeTargets.All)]
    public partial class CaptionAttribute : Attribute
    {
        public CaptionAttribute(string caption) { Caption = caption; }
        public string Caption { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class PriorityAttribute : Attribute
    {
        public PriorityAttribute(int priority) { Priority = priority; }
        public int Priority { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class DefaultWidthAttribute : Attribute
    {
        public DefaultWidthAttribute(int width) { Width = width; }
        public int Width { get; }
    }

    public struct Date : IComparable
    {
        private readonly DateTime value;
        private Date(DateTime value) { this.value = value.Date; }

        public static readonly Date Empty = new Date();
        public static Date Parse(string text) => new Date(DateTime.Parse(text, CultureInfo.InvariantCulture));
        public int CompareTo(object obj) => value.CompareTo(((Date)obj).value);
        public static implicit operator Date(DateTime value) => new Date(value);
        public static bool operator ==(Date a, Date b) => a.value == b.value;
        public static bool operator !=(Date a, Date b) => a.value != b.value;
        public override bool Equals(object obj) => obj is Date d && d.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}

namespace Soneta.Tools
{
    public static partial class CoreTools
    {
        /// <summary>
        /// The format is filled in as given and is not translated first, unlike the host, which
        /// translates it into the user's language.
        /// </summary>
        public static string TranslateFormat(string format, params object[] args) => string.Format(format, args);
        public static bool IsNullOrWhiteSpace(string text) => string.IsNullOrWhiteSpace(text);
        /// <summary>
        /// The text comes back unchanged, unlike the host, which returns it in the user's language.
        /// </summary>
        public static string Translate(string text) => text;
    }

    public static partial class Extensions
    {
        public static bool AnyOf<T>(this T value, params T[] values) => Array.IndexOf(values, value) >= 0;
    }
}

namespace Soneta.Langs
{
    [AttributeUsage(AttributeTargets.All)]
    public partial class TranslateIgnoreAttribute : Attribute { }
}

namespace Soneta.Business.Licence
{
    using Soneta.Types;

    /// <summary>The licence check of the add-ons: there is no licence here, so it always refuses.</summary>
    public static partial class TellatroLicence
    {
        public static void AddInLicenceCheck(this Login login, string vendor, string addIn, Date date) =>
            throw new UnauthorizedAccessException($"Brak licencji na dodatek '{addIn}' ({vendor}).");

        /// <summary>
        /// The demo flag and the date are ignored, so this throws for every login, just as
        /// AddInLicenceCheck does. In the host, a valid licence lets both calls return.
        /// </summary>
        public static void CheckAddinLicence(this Login login, string vendor, string addIn, Date date, bool demo) =>
            AddInLicenceCheck(login, vendor, addIn, date);
    }
}

namespace Soneta.Business.Db
{
    public partial class BusinessModule
    {
        private readonly Session session;
        private BusinessModule(Session session) { this.session = session; }
        public static BusinessModule GetInstance(ISessionable sessionable) => new BusinessModule(sessionable.Session);
        public ChangeInfoTable ChangeInfos => (ChangeInfoTable)session.Tables["ChangeInfos"];

        public static readonly AttachmentEvents AttachmentSchema = new AttachmentEvents();

        public partial class AttachmentEvents : RowSchema<AttachmentRow>
        {
            public void AddVisibleInNetAfterEdit(Action<AttachmentRow> handler) => AddAfterEdit(nameof(AttachmentRow.WidocznyWSieci), handler);
        }

        /// <summary>A file attached to a row.</summary>
        public abstract partial class AttachmentRow : GuidedRow
        {
            public Row Parent { get => Get<Row>(); set => Set(value); }
            public AttachmentType Type { get => Get<AttachmentType>(); set => Set(value); }
            public string Name { get => Get<string>(); set => Set(value); }
            public byte[] Data { get => Get<byte[]>(); set => Set(value); }
            /// <summary>Shown on the net (in e-shops).</summary>
            public bool WidocznyWSieci { get => Get<bool>(); set => Set(value); }
        }
    }

    public partial class ChangeInfoTable : Table
    {
        public Key ByTime => new Key(() => AllRows, (a, b) =>
        {
            int byTime = ((ChangeInfo)a).Time.CompareTo(((ChangeInfo)b).Time);
            return byTime != 0 ? byTime : a.ID.CompareTo(b.ID);
        });
    }

    /// <summary>One change of a row, recorded by the database.</summary>
    public partial class ChangeInfo : Row
    {
        public string SourceTable { get => Get<string>(); set => Set(value); }
        public Guid SourceGuid { get => Get<Guid>(); set => Set(value); }
        public DateTime Time { get => Get<DateTime>(); set => Set(value); }
    }
}

// Namespaces that the add-ons import without using a type from them.
namespace Soneta.Xml { internal static class NamespaceHolder { } }
namespace Soneta.Xml.Schema { internal static class NamespaceHolder { } }
namespace Soneta.Core.Extensions { internal static class NamespaceHolder { } }

namespace Soneta.Business.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    [AttributeUsage(AttributeTargets.Class)]
    public partial class DataFormStyleAttribute : Attribute
    {
        public bool UseDialog { get; set; }
        public int DefaultWidth { get; set; }
    }

    /// <summary>Registers a dialog in the host's tools menu; the host opens it with a new session.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class MenuToolAttribute : Attribute
    {
        public MenuToolAttribute(Type dialog) { Dialog = dialog; }
        public Type Dialog { get; }
    }

    public static partial class LookupInfo
    {
        /// <summary>The rows of a table that a user may choose from.</summary>
        public partial class TableItem : IEnumerable<Row>
        {
            private readonly Table table;
            private readonly RowCondition condition;

            public TableItem(Table table, RowCondition condition)
            {
                this.table = table;
                this.condition = condition;
            }

            public IEnumerator<Row> GetEnumerator() => table.Where(condition.IsTrue).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
