/*
 * Maps products of an external shop to internal goods one page at a time. The constructor sets the
 * page size and loads the first page. Each later page request first checks all loaded pages for
 * duplicate internal goods, then saves the relations of the current page, then fetches the next
 * page and prefills it from relations already stored. On commit the duplicate check runs again and
 * the current page's relations are saved. _packages holds the same ProductMap objects as
 * CurrentList, so choices made on screen are seen by the duplicate check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Types;
using Soneta.Towary;

namespace tellatro.e_Sklepy
{
    [Caption("Powiąż produkty")]
    public class ConnectProducts : ICommittable
    {
        private int _packageNumber = 0;
        private int _productsInPackage;
        private int _totalCount = 0;
        private List<List<ProductMap>> _packages;

        private readonly SystemZewn _externalSystem;
        public string PackageTitle => CoreTools.Translate(string.Format("Wiązanie towarów zewnętrznych - pakiet {0}", _packageNumber));

        public List<ProductMap> CurrentList { get; set; } = new List<ProductMap>();

        public ConnectProducts(SystemZewn externalSystem)
        {
            _externalSystem = externalSystem;
            // A configured count of zero or less falls back to 20 products per page.
            _productsInPackage = _externalSystem.System.Config.IloscMapowanychTowarow <= 0 ? 20 :
                _externalSystem.System.Config.IloscMapowanychTowarow;
            _packages = new List<List<ProductMap>>();
            // On the first call nothing is loaded yet, so the duplicate check passes and
            // CreateRelations returns at once.
            DownloadNext();
        }

        public void DownloadNext()
        {
            CheckForDuplicates();
            CreateRelations();

            _packageNumber++;
            // The total count reported by the shop is overwritten on every page.
            List<ProductMap> downloadedList = _externalSystem.GetProductsForMapping(_packageNumber, _productsInPackage, out _totalCount);
            // When the new page ends with the same external name as the current one, it is taken
            // as a repeated page: the list is emptied and nothing is stored. Two empty pages also
            // compare equal, since both sides are null.
            if (CurrentList.LastOrDefault()?.ExternalName == downloadedList.LastOrDefault()?.ExternalName)
            {
                CurrentList = new List<ProductMap>();
            }
            else
            {
                CurrentList = downloadedList;
                _packages.Add(downloadedList);
            }

            FillRelations(CurrentList);
            _externalSystem.System.Session.InvokeChanged();
        }

        public bool IsDownloadNextDisabled()
        {
            // Disabled when the page is empty, shorter than the page size, or when the loaded
            // count reaches a nonzero total. For example, with a page size of 20 and a total of
            // 40, two full pages give 40 and disable it.
            return !CurrentList.Any() || CurrentList.Count < _productsInPackage ||
                   (_totalCount != 0 && _packages.SelectMany(x => x).Count() == _totalCount);
        }

        /// <summary>
        /// Groups mapped products from every loaded page by internal goods code. Any code used more
        /// than once throws, with one "external name - code" line per entry, which stops both
        /// paging and saving.
        /// </summary>
        private void CheckForDuplicates()
        {
            var internalProductMaps = _packages.SelectMany(x => x).Where(x => x.InternalProduct != null).ToList();

            var duplicates = internalProductMaps.GroupBy(x => x.InternalProduct.Kod).Where(x => x.Count() > 1);

            if (duplicates.Any())
            {
                var message = new StringBuilder();
                message.AppendLine(CoreTools.Translate("Istnieją zduplikowane relacje z towarem wewnętrznym: "));
                message.AppendLine();

                foreach (var group in duplicates)
                {
                    foreach (var productMap in group)
                    {
                        message.AppendLine(productMap.ExternalName + " - " + productMap.InternalProduct.Kod);
                    }
                }
                throw new Exception(message.ToString());
            }
        }

        /// <summary>
        /// Each product gets its external system set, and is prefilled with the goods its stored
        /// relation points to, found by ExternalId as text. If that goods row no longer exists, the
        /// product stays unmapped.
        /// </summary>
        private void FillRelations(List<ProductMap> mapsList)
        {
            using (var s = _externalSystem.System.Session.Login.CreateSession(false, false))
            {
                foreach (var product in mapsList)
                {
                    product.SystemZewn = _externalSystem.System;
                    var relacja = CoreModule.GetInstance(s).RelacjeZewn
                        .WgSystemZewn[_externalSystem.System]
                        .Where(x => x.ZapisZewn == product.ExternalId.ToString()).FirstOrDefault();

                    if (relacja != null)
                    {
                        try
                        {
                            var relInternal = TowaryModule.GetInstance(s).Towary[relacja.Zapis];
                            product.SetInitialProduct(relInternal);
                        }
                        catch (RowNotFoundException)
                        {
                            //do nothing - user will select another product
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the current page is written, because earlier pages were saved when the user moved
        /// past them. A mapped product with no relation gets a new one, a changed mapping is
        /// repointed, and a cleared mapping deletes its relation.
        /// </summary>
        private void CreateRelations()
        {
            if (!CurrentList.Any()) return;

            using (Session s = _externalSystem.System.Session.Login.CreateSession(false, false))
            {
                var co = CoreModule.GetInstance(s);
                using (ITransaction trans = s.Logout(true))
                {
                    foreach (var product in CurrentList)
                    {
                        var relacja = co.RelacjeZewn
                                   .WgSystemZewn[_externalSystem.System]
                                   .Where(x => x.ZapisZewn == product.ExternalId.ToString())
                                   .FirstOrDefault();

                        if (product.InternalProduct != null && relacja == null)
                        {
                            relacja = new RelacjaZewn
                            {
                                Zapis = product.InternalProduct.Guid,
                                ZapisZewn = product.ExternalId.ToString(),
                                ZapisTabela = "Towary",
                                SystemZewn = s.Get<SystemZewnESklep>(_externalSystem.System)
                            };

                            co.RelacjeZewn.AddRow(relacja);
                        }
                        else if (product.InternalProduct != null && relacja != null)
                        {
                            // The record is assigned only when the goods differ, so unchanged
                            // relations are not modified.
                            if (relacja.Zapis != product.InternalProduct.Guid)
                                relacja.Zapis = product.InternalProduct.Guid;
                        }
                        else if(product.InternalProduct == null && relacja != null)
                        {
                            relacja.Delete();
                        }
                    }
                    // The transaction is committed and then the separate session is saved, so the
                    // relations are stored apart from the calling session.
                    trans.CommitUI();
                }
                s.Save();
            }
        }

        /// <summary>
        /// The duplicate check runs before committing, and relations are written only afterwards in
        /// OnCommitted.
        /// </summary>
        public object OnCommitting(Context cx)
        {
            CheckForDuplicates();
            return null;
        }

        public object OnCommitted(Context cx)
        {
            CreateRelations();
            return null;
        }
    }
}
