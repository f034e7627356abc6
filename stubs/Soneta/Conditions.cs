// Stand-in for the host ERP (Soneta.Business): row conditions over property paths, and
// RowCondition.Compile for the textual form (a = 'x' && b.c != 1 || !(d > 2)).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Soneta.Business
{
    public abstract partial class RowCondition
    {
        public static readonly RowCondition Empty = new EmptyCondition();

        public abstract bool IsTrue(Row row);

        public static RowCondition operator &(RowCondition a, RowCondition b) =>
            a is EmptyCondition ? b : b is EmptyCondition ? a : new And(a, b);

        public static RowCondition operator |(RowCondition a, RowCondition b) =>
            a is EmptyCondition ? b : b is EmptyCondition ? a : new Or(a, b);

        public static RowCondition operator !(RowCondition a) => new Not(a);

        public static RowCondition Compile(string text) => new Parser(text).Parse();

        private sealed class EmptyCondition : RowCondition
        {
            public override bool IsTrue(Row row) => true;
        }

        public partial class And : RowCondition
        {
            private readonly RowCondition[] items;
            public And(params RowCondition[] items) { this.items = items; }
            public override bool IsTrue(Row row) => items.All(c => c.IsTrue(row));
        }

        public partial class Or : RowCondition
        {
            private readonly RowCondition[] items;
            public Or(params RowCondition[] items) { this.items = items; }
            public override bool IsTrue(Row row) => items.Any(c => c.IsTrue(row));
        }

        public partial class Not : RowCondition
        {
            private readonly RowCondition item;
            public Not(RowCondition item) { this.item = item; }
            public override bool IsTrue(Row row) => !item.IsTrue(row);
        }

        /// <summary>True when a row of <c>table</c> refers to this row through <c>field</c>.</summary>
        public partial class Exists : RowCondition
        {
            private readonly string table, field;
            public Exists(string table, string field) { this.table = table; this.field = field; }
            public override bool IsTrue(Row row) =>
                row.Session != null && row.Session.Tables[table].Any(r => ReferenceEquals(r.GetValue(field), row));
        }

        private sealed class Parser
        {
            private readonly List<string> tokens;
            private int pos;

            public Parser(string text)
            {
                tokens = Regex.Matches(text ?? "", @"\s*('(?:[^']|'')*'|""[^""]*""|&&|\|\||==|!=|<>|<=|>=|[=<>!()]|[^\s=<>!()&|'""]+)")
                    .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            }

            private string Peek => pos < tokens.Count ? tokens[pos] : null;
            private bool Accept(params string[] any)
            {
                if (Peek == null || !any.Contains(Peek, StringComparer.OrdinalIgnoreCase)) return false;
                pos++;
                return true;
            }

            public RowCondition Parse()
            {
                if (tokens.Count == 0) return Empty;
                var result = Or();
                if (Peek != null) throw new FormatException("Unexpected '" + Peek + "' in condition");
                return result;
            }

            private RowCondition Or()
            {
                var left = AndExpr();
                while (Accept("||", "or")) left = left | AndExpr();
                return left;
            }

            private RowCondition AndExpr()
            {
                var left = Unary();
                while (Accept("&&", "and")) left = left & Unary();
                return left;
            }

            private RowCondition Unary()
            {
                if (Accept("!", "not")) return !Unary();
                if (Accept("("))
                {
                    var inner = Or();
                    if (!Accept(")")) throw new FormatException("Missing ')' in condition");
                    return inner;
                }
                string field = tokens[pos++];
                string op = tokens[pos++];
                object value = Literal(tokens[pos++]);
                switch (op)
                {
                    case "=": case "==": return new FieldCondition.Equal(field, value);
                    case "!=": case "<>": return !new FieldCondition.Equal(field, value);
                    case ">": return new FieldCondition.Greater(field, value);
                    case ">=": return new FieldCondition.GreaterEqual(field, value);
                    case "<": return !new FieldCondition.GreaterEqual(field, value);
                    case "<=": return !new FieldCondition.Greater(field, value);
                    default: throw new FormatException("Unknown operator '" + op + "'");
                }
            }

            private static object Literal(string token)
            {
                if (token.StartsWith("'")) return token.Substring(1, token.Length - 2).Replace("''", "'");
                if (token.StartsWith("\"")) return token.Substring(1, token.Length - 2);
                if (token.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;
                if (bool.TryParse(token, out bool b)) return b;
                if (decimal.TryParse(token, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d)) return d;
                throw new FormatException("Unknown value '" + token + "' in condition");
            }
        }
    }

    public abstract partial class FieldCondition : RowCondition
    {
        protected FieldCondition(string field, object value)
        {
            Field = field;
            Value = value;
        }

        public string Field { get; }
        public object Value { get; }

        /// <summary>Compares the row's field with a value, converting the value to the field's type.</summary>
        protected static int? Compare(object field, object value)
        {
            if (field == null || value == null) return field == value ? 0 : (int?)null;
            if (field is Row || value is Row) return ReferenceEquals(field, value) ? 0 : (int?)null;
            if (field.GetType() != value.GetType())
            {
                var type = field.GetType();
                if (type.IsEnum) value = value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
                else if (type == typeof(Guid)) value = Guid.Parse(value.ToString());
                else if (value is IConvertible) value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            return field is IComparable c ? c.CompareTo(value) : (field.Equals(value) ? 0 : (int?)null);
        }

        public partial class Equal : FieldCondition
        {
            public Equal(string field, object value) : base(field, value) { }
            public override bool IsTrue(Row row) => Compare(row.GetValue(Field), Value) == 0;
        }

        public partial class Greater : FieldCondition
        {
            public Greater(string field, object value) : base(field, value) { }
            public override bool IsTrue(Row row) => Compare(row.GetValue(Field), Value) > 0;
        }

        public partial class GreaterEqual : FieldCondition
        {
            public GreaterEqual(string field, object value) : base(field, value) { }
            public override bool IsTrue(Row row) => Compare(row.GetValue(Field), Value) >= 0;
        }

        public partial class TypeOf : FieldCondition
        {
            public TypeOf(string field, Type type) : base(field, type) { }
            public override bool IsTrue(Row row) => ((Type)Value).IsInstanceOfType(row.GetValue(Field));
        }

        public partial class In : FieldCondition
        {
            public In(string field, object[] values) : base(field, values) { }
            public override bool IsTrue(Row row)
            {
                var field = row.GetValue(Field);
                return ((object[])Value).Any(v => Compare(field, v) == 0);
            }
        }
    }
}
