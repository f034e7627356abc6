/*
 * Maps a synchronisation action name to a Polish trace prefix, so that "Update" gives
 * "Aktualizacja towarów: "; names not listed give an empty string.
 */
using System;
using Soneta.Business;

namespace tellatro.e_Sklepy
{
    public static class StringHelper
    {
        public static string TraceAction(this string actionName)
        {
            var message = string.Empty;
            if (actionName.Equals("Add")) message = "Dodawanie towarów: ";
            if (actionName.Equals("Update")) message = "Aktualizacja towarów: ";
            if (actionName.Equals("UpdateImages")) message = "Aktualizacja zdjeć towarów: ";
            if (actionName.Equals("Delete images")) message = "Usuwanie zdjęć: ";
            return message;
        }
    }
}
