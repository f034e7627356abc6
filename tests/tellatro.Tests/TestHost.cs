using System.Threading;
using Soneta.Handel;
using tellatro.e_Sklepy;

namespace tellatro.Tests
{
    /// <summary>The program's start as the host does it, once per test run: the e-shop add-on's
    /// initializer and trade-document handler are registered. Test classes with e-shops call Start
    /// first, so the row events behave the same whatever ran before.</summary>
    internal static class TestHost
    {
        private static int started;

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 1) return;
            new Initializer().Initialize();
            HandelModule.Zmiany.Add(new StockUpdate());
        }
    }
}
