/*
 * Bundles the login, context and settings for one import. When no settings are passed, they are
 * loaded for the login through SettingsLoader. The context-only constructor takes the login from
 * the context, so a null context ends in ArgumentNullException for "login".
 */
using System;
using Soneta.Business;
using Soneta.Business.App;
using Tellatro.ImportyKsiegowe.ImportSettings;

namespace Tellatro.ImportyKsiegowe
{
    public sealed class ImportParams
    {
        public ImportParams(Login login, Context context, Settings settings = null)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }

            Login = login;
            Context = context;
            Settings = settings ?? SettingsLoader.Load(login, true);
        }

        public ImportParams(Context context, Settings settings = null) : this(context != null ? context.Login : null, context,  settings)
        {
        }

        public Login Login { get; private set; }
        public Context Context { get; private set; }
        public Settings Settings { get; private set; }
    }
}
