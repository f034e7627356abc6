/*
 * Tells whether a string repeats the last one; the calls "a", "a", "b" give false, true, false.
 */
namespace tellatro.e_Sklepy
{
    public class ResultComparer
    {
        private string previousResult = null;

        internal bool IsTheSame(string getResult)
        {
            if (getResult == previousResult) return true;
            previousResult = getResult;
            return false;
        }
    }
}
