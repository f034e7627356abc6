/*
 * Resolves one imported VAT procedure, given as a type text and a symbol, in the module of the
 * register document held by the import context, and attaches it to that document. Import runs the
 * lookup and then passes the result to ImportRow, even when the result is null. A missing or
 * blocked procedure is only logged and yields null. A missing document or an unparsable type
 * throws. Sales and purchase JPK document types go straight onto the document; every other type
 * becomes a relation row.
 */
namespace Tellatro.ImportyKsiegowe.ImportItems
{
    using System;
    using Soneta.EwidencjaVat;
    using Soneta.Business;
    using Soneta.CRM;
    using Soneta.Core;
    using Soneta.Tools;
    using Soneta.Types;

    public class ProceduraVat : ImportItem
    {
        public string Typ { get; set; }
        public string Symbol { get; set; }

        public ProceduraVat() : base(ImportItemType.ProceduraVat)
        {
        }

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
            ProceduraVAT row = this.ImportImplementation(context);
            this.ImportRow(context, row);
            return row;
        }

        /// <summary>
        /// The property is parsed anew on every read with Enum.TryParse, which is case-sensitive
        /// here. A null or unmatched Typ throws ArgumentOutOfRangeException.
        /// </summary>
        private TypProceduryVAT TypProceduryVAT
        {
            get
            {
                TypProceduryVAT enumValue;
                if (Enum.TryParse(Typ, out enumValue))
                {
                    return enumValue;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Typ", "Nieprawidłowy typ procedury VAT: " + Typ);
                }
            }
        }

        private ProceduraVAT ImportImplementation(ImportContext context)
        {
            DokEwidencji document = context.BusinessContext.Ewidencja as DokEwidencji;
            if (document == null)
            {
                throw new ArgumentOutOfRangeException("context", "Brak dokumentu ewidencji w kontekście importu");
            }

            // Reading TypProceduryVAT here makes a bad Typ stop the item before any lookup. The
            // index is keyed by the type and the symbol together.
            ProceduraVAT proceduraVAT = document.Module.ProceduryVAT.WgTypu[TypProceduryVAT, Symbol];
            if (proceduraVAT == null)
            {
                ImportContext.WriteLog(CoreTools.TranslateFormat("Nie odnaleziono w bazie procedury VAT o symbolu '{0}'.", Symbol));
                return null;
            }
            else if (proceduraVAT.Blokada)
            {
                ImportContext.WriteLog(CoreTools.TranslateFormat("Procedura VAT o symbolu '{0}' jest zablokowana, nie została ustawiona na dokumencie ({1}).",
                    Symbol, document.NumerDokumentu));
                return null;
            }

            // The JPK document types of sales and purchases set the document's JPK type directly;
            // every other type, goods and services too, is added as a separate relation row.
            switch (proceduraVAT.Typ)
            {
                case TypProceduryVAT.TypDokumentuSprzedazVAT:
                case TypProceduryVAT.TypDokumentuZakupVAT:
                    document.TypDokumentuJPK = proceduraVAT;
                    break;
                default:
                    // The relation row is added to the document's session first, and only then
                    // pointed at the procedure.
                    var rel = document.Session.AddRow(
                        new RelProceduraVAT(document));
                    rel.Procedura = proceduraVAT;
                    if (proceduraVAT.Typ == TypProceduryVAT.ProceduraSpecjalna || proceduraVAT.Typ == TypProceduryVAT.KwotowaDlaWSTO)
                    {
                        // Only the exact symbol MPP under these two types regroups every element
                        // of the context's VAT header as ZakupyDoWSTO. The direct cast raises
                        // InvalidCastException if the context register is not a VATEwidencja.
                        if (proceduraVAT.Symbol == "MPP")
                        {
                            foreach (var elem in ((VATEwidencja)context.BusinessContext.Ewidencja).NagEwidencjiVAT.Elementy)
                            {
                                elem.Grupa = GrupaElementuVAT.ZakupyDoWSTO;
                            }
                        }
                    }
                    break;
            }

            return proceduraVAT;
        }
    }
}
