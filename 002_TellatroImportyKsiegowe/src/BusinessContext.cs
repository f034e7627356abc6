/*
 * Holds the state that one import run shares between its items: the current row, branch, evidence
 * document, analytic source and contractor data, caches of contractors and employees keyed by
 * code, and items waiting for their new rows to be saved. After each session save, ImportContext
 * calls Refresh, which fetches every held row again from the new session, clears detached ones,
 * and then turns pending proxies of saved rows into ID-based references and reports their items as
 * imported. RefreshID is called from ImportContext.DisposeTransaction for the two code caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tellatro.ImportyKsiegowe.ImportItems;
using Soneta.Business;
using Soneta.CRM;
using Soneta.Core;
using Soneta.Kadry;
using Soneta.Kasa;
using Kontrahent = Soneta.CRM.Kontrahent;
using Pracownik = Soneta.Kadry.Pracownik;

namespace Tellatro.ImportyKsiegowe
{
    public sealed partial class BusinessContext
    {
        /// <summary>
        /// Owning context; it supplies the session, the importer's params and the result that
        /// imported items are added to.
        /// </summary>
        private readonly ImportContext _importContext;

        /// <summary>
        /// Read once from the core configuration; when true, Oddzial starts as the default branch.
        /// </summary>
        private readonly bool _oddzialowosc;

        private Row _row;
        public Row Row
        {
            get { return _row; }
            internal set { _row = value; }
        }

        private OddzialFirmy _oddzial;
        public OddzialFirmy Oddzial
        {
            get { return _oddzial; }
            internal set { _oddzial = value; }
        }

        private DokEwidencji _ewidencja;
        public DokEwidencji Ewidencja
        {
            get { return _ewidencja; }
            internal set { _ewidencja = value; }
        }

        private EwidencjaSP _ewidencjaSp;
        public EwidencjaSP EwidencjaSp
        {
            get { return _ewidencjaSp; }
            internal set { _ewidencjaSp = value; }
        }

        private IZrodloOpisuAnalitycznego _zrodloOpisu;
        public IZrodloOpisuAnalitycznego ZrodloOpisu
        {
            get { return _zrodloOpisu; }
            internal set { _zrodloOpisu = value; }
        }

        private DnKontrahenta _daneKontrahenta;
        public DnKontrahenta DaneKontrahenta
        {
            get { return _daneKontrahenta; }
            internal set { _daneKontrahenta = value; }
        }

        public bool Oddzialowosc
        {
            get { return _oddzialowosc; }
        }

        /// <summary>
        /// The first registration for a code wins, because DodajWgKodow ignores a code that is
        /// already present.
        /// </summary>
        private readonly Dictionary<string, object> _kontrahenciWgKodow = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _pracownicyWgKodow = new Dictionary<string, object>();

        /// <summary>
        /// Items whose rows were new when registered; InitializeProxes drains this once their
        /// session has been saved.
        /// </summary>
        private readonly Dictionary<ImportItem, RowProxy> _proxiesToInitialize = new Dictionary<ImportItem, RowProxy>();

        internal BusinessContext(ImportContext importContext)
        {
            if (importContext == null)
            {
                throw new ArgumentNullException("importContext");
            }

            _importContext = importContext;
            _oddzialowosc = CoreModule.GetInstance(importContext).Config.Ogólne.Wielooddziałowość;
            if (_oddzialowosc)
            {
                _oddzial = ImportItems.Oddzial.GetDefault(importContext);
            }
        }

        /// <summary>
        /// Starts from the context in the importer's params, or Context.Empty when none was given,
        /// and clones it onto the current session so that Account can work against the live
        /// session.
        /// </summary>
        internal Context GetContext()
        {
            return (_importContext.Importer.Params.Context ?? Context.Empty).Clone(_importContext.Session.Session);
        }

        /// <summary>
        /// Rows are rebound first and proxies are initialized afterwards; a held row that became
        /// detached is set to null rather than fetched again.
        /// </summary>
        internal void Refresh()
        {
            Refresh(_importContext, ref _row);
            Refresh(_importContext, ref _oddzial);
            Refresh(_importContext, ref _ewidencja);
            Refresh(_importContext, ref _ewidencjaSp);
            Refresh(_importContext, ref _zrodloOpisu);
            InitializeProxes();
        }

        /// <summary>
        /// Only saved entries get an ID, are attached to their item and are added to
        /// Result.ImportedItems. The dictionary is then cleared in full, so an unsaved entry is
        /// dropped and its item never reaches the accept or account passes.
        /// </summary>
        private void InitializeProxes()
        {
            foreach (var pair in _proxiesToInitialize.Where(pair => pair.Value.IsSaved()))
            {
                pair.Value.Initialize(_importContext);
                pair.Key.Proxy = pair.Value;
                _importContext.Result.AddImportedItem(pair.Key);
            }

            _proxiesToInitialize.Clear();
        }

        internal void RefreshID()
        {
            RefreshID<Kontrahent>(_kontrahenciWgKodow);
            RefreshID<Pracownik>(_pracownicyWgKodow);
        }

        /// <summary>
        /// Dictionary.Add throws if the same item is registered twice before the next Refresh.
        /// </summary>
        internal void RegisterProxy(ImportItem item, Row row)
        {
            _proxiesToInitialize.Add(item, new RowProxy(row));
        }

        internal void KontrahenciDodajWgKodu(string kod, Kontrahent kontrahent)
        {
            DodajWgKodow(_kontrahenciWgKodow, kod, kontrahent);
        }

        internal Kontrahent KontrahenciZnajdzWgKodow(string kod)
        {
            return ZnajdzWgKodow<Kontrahent>(_kontrahenciWgKodow, kod);
        }

        internal void PracownicyDodajWgKodu(string kod, Pracownik pracownik)
        {
            DodajWgKodow(_pracownicyWgKodow, kod, pracownik);
        }

        internal Pracownik PracownicyZnajdzWgKodow(string kod)
        {
            return ZnajdzWgKodow<Pracownik>(_pracownicyWgKodow, kod);
        }

        /// <summary>
        /// A code that is already present is left unchanged, and a null code makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        private static void DodajWgKodow<T>(IDictionary<string, object> dictionary, string kod, T podmiot) where T : Row, IPodmiotKasowy
        {
            if (dictionary.ContainsKey(kod))
            {
                return;
            }

            dictionary.Add(kod, podmiot);
        }

        /// <summary>
        /// Null stays null and a detached row becomes null. Otherwise the row is looked up in the
        /// current session through its indexer; if that throws, the exception is recorded and irow
        /// keeps its old value.
        /// </summary>
        private static void Refresh<T>(ImportContext context, ref T irow) where T : class, IRow
        {
            if (irow == null)
            {
                return;
            }

            if (irow.State == RowState.Detached)
            {
                irow = null;
                return;
            }

            Row row = irow as Row;

            try
            {
                row = context.Session.Session[row];
                irow = row as T;
            }
            catch (Exception exception)
            {
                ImportContext.ManageException(context, exception, null);
            }
        }
    }
}
