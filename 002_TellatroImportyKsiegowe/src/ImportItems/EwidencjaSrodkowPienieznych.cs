using System;
using Soneta.Business;
using Soneta.Kasa;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    /// <summary>
    /// Cash or bank register resolved by symbol; it must exist and becomes current for the reports
    /// that follow.
    /// </summary>
    public class EwidencjaSrodkowPienieznych : ImportItem
    {
        public EwidencjaSrodkowPienieznych() : base(ImportItemType.EwidencjaSp)
        {
        }

        public string Symbol { get; set; }

        public override bool ForceSave
        {
            get { return true; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        public override Row Import(ImportContext context)
        {
            var ewidencjaSp = ESPFromSymbol(context, Symbol);
            ImportRow(context, ewidencjaSp);
            context.BusinessContext.EwidencjaSp = ewidencjaSp;
            return ewidencjaSp;
        }

        /// <summary>
        /// The symbol is mapped through the "EwidencjaŚP" translation before lookup.
        /// </summary>
        public static EwidencjaSP ESPFromSymbol(ImportContext context, string symbol)
        {
            var resolvedSymbol = context.Settings.Translate(ImportSettings.Settings.EwidencjaSpCategory, symbol);
            var ewidencjaSp = KasaModule.GetInstance(context).EwidencjeSP.WgSymbolu[resolvedSymbol];
            if (ewidencjaSp == null)
                throw new Exception($"Nie znaleziono ewidencji środków pieniężnych o symbolu {resolvedSymbol}");
            return ewidencjaSp;
        }
    }
}
