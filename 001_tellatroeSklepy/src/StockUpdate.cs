/*
 * Trade document hook that acts only on state changes and approval; every other callback is empty.
 * Stock-moving purchase or production documents queue an UpdateStockInfo task. Reminder or
 * transfer documents pass their new state to the nearest reminder up the parent chain.
 */
using Soneta.Handel;
using Soneta.Magazyny;
using Soneta.Tools;

namespace tellatro.e_Sklepy
{
    public class StockUpdate : IZmianaDokumentuHandlowego
    {
        public void ZmianaWartości(ZmianaDokumentuHandlowegoArgs args)
        {
        }

        public void ZmianaPozycji(ZmianaPozycjiDokumentuArgs args)
        {
        }

        public void WyliczenieCenyPozycji(WyliczenieCenyPozycjiDokumentuArgs args)
        {
        }

        public void ZmianaPłatności(ZmianaDokumentuHandlowegoArgs args)
        {
        }

        public void ZmianaStanu(ZmianaStanuDokumentuHandlowegoArgs args)
        {
            if (args.Dokument.KierunekMagazynu.AnyOf(KierunekPartii.Rozchód, KierunekPartii.Przychód) && args.Dokument.TypPartii.AnyOf(TypPartii.Zakupu, TypPartii.Produkcji))
                TaskActions.AddSynchronisationTask(args.Dokument, SynchronisationTaskAction.UpdateStockInfo);

            // For a Monit or Przeniesienie document, the reminder found by TryGetNadrzedny gets a
            // status task carrying the new state and this document's category.
            if (args.Dokument.Kategoria.AnyOf(KategoriaHandlowa.Monit, KategoriaHandlowa.Przeniesienie) &&
                TryGetNadrzedny(out var nadrzedny, args.Dokument, KategoriaHandlowa.Monit))
                TaskActions.AddUpdateStatusTask(nadrzedny, args.NowyStan, args.Dokument.Kategoria);
        }

        public void Zatwierdzanie(ZmianaDokumentuHandlowegoArgs args)
        {
        }

        public void Zatwierdzony(ZmianaDokumentuHandlowegoArgs args)
        {
            if (args.Dokument.TypPartii.AnyOf(TypPartii.Zakupu, TypPartii.Produkcji))
                TaskActions.AddSynchronisationTask(args.Dokument, SynchronisationTaskAction.UpdateStockInfo);
        }

        /// <summary>
        /// Returns the document itself when its category matches; otherwise it recurses into the
        /// first parent only, since the loop returns on its first pass. A document without parents
        /// yields null and false.
        /// </summary>
        private static bool TryGetNadrzedny(out DokumentHandlowy nadrzedny, DokumentHandlowy dokument, KategoriaHandlowa kategoria)
        {
            nadrzedny = dokument.Kategoria == kategoria ? dokument : null;
            if (nadrzedny == null)
            {
                foreach (DokumentHandlowy d in dokument.Nadrzędne)
                    return TryGetNadrzedny(out nadrzedny, d, kategoria);
            }
            return nadrzedny != null;
        }
    }
}
