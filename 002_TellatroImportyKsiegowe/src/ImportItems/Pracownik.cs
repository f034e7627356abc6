/*
 * Finds an existing employee (one is never created) by PESEL, or by code when the settings allow
 * employees without PESEL. It searches employment-history records and caches the result under the
 * file code in the business context. Znajdz resolves a code to an employee for payment subjects,
 * trying that cache before the database code index and throwing if both miss.
 */
using Tellatro.ImportyKsiegowe.ImportSettings;
using Soneta.Business;
using Soneta.Kadry;
using Soneta.Kasa;
using System;
using System.Linq;

namespace Tellatro.ImportyKsiegowe.ImportItems
{
    public class Pracownik : ImportItem
    {
        public Pracownik() : base(ImportItemType.Pracownik)
        {
        }

        public override bool ForceSave
        {
            get { return true; }
        }

        public override bool Acceptable
        {
            get { return false; }
        }

        public string Kod { get; set; }

        public string Nip { get; set; }

        public string Pesel { get; set; }

        public string Nazwa { get; set; }

        public override Row Import(ImportContext context)
        {
            var pracownik = ImportImplementation(context);
            ImportRow(context, pracownik);
            return pracownik;
        }

        private Soneta.Kadry.Pracownik ImportImplementation(ImportContext context)
        {
            Settings settings = context.Settings;

            // A code is always required, because it is the cache key used by Znajdz.
            if (string.IsNullOrEmpty(Kod))
                throw new Exception("Pracownik nie posiada kodu.");

            // A missing PESEL is an error unless AllowEmployeeWithoutPesel is set, in which case
            // the code is the search key.
            if (string.IsNullOrEmpty(Pesel) && !settings.AllowEmployeeWithoutPesel)
                throw new Exception($"Pracownik o kodzie '{Kod}' został wyeksportowany bez numeru PESEL.");
            
            // History rows are searched, so one employee can appear several times; the first
            // accepted row decides the result.
            var pracownikView = KadryModule.GetInstance(context).PracHistorie.CreateView();

            if (settings.AllowEmployeeWithoutPesel && string.IsNullOrEmpty(Pesel))
            {
                pracownikView.Condition &= new Soneta.Business.FieldCondition.Equal("Pracownik.Kod", Kod);
            }
            else
            {
                pracownikView.Condition &= new Soneta.Business.FieldCondition.Equal("PESEL", Pesel);
            }

            //Wyszukuje pracownika pomiędzy rekordami prac_historia i gdy znajdzie kilka, nie wybiera tego który jest głównym miejscem pracy, bo w przypadku pracownika dodanego z oddziału, nie jest ustawiona wartość pola Pracownik.MiejsceSluzbowe
            foreach (var pracownik in pracownikView.Cast<PracHistoria>().Select(prc => prc.Pracownik).Where(pracownik => pracownik.Wieloetatowosc != TypyWieloetatowosci.Glówny))
            {
                // The first qualifying employee is cached and returned at once; any further
                // matches are ignored.
                context.BusinessContext.PracownicyDodajWgKodu(Kod, pracownik);
                return pracownik;

            }


            // The message names whichever key was searched: the code when PESEL was absent and
            // allowed, otherwise the PESEL.
            if (settings.AllowEmployeeWithoutPesel && string.IsNullOrEmpty(Pesel))
                throw new Exception($"Nie znaleziono pracownika o kodzie '{Kod}'");

            throw new Exception($"Nie znaleziono pracownika o numerze PESEL '{Pesel}'");
        }

        public static IPodmiotKasowy Znajdz(ImportContext context, string kod)
        {
            // The per-import cache is tried first, so an employee resolved earlier by PESEL is
            // found under the file code even if the database code differs.
            var pracownik = context.BusinessContext.PracownicyZnajdzWgKodow(kod) ?? KadryModule.GetInstance(context.Session).Pracownicy.WgKodu[kod];
            if (pracownik == null)
                throw new Exception("Nie odnaleziono pracownika o kodzie " + kod);
            return pracownik;
        }
    }
}
