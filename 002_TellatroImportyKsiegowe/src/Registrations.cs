using Soneta.Business;
using Soneta.Business.ImpExp;

[assembly: Worker(typeof(Tellatro.ImportyKsiegowe.TellatroTxt.TellatroTxtDirectoryImportWorker))]
[assembly: Worker(typeof(Tellatro.ImportyKsiegowe.IntermediateDatabase.IntermediateDatabaseImportWorker))]
[assembly: ImportFilter(typeof(Tellatro.ImportyKsiegowe.TellatroTxt.TellatroTxtImportFilter))]
[assembly: Service(typeof(Tellatro.ImportyKsiegowe.WebApi.IImportyKsiegoweService), typeof(Tellatro.ImportyKsiegowe.WebApi.ImportyKsiegoweService), Published = true)]
