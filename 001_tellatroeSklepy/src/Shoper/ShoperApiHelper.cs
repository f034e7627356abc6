/*
 * Holds two shared mutable static values: a call count and a wait time.
 */
namespace tellatro.e_Sklepy.Shoper
{
    public static class ShoperApiHelper
    {
        public static int CallsCount = 0;

        public static int WaitTime = 2000;
    }
}
