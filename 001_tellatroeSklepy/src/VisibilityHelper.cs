using System.Linq;
using Soneta.Business;
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// Pomocniczna klasa wskazująca, gdzie dane akcje powinny być widoczne.
    /// </summary>
    public static class VisibilityHelper
    {
        /// <summary>
        /// <para>Sprawdza, czy opcje powinny być dostępne na podstawie kontekstu.</para>
        /// <para>Zazwyczaj jest to lista towarów.</para>
        /// </summary>
        /// <param name="context">Kontekst</param>
        /// <returns>Czy opcja ma być widoczna</returns>
        public static bool IsVisibleOnProductsList(Context context)
        {
            // Outside a goods-array context the option is always visible. Otherwise it needs a
            // folder path containing "Towary" and no page XML name, which means the main list.
            return !context.Contains(typeof(Soneta.Towary.Towar[]))
                || context.Get(out UILocation uiLoc) && uiLoc.FolderNormalizedPath != null && uiLoc.FolderNormalizedPath.Contains(@"Towary") && string.IsNullOrWhiteSpace(uiLoc.PageXmlName);
        }

        /// <summary>
        /// Licensed when the login holds the e-Sklepy add-on module.
        /// </summary>
        public static bool IsLicence(Session session)
        {
            return session.Login["Soneta", "tellatro.e-Sklepy"]
                != null;
        }

        public static void CheckLicence(Session session)
        {
            if (!IsLicence(session)) throw new System.Exception(CoreTools.Translate("Brak licencji na dodatek tellatro365.e-Sklepy"));
        }
    }
}
