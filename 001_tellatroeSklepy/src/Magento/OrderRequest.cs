/*
 * Downloads Magento orders whose status is marked for download in the e-shop configuration. One
 * order repository client is built from the shop's credentials, its store view ("default" when
 * none is set) and the core module's logging settings. Then one list request is sent per marked
 * status, and all returned items are gathered into a single result paired with the source system.
 */
using Soneta.Core;
using Soneta.Kasa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Tools;

namespace tellatro.e_Sklepy.Magento
{
    class OrderRequest
    {
        readonly MagentoSystemZewn _magentoSystemZewn;
        readonly CoreModule coreModule;

        public OrderRequest(MagentoSystemZewn magentoSystemZewn)
        {
            _magentoSystemZewn = magentoSystemZewn;
            coreModule = CoreModule.GetInstance(magentoSystemZewn.System);
        }



        /// <summary>
        /// Throws a translated exception when no status is marked for download, before any order
        /// request is sent. Each filter goes in its own request, so each call matches one status;
        /// two statuses with the same value fetch the same orders twice.
        /// </summary>
        public Tuple<SalesDataOrderSearchResultInterface, MagentoSystemZewn> ReceiveOrders()
        {
            var client =
                ClientFactory<salesOrderRepositoryV1PortTypeClient, salesOrderRepositoryV1PortType>
                    .Create(_magentoSystemZewn.Credentials,
                        string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu)
                            ? "default"
                            : _magentoSystemZewn.System.Config.NazwaWidokuSklepu, coreModule.Config.SklepyInternetoweSettings.ZapisujLogi, coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami);

            var filters = new List<FrameworkFilter>();
            var orders = new List<SalesDataOrderInterface>();
            if (_magentoSystemZewn.System.SysZewnStatusy.Any(x => x.Pobieranie))
                _magentoSystemZewn.System.SysZewnStatusy.Where(x => x.Pobieranie).ForEachElement(e => filters.Add(new FrameworkFilter { field = "status", value = e.StatusPrzed }));
            else
                throw new Exception(CoreTools.Translate("W konfiguracji e-sklepu nie określono statusów zamówień, które mają być pobierane."));
            foreach (var filter in filters)
            {
                var request = new SalesOrderRepositoryV1GetListRequest()
                {
                    searchCriteria = new FrameworkSearchCriteria()
                    {
                        filterGroups = new[] { new FrameworkSearchFilterGroup() { filters = new[] { filter } } }
                    }
                };
                var response = client.salesOrderRepositoryV1GetList(request);

                // Results are appended in the order of the configured statuses, so the combined
                // array keeps that grouping.
                orders.AddRange(response.result.items);
            }
            return new Tuple<SalesDataOrderSearchResultInterface, MagentoSystemZewn>(new SalesDataOrderSearchResultInterface() { items = orders.ToArray() }, _magentoSystemZewn);
        }
    }
}
