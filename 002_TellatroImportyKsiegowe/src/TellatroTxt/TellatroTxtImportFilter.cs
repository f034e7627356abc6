/*
 * Adds a tellatro txt import filter that asks for a named stream, imports it as one file and
 * returns a message box.
 */
namespace Tellatro.ImportyKsiegowe.TellatroTxt
{
    using Soneta.Business;
    using Soneta.Business.ImpExp;

    public sealed class TellatroTxtImportFilter : ImportFilter
    {
        public override object CreateReader10()
        {
            QueryContextInformation info = QueryContextInformation.Create<NamedStream>(this.Import);
            info.Caption = "tellatro txt";
            return info;
        }

        private object Import(NamedStream namedStream)
        {
            var result = new TellatroTxtFileImporter(new ImportParams(this.Login, null, null)).Import(namedStream);

            // A Log named Import księgowy is created after the import and before the message is
            // built.
            new Log("Import księgowy", true);
            return ImportMessage.GetMessageBoxInformation(result);
        }
    }
}
