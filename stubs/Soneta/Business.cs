// Stand-in for the host ERP (Soneta.Business): an in-memory database per Login, sessions that
// see the same rows, rows, tables, keys and views. Only what the add-ons call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Soneta.Business.App;
using Soneta.Business.Db;
using Soneta.Core;

namespace Soneta.Business
{
    public interface ISessionable : IDisposable
    {
        Session Session { get; }
    }

    public interface ITransaction : IDisposable
    {
        Session Session { get; }
        bool IsTouched { get; }
        void Commit();
        void CommitUI();
    }

    public interface IDatabaseTransaction : IDisposable
    {
        void Commit();
    }

    public interface IRow
    {
        RowState State { get; }
    }

    public enum RowState { Detached, New, Modified, Unchanged, Deleted }

    public partial class Operator
    {
        public string Name { get; set; }
        public override string ToString() => Name;
    }

    /// <summary>The in-memory database: rows by table name, ids per table, settings.</summary>
    public partial class Database
    {
        /// <summary>Table name, its row type and its table class.</summary>
        public static readonly Dictionary<string, (Type Row, Type Table)> Schema = new Dictionary<string, (Type, Type)>
        {
            ["Towary"] = (typeof(Soneta.Towary.Towar), typeof(Soneta.Towary.TowaryModule.TowarTable)),
            ["KodyKreskowe"] = (typeof(KodKreskowy), typeof(CoreModule.KodKreskowyTable)),
            ["RelacjeZewn"] = (typeof(RelacjaZewn), typeof(CoreModule.RelacjaZewnTable)),
            ["SysZewnStatusy"] = (typeof(SysZewnStatus), typeof(Table)),
            ["Dictionary"] = (typeof(DictionaryItem), typeof(Table)),
            ["Magazyny"] = (typeof(Soneta.Magazyny.Magazyn), typeof(Table)),
            ["DokHandlowe"] = (typeof(Soneta.Handel.DokumentHandlowy), typeof(Table)),
            ["PozycjeDokHan"] = (typeof(Soneta.Handel.PozycjaDokHandlowego), typeof(Table)),
            ["ChangeInfos"] = (typeof(ChangeInfo), typeof(ChangeInfoTable)),
            ["SystemyZewn"] = (typeof(SystemZewn), typeof(CoreModule.SystemZewnTable)),
            ["ElementySysZewn"] = (typeof(ElemSysZewn), typeof(Table)),
            ["SysZewnImpDefs"] = (typeof(SysZewnImpDef), typeof(Table)),
            ["ZadaniaZewnSynch"] = (typeof(ZadanieZewnSynch), typeof(CoreModule.ZadanieZewnSynchTable)),
            ["DefsXmlNag"] = (typeof(DefXmlNag), typeof(CoreModule.DefXmlNagTable)),
            ["DefXmlFiltry"] = (typeof(DefXmlFiltr), typeof(CoreModule.DefXmlFiltrTable)),
            ["SysZewnDefXmls"] = (typeof(SystemZewnDefXmlNag), typeof(CoreModule.SystemZewnDefXmlNagTable)),
            ["Attachments"] = (typeof(Attachment), typeof(Table)),
            ["FeatureDefs"] = (typeof(FeatureDefinition), typeof(Table)),
            ["OddzialyFirmy"] = (typeof(OddzialFirmy), typeof(CoreModule.OddzialFirmyTable)),
            ["DefEwidencji"] = (typeof(DefEwidencji), typeof(CoreModule.DefEwidencjiTable)),
            ["DokEwidencja"] = (typeof(DokEwidencji), typeof(Table)),
            ["ProceduryVAT"] = (typeof(EwidencjaVat.ProceduraVAT), typeof(CoreModule.ProceduraVATTable)),
            ["RelProceduryVAT"] = (typeof(EwidencjaVat.RelProceduraVAT), typeof(CoreModule.RelProceduraVATTable)),
            ["Kraje"] = (typeof(Kraj), typeof(StaticsCoreModule.KrajTable)),
            ["DefStawekVat"] = (typeof(DefStawkiVat), typeof(StaticsCoreModule.DefStawkiVatTable)),
            ["DefinicjePOVAT"] = (typeof(EwidencjaVat.DefinicjaPowstaniaObowiazkuVAT), typeof(EwidencjaVat.StaticsEwidencjaVatModule.DefinicjaPOVATTable)),
            ["ElemEwidencjiVAT"] = (typeof(EwidencjaVat.ElemEwidencjiVAT), typeof(Table)),
            ["OpisAnalityczny"] = (typeof(ElemOpisuAnalitycznego), typeof(Table)),
            ["OkresyObrach"] = (typeof(Ksiega.OkresObrachunkowy), typeof(Ksiega.KsiegaModule.OkresObrachTable)),
            ["Dekrety"] = (typeof(Ksiega.DekretBase), typeof(Table)),
            ["EwidencjeSP"] = (typeof(Kasa.EwidencjaSP), typeof(Kasa.KasaModule.EwidencjaSPTable)),
            ["SposobyZaplaty"] = (typeof(Kasa.SposobZaplaty), typeof(Kasa.KasaModule.SposobZaplatyTable)),
            ["Zaplaty"] = (typeof(Kasa.Zaplata), typeof(Table)),
            ["Platnosci"] = (typeof(Kasa.Platnosc), typeof(Table)),
            ["Kontrahenci"] = (typeof(CRM.Kontrahent), typeof(CRM.CRMModule.KontrahentTable)),
            ["Pracownicy"] = (typeof(Kadry.Pracownik), typeof(Kadry.KadryModule.PracownikTable)),
            ["PracHistorie"] = (typeof(Kadry.PracHistoria), typeof(Table)),
            ["BudzetyProjektu"] = (typeof(Zadania.BudzetProjektu), typeof(Zadania.ZadaniaModule.BudzetTable)),
            ["PozycjeBudzProj"] = (typeof(Zadania.PozycjaBudzProj), typeof(Zadania.ZadaniaModule.PozycjaTable)),
        };

        internal readonly Dictionary<string, List<Row>> Rows = new Dictionary<string, List<Row>>();
        private readonly Dictionary<string, int> lastIds = new Dictionary<string, int>();
        /// <summary>Rows added in an edit transaction: they have a temporary negative ID until saved.</summary>
        private readonly List<Row> unsaved = new List<Row>();
        private int lastTemporaryId;
        internal readonly Dictionary<Type, object> Settings = new Dictionary<Type, object>();
        /// <summary>How to undo each change, newest last; transactions roll back to their mark.</summary>
        private readonly List<Action> journal = new List<Action>();

        internal int Mark => journal.Count;

        internal void Record(Action undo) => journal.Add(undo);

        internal void Rollback(int mark)
        {
            for (int i = journal.Count - 1; i >= mark; i--) journal[i]();
            journal.RemoveRange(mark, journal.Count - mark);
        }

        /// <summary>The database transaction of an import: changes made until Commit are undone
        /// when it is disposed without it.</summary>
        public IDatabaseTransaction Logout() => new Transaction(this, null);

        public static string TableNameOf(Type rowType) =>
            Schema.Where(s => s.Value.Row.IsAssignableFrom(rowType)).OrderBy(s => s.Value.Row == rowType ? 0 : 1)
                .Select(s => s.Key).FirstOrDefault() ?? throw new ArgumentException("No table for " + rowType.Name);

        internal List<Row> RowsOf(string table)
        {
            if (!Rows.TryGetValue(table, out var list)) Rows[table] = list = new List<Row>();
            return list;
        }

        internal void Attach(Row row, Session session)
        {
            string table = TableNameOf(row.GetType());
            if (session.Editing > 0)
            {
                row.ID = --lastTemporaryId;
                unsaved.Add(row);
            }
            else row.ID = NextId(table);
            if (row is GuidedRow guided && guided.Guid == Guid.Empty) guided.Guid = Guid.NewGuid();
            row.Session = session;
            row.StoredIn = table;
            row.State = RowState.New;
            RowsOf(table).Add(row);
            Record(() => { RowsOf(table).Remove(row); row.State = RowState.Detached; });
            Changed(row, session);
            RowEvents.Raise(row, RowEvents.Added);
        }

        internal void Changed(Row row, Session session)
        {
            if (row is ChangeInfo) return;
            var root = row.GetGuidedRoot();
            var info = new ChangeInfo { SourceTable = row.StoredIn, SourceGuid = root?.Guid ?? Guid.Empty, Time = DateTime.Now };
            Attach(info, session);
            info.State = RowState.Unchanged;
        }

        private int NextId(string table)
        {
            lastIds.TryGetValue(table, out int last);
            return lastIds[table] = last + 1;
        }

        internal void MarkSaved()
        {
            foreach (var row in unsaved.Where(r => r.ID < 0 && r.IsLive)) row.ID = NextId(row.StoredIn);
            unsaved.Clear();
            foreach (var row in Rows.Values.SelectMany(r => r).Where(r => r.State != RowState.Unchanged))
                row.State = RowState.Unchanged;
        }

        internal class Transaction : ITransaction, IDatabaseTransaction
        {
            private readonly Database database;
            private readonly int mark;
            private bool done;

            public Transaction(Database database, Session session)
            {
                this.database = database;
                Session = session;
                mark = database.Mark;
                if (session != null) session.Editing++;
            }

            public Session Session { get; }
            public bool IsTouched => database.Mark > mark;

            public void Commit()
            {
                if (Session != null) database.MarkSaved();
                End();
            }

            public void CommitUI() => Commit();

            public void Dispose()
            {
                if (!done) database.Rollback(mark);
                End();
            }

            private void End()
            {
                if (!done && Session != null) Session.Editing--;
                done = true;
            }
        }
    }

    public partial class Login
    {
        /// <summary>A new database holding the definitions shipped in Schemas/*.xslt beside the program.</summary>
        public Login() : this(new Database())
        {
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schemas");
            if (!Directory.Exists(folder)) return;
            var session = CreateSession(false, false);
            foreach (var file in Directory.GetFiles(folder, "*.xslt"))
                session.AddRow(DefXmlNagIntegrator.FromFile(file));
            session.Save();
        }

        public Login(Database database)
        {
            Database = database;
            // The operator is always a fixed "Administrator" in this stub, whereas the host's
            // login carries the operator who actually logged in.
            Operator = new Operator { Name = "Administrator" };
        }

        public Database Database { get; }
        public Operator Operator { get; set; }
        public Session ConfigSession => CreateSession();
        /// <summary>The login's own storage of files such as settings; empty unless the host sets a folder.</summary>
        public IStorageProvider StorageProvider { get; set; } = new FileStorageProvider(null);

        /// <summary>The add-on module of a vendor that the login's licence holds; there is none here.</summary>
        public object this[string vendor, string addIn] => null;

        /// <summary>
        /// Both arguments are ignored in this stub, so every session it makes can be edited and
        /// saved, unlike the host, where a session opened read-only cannot save changes.
        /// </summary>
        public Session CreateSession(bool readOnly, bool config) => new Session(this);
        public Session CreateSession() => new Session(this);
    }

    public partial class Session : ISessionable
    {
        private readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();

        public Session(Login login)
        {
            Login = login;
            Tables = new TableCollection(this);
        }

        public Login Login { get; }
        public TableCollection Tables { get; }
        public List<Verifier> Verifiers { get; } = new List<Verifier>();
        public bool IsSaved { get; private set; }
        internal int Editing { get; set; }
        Session ISessionable.Session => this;

        /// <summary>
        /// Gives back the very row that was passed, because in this stub all sessions share one set
        /// of row objects; the host gives each session its own instance of a row.
        /// </summary>
        public Row this[Row row] => row;

        /// <summary>The module of type T (CoreModule, KsiegaModule, ...) for this session.</summary>
        public T Get<T>() => (T)typeof(T).GetMethod("GetInstance", new[] { typeof(ISessionable) }).Invoke(null, new object[] { this });
        public Context GetEmptyContext() => new Context(this);
        /// <summary>The row as seen by this session.</summary>
        public T Get<T>(T row) where T : Row => row;
        /// <summary>Tells the host's views that data changed; nothing to refresh here.</summary>
        public void InvokeChanged() { }

        public T AddRow<T>(T row) where T : Row
        {
            Login.Database.Attach(row, this);
            return row;
        }

        public ITransaction Logout(bool editMode) => new Database.Transaction(Login.Database, this);

        /// <summary>
        /// Marks every unsaved row of the whole in-memory database as saved, including rows added
        /// through other sessions of the same Login. The host's Save writes only the changes of
        /// this session.
        /// </summary>
        public void Save()
        {
            Login.Database.MarkSaved();
            IsSaved = true;
        }

        /// <summary>
        /// Does nothing in this stub. Rows added or changed through the session are already in the
        /// shared database and stay there without Save, unless a transaction rolls them back. The
        /// host instead drops a session's unsaved changes when the session is disposed.
        /// </summary>
        public void Dispose() { }

        public partial class TableCollection
        {
            private readonly Session session;
            internal TableCollection(Session session) { this.session = session; }

            public Table this[string name, bool required = true]
            {
                get
                {
                    if (session.tables.TryGetValue(name, out var table)) return table;
                    if (!Database.Schema.TryGetValue(name, out var schema))
                        return required ? throw new ArgumentException("Unknown table " + name) : null;
                    table = (Table)Activator.CreateInstance(schema.Table, true);
                    table.Session = session;
                    table.Name = name;
                    session.tables[name] = table;
                    // The saved rows of the table are read into this session.
                    foreach (var row in session.Login.Database.RowsOf(name).Where(r => r.State != RowState.New).ToList())
                        RowEvents.Raise(row, RowEvents.Loaded);
                    return table;
                }
            }
        }
    }

    public abstract partial class Row : IRow, ISessionable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public int ID { get; internal set; }
        public Session Session { get; internal set; }
        public RowState State { get; internal set; } = RowState.Detached;
        internal string StoredIn { get; set; }
        public Table Table => Session?.Tables[StoredIn];
        public bool IsLive => State != RowState.Detached && State != RowState.Deleted;
        public Features Features => new Features(this);
        void IDisposable.Dispose() { }

        /// <summary>The value of a feature of the row.</summary>
        public object this[string feature]
        {
            get => values.TryGetValue("#" + feature, out var value) ? value : null;
            set
            {
                Set(value, "#" + feature, false);
                OnFeatureModified();
            }
        }

        protected virtual void OnFeatureModified() { }

        protected T Get<T>([CallerMemberName] string name = null) =>
            values.TryGetValue(name, out var value) ? (T)value : default(T);

        protected void Set(object value, [CallerMemberName] string name = null) => Set(value, name, true);

        /// <summary>Features are kept apart from the row's fields: setting one raises no row event.</summary>
        private void Set(object value, string name, bool events)
        {
            bool had = values.TryGetValue(name, out var old);
            values[name] = value;
            if (Session == null || State == RowState.Deleted) return;
            Session.Login.Database.Record(() => { if (had) values[name] = old; else values.Remove(name); });
            if (State == RowState.Unchanged) State = RowState.Modified;
            Session.Login.Database.Changed(this, Session);
            if (!events) return;
            RowEvents.Raise(this, RowEvents.Editing);
            RowEvents.Raise(this, name);
        }

        public virtual GuidedRow GetGuidedRoot() => this as GuidedRow;

        public void Delete()
        {
            if (Session == null) return;
            var database = Session.Login.Database;
            var state = State;
            database.RowsOf(StoredIn).Remove(this);
            database.Record(() => { database.RowsOf(StoredIn).Add(this); State = state; });
            database.Changed(this, Session);
            State = RowState.Deleted;
            RowEvents.Raise(this, RowEvents.Deleted);
        }

        /// <summary>The value of a property path such as "SystemZewn.Guid".</summary>
        public object GetValue(string path)
        {
            object value = this;
            foreach (var name in path.Split('.'))
            {
                if (value == null) return null;
                PropertyInfo prop = null;
                for (var type = value.GetType(); prop == null && type != null; type = type.BaseType)
                    prop = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (prop == null) throw new ArgumentException($"No property {name} in {value.GetType().Name}");
                value = prop.GetValue(value);
            }
            return value;
        }
    }

    public abstract partial class GuidedRow : Row
    {
        public Guid Guid { get => Get<Guid>(); set => Set(value); }
        public string Note { get => Get<string>(); set => Set(value); }
    }

    /// <summary>Rows in an order, optionally filtered; views are made from it.</summary>
    public partial class SubTable : IEnumerable<Row>
    {
        public SubTable(SubTable source) : this(source.Rows, source.Order) { }

        /// <summary>The rows of this subtable that meet the condition.</summary>
        public SubTable this[RowCondition condition] => new SubTable(() => Rows().Where(condition.IsTrue), Order);

        internal SubTable(Func<IEnumerable<Row>> rows, Comparison<Row> order)
        {
            Rows = rows;
            Order = order;
        }

        internal Func<IEnumerable<Row>> Rows { get; }
        internal Comparison<Row> Order { get; }

        public View CreateView() => new View(this);
        public IEnumerator<Row> GetEnumerator() => View.Sorted(Rows(), Order).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Key : SubTable
    {
        internal Key(Func<IEnumerable<Row>> rows, Comparison<Row> order) : base(rows, order) { }

        public Row GetNext() => this.FirstOrDefault();
        public Row GetPrev() => this.LastOrDefault();
    }

    public partial class Table : IEnumerable<Row>
    {
        public Session Session { get; internal set; }
        public string Name { get; internal set; }
        public string TableName => Name;

        internal IEnumerable<Row> AllRows => Session.Login.Database.RowsOf(Name);

        public Row this[int id] => AllRows.FirstOrDefault(r => r.ID == id)
                                   ?? throw new KeyNotFoundException($"Row {id} not found in {Name}");

        public Key PrimaryKey => new Key(() => AllRows, (a, b) => a.ID.CompareTo(b.ID));

        public T AddRow<T>(T row) where T : Row => Session.AddRow(row);

        public View CreateView() => PrimaryKey.CreateView();

        /// <summary>The first row of the given type whose predicate holds, or null.</summary>
        protected internal T Find<T>(Func<T, bool> predicate) where T : Row => AllRows.OfType<T>().FirstOrDefault(predicate);

        /// <summary>Rows of the given type whose predicate holds, in ID order.</summary>
        protected internal SubTable Filter<T>(Func<T, bool> predicate) where T : Row =>
            new SubTable(() => AllRows.OfType<T>().Where(predicate), (a, b) => a.ID.CompareTo(b.ID));

        public IEnumerator<Row> GetEnumerator() => PrimaryKey.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class View : IEnumerable<Row>
    {
        private readonly SubTable source;

        internal View(SubTable source) { this.source = source; }

        public int LoadingRowsCount { get; set; }
        public RowCondition Condition { get; set; } = RowCondition.Empty;

        internal static IEnumerable<Row> Sorted(IEnumerable<Row> rows, Comparison<Row> order)
        {
            var list = rows.ToList();
            list.Sort(order);
            return list;
        }

        private IEnumerable<Row> Visible() => Sorted(source.Rows(), source.Order).Where(r => (Condition ?? RowCondition.Empty).IsTrue(r));

        /// <summary>Reads the rows after <paramref name="last"/> (from the start when null), at most
        /// LoadingRowsCount of them; true when more rows follow.</summary>
        public bool GetNext(Row last, out Row[] rows)
        {
            var after = Visible().Where(r => last == null || source.Order(r, last) > 0).ToList();
            int count = LoadingRowsCount > 0 ? LoadingRowsCount : after.Count;
            rows = after.Take(count).ToArray();
            return after.Count > count;
        }

        public Row GetFirst() => Visible().FirstOrDefault();
        public IEnumerator<Row> GetEnumerator() => Visible().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Rows of one type found by a key; GetNext gives the first or null.</summary>
    public partial class RowSet<T> : IEnumerable<T> where T : Row
    {
        private readonly Func<IEnumerable<T>> rows;

        public RowSet(Func<IEnumerable<T>> rows) { this.rows = rows; }

        public RowSet<T> this[RowCondition condition] => new RowSet<T>(() => rows().Where(condition.IsTrue));
        public T GetNext() => rows().FirstOrDefault();
        public IEnumerator<T> GetEnumerator() => rows().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Context
    {
        private readonly Dictionary<Type, object> values = new Dictionary<Type, object>();

        public Context(Session session) { Session = session; }

        public static Context Empty => new Context(null);
        public Session Session { get; }
        public Login Login => Session?.Login;

        public object this[Type type]
        {
            get => values.TryGetValue(type, out var value) ? value : null;
            set => values[type] = value;
        }

        public bool Contains(Type type) => values.ContainsKey(type);

        /// <summary>The value of the context that is a T: a row, rows, parameters or the UI location.</summary>
        public bool Get<T>(out T value)
        {
            var found = values.Values.OfType<T>().ToList();
            value = found.FirstOrDefault();
            return found.Count > 0;
        }
        public void Set(object value)
        {
            if (value != null) values[value.GetType()] = value;
        }

        public Context Clone(Session session)
        {
            var clone = new Context(session);
            foreach (var pair in values) clone.values[pair.Key] = pair.Value;
            return clone;
        }
    }

    /// <summary>A worker or dialog made with the action's context.</summary>
    public abstract partial class ContextBase
    {
        protected ContextBase(Context context) { Context = context; }
        public Context Context { get; }
        public Session Session => Context.Session;
        /// <summary>Tells the host's form that a value changed; nothing to refresh here.</summary>
        protected void OnChanged() { }
    }

    /// <summary>Marks a worker's property that the host fills from the action's context.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public partial class ContextAttribute : Attribute { }

    /// <summary>Where the user is in the host's UI.</summary>
    public partial class UILocation
    {
        public string PageXmlName { get; set; }
        public string FolderNormalizedPath { get; set; } = "";
    }

    public interface IProgramInitializer
    {
        void Initialize();
    }

    /// <summary>Registers an add-on's initializer, which the host calls once at start.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class ProgramInitializerAttribute : Attribute
    {
        public ProgramInitializerAttribute(Type initializer) { Initializer = initializer; }
        public Type Initializer { get; }
    }

    public partial class RowNotFoundException : Exception
    {
        public RowNotFoundException(string message) : base(message) { }
    }

    /// <summary>Handlers that add-ons register for rows of a type; the database calls them when such
    /// a row is added, one of its properties is set (Editing, and the property's own name), it is
    /// deleted or read into a session (Loaded).</summary>
    public static partial class RowEvents
    {
        public const string Added = "#Added", Editing = "#Editing", Deleted = "#Deleted", Loaded = "#Loaded";
        private static readonly List<(Type Type, string Kind, Action<Row> Handler)> handlers = new List<(Type, string, Action<Row>)>();

        public static void Register<T>(string kind, Action<T> handler) where T : Row =>
            handlers.Add((typeof(T), kind, row => handler((T)row)));

        internal static void Raise(Row row, string kind)
        {
            foreach (var handler in handlers.Where(h => h.Kind == kind && h.Type.IsInstanceOfType(row)).ToList())
                handler.Handler(row);
        }
    }

    /// <summary>The events of rows of type T, as a module's schema offers them.</summary>
    public partial class RowSchema<T> where T : Row
    {
        public void AddOnAdded(Action<T> handler) => RowEvents.Register(RowEvents.Added, handler);
        public void AddOnEditing(Action<T> handler) => RowEvents.Register(RowEvents.Editing, handler);
        public void AddOnDeleted(Action<T> handler) => RowEvents.Register(RowEvents.Deleted, handler);
        /// <summary>Called for each saved row of the table when a session first reads the table.</summary>
        public void AddOnLoaded(Action<T> handler) => RowEvents.Register(RowEvents.Loaded, handler);
        /// <summary>Called after the named property of a row was set.</summary>
        protected void AddAfterEdit(string property, Action<T> handler) => RowEvents.Register(property, handler);
    }

    public interface ICommittable
    {
        object OnCommitting(Context cx);
        object OnCommitted(Context cx);
    }

    public abstract partial class Verifier
    {
        public virtual string Description => GetType().Name;
        public abstract object Source { get; }
        protected abstract bool IsValid();
        public bool Check() => IsValid();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class RequiredAttribute : Attribute { }
}

namespace Soneta.Business
{
    /// <summary>Registers an add-on's service with the host: the host makes the implementation
    /// with its session when a caller asks for the service.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class ServiceAttribute : Attribute
    {
        public ServiceAttribute(Type serviceType, Type implementation)
        {
            ServiceType = serviceType;
            Implementation = implementation;
        }

        public Type ServiceType { get; }
        public Type Implementation { get; }
        public bool Published { get; set; }
    }
}
