/*
 * Tallies completed and interrupted runs with their log lines. Update folds another counter in by
 * adding both counts and appending its logs.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy
{
    public class ResultCounter
    {
        public ResultCounter()
        {
            Logs = new List<string>();
        }

        public int Completed { get; set; }
        public int Interrupted { get; set; }
        public List<string> Logs { get; }

        public void Update(ResultCounter counter)
        {
            Completed += counter.Completed;
            Interrupted += counter.Interrupted;
            Logs.AddRange(counter.Logs);
        }
    }
}
