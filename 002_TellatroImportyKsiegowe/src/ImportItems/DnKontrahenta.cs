using Soneta.Business;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// Contractor data from the file, used on the following documents in place of the contractor's
    /// own data when the settings ask for it.
    /// </summary>
    public class DnKontrahenta : ImportItem
    {
        public DnKontrahenta() : base(ImportItemType.DaneKontrahenta)
        {
        }

        public string Nip { get; set; }
        public string Nazwa { get; set; }
        public string Ulica { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        public string Kraj { get; set; }
        public string Poczta { get; set; }

        public override bool ForceSave
        {
            get { return false; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        public override Row Import(ImportContext context)
        {
            context.BusinessContext.DaneKontrahenta = this;
            return null;
        }
    }
}
