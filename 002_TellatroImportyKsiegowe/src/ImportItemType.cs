/*
 * Kinds of import items. Brak is explicitly 0, and each later member takes the next integer, so
 * Oddzial is 1 and ProceduraVat is 22, matching the numeric comments. Inserting a member would
 * shift every later value.
 */
using Tellatro.ImportyKsiegowe.Interfaces;

namespace Tellatro.ImportyKsiegowe
{
    public enum ImportItemType
    {
        Brak = 0,
        Oddzial,          //01
        Kontrahent,       //02
        DaneKontrahenta,   //03
        Pracownik,        //04
        FakturaSprzedazy,  //05
        ParagonSprzedazy,  //06
        Vat,              //07
        OSS,              //08
        Platnosc,         //09
        Analityka,        //10
        DokumentMagazynowy,//11
        FakturaZakupu,     //12
        EwidencjaSp,      //13
        RaportEsp,        //14
        Wplata,           //15
        Wyplata,          //16
        Cecha,            //17
        Pk,               //18
        ListaPlac,        //19
        FwNalezny,        //20
        FwNaliczony,      // 21
        ProceduraVat      // 22
    }
}
