using Soneta.Business;
using Soneta.Handel;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Workers;

[assembly: ProgramInitializer(typeof(Initializer))]
[assembly: ZmianaDokumentuHandlowego(typeof(StockUpdate))]
[assembly: Service(typeof(Soneta.Core.IESklepyLicenceService), typeof(LicenceService))]
[assembly: Worker(typeof(CheckConnectionWorker), typeof(Soneta.Core.SystemZewnESklep))]
[assembly: Worker(typeof(ConnectProductsWorker), typeof(Soneta.Core.SystemZewnESklep))]
[assembly: Worker(typeof(ConnectPaymentMethodWorker), typeof(Soneta.Kasa.SposobZaplaty))]
[assembly: Worker(typeof(ConnectShippingMethodWorker), typeof(Soneta.Business.Db.DictionaryItem))]
[assembly: Worker(typeof(ConnectProductByEANWorker), typeof(ProductMap))]
[assembly: Worker(typeof(DownloadProductWorker), typeof(ProductMap))]
[assembly: Worker(typeof(CreateSynchronisationTasksWorker), typeof(Soneta.Towary.Towar))]
[assembly: Worker(typeof(ProductRequestWorker), typeof(Soneta.Towary.Towar))]
[assembly: Worker(typeof(OrderRequestWorker), typeof(DokumentHandlowy))]
