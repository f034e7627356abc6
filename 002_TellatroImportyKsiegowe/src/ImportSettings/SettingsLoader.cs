/*
 * Locates and loads import Settings, preferring a file in the login's storage over a global one.
 * In each storage the candidate names are tried in a fixed order, and the first existing file is
 * read. Login settings are read on every call, while global settings are cached in static fields
 * until Refresh clears them. The two Injection properties, when set, replace the storage providers
 * used for every global or login lookup.
 */
namespace Tellatro.ImportyKsiegowe.ImportSettings
{
    using Soneta.Business;
    using Soneta.Business.App;
    using Soneta.Tools;
    using System;
    using System.Linq;

    public static class SettingsLoader
    {
        private const string FidelioFileName = "Fidelio.xml";
        private const string TellatroTxtFileName = "TellatroTXT.xml";
        private const string ImportyKsiegoweFileName = "Tellatro.ImportyKsiegowe.settings.xml";
        private static readonly object Locker = new object();
        /// <summary>
        /// Order matters: the first of these names that exists in a storage is the one loaded.
        /// </summary>
        private static readonly string[] GlobalFileNames = new[]
        {
            ImportyKsiegoweFileName,
            TellatroTxtFileName,
            FidelioFileName
        };       
        private static Settings _global;
        private static bool _globalLoaded;

        public static IStorageProvider InjectionGlobalStorageProvider
        {
            get;
            set;
        }

        public static IStorageProvider InjectionLoginStorageProvider
        {
            get;
            set;
        }

        public static Settings Load(ISessionable sessionable)
        {
            if (sessionable == null)
            {
                throw new ArgumentNullException("sessionable");
            }

            return Load(sessionable.Session.Login);
        }

        /// <summary>
        /// Login settings win outright; otherwise the cached global settings are used. A missing
        /// global file throws unless throwIfMissing is false, in which case null is returned.
        /// </summary>
        public static Settings Load(Login login, bool throwIfMissing = true)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }

            var local = LoadLogin(login);
            if (local != null)
            {
                return local;
            }

            LoadGlobal();
            if (_global == null && throwIfMissing)
            {
                throw new Exception("Brak pliku ustawień importu");
            }

            return _global;
        }

        public static bool Exists(ISessionable sessionable)
        {
            if (sessionable == null)
            {
                throw new ArgumentNullException("sessionable");
            }

            return Exists(sessionable.Session.Login);
        }

        public static bool Exists(Login login)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }

            // True if either the login storage or the global storage holds any of the candidate
            // file names.
            return LoginExists(login) || GlobalExists();
        }

        /// <summary>
        /// A load that finds no file still sets _globalLoaded, so null is cached and later calls do
        /// not look again until Refresh.
        /// </summary>
        public static Settings LoadGlobal()
        {
            if (_globalLoaded)
            {
                return _global;
            }

            lock (Locker)
            {
                _global = Load(GetGlobalStorageProvider());
                _globalLoaded = true;
                return _global;
            }
        }

        public static Settings LoadLogin(Login login)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }

            return Load(GetLoginStorageProvider(login));
        }

        public static bool GlobalExists()
        {
            // Checks storage directly, so it can report a file that appeared after a cached null
            // result.
            return FindGlobalFileName(GetGlobalStorageProvider()) != null;
        }

        public static bool LoginExists(Login login)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }

            // Searches the login's storage with the same candidate list as the global one.
            return FindGlobalFileName(GetLoginStorageProvider(login)) != null;
        }

        public static void Refresh()
        {
            lock (Locker)
            {
                _global = null;
                _globalLoaded = false;
            }
        }

        private static bool Exists(IStorageProvider provider, string fileName)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            
            return provider.Exists(fileName);
        }

        private static Settings Load(IStorageProvider provider)
        {
            var file = FindGlobalFileName(provider);
            if (file != null)
            {
                return Load(provider, file);
            }

            return null;
        }

        private static Settings Load(IStorageProvider provider, string fileName)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            // Deserializes through the inherited static Settings.Load; a result of another type
            // becomes null.
            return Settings.Load(provider, fileName, typeof(Settings)) as Settings;
        }

        private static IStorageProvider GetGlobalStorageProvider()
        {
            return InjectionGlobalStorageProvider ?? FileStorageProvider.Global;
        }

        /// <summary>
        /// An injected provider is shared by all logins and bypasses login.StorageProvider.
        /// </summary>
        private static IStorageProvider GetLoginStorageProvider(Login login)
        {
            return InjectionLoginStorageProvider ?? login.StorageProvider;
        }

        private static string FindGlobalFileName(IStorageProvider provider)
        {
            return GlobalFileNames.FirstOrDefault(fileName => Exists(provider, fileName));
        }
    }
}
