/*
 * Reports the intermediate database as an import source along with the source row's ID; both
 * values are fixed at construction.
 */
using System;
using Tellatro.ImportyKsiegowe.Interfaces;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    internal class IntermediateDatabaseSourceInfo : ISourceInfo
    {
        public IntermediateDatabaseSourceInfo(ISonetaTellatroData data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            Name = "IntermediateDatabase";
            Id = data.ID;
        }

        public string Name { get; private set; }
        public int Id { get; private set; }
    }
}
