/*
 * Holds one link row, with its own Id, that pairs a MainPKID with a PactID. All three are 64-bit
 * integers with no checks, no serialization attribute and no constructor logic.
 */
using System;

namespace Logistics.Model.Drivers
{
    public class DriverAccountPactEntity
    {
        private Int64 _Id;
        public Int64 Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private Int64 _MainPKID;
        public Int64 MainPKID
        {
            get { return _MainPKID; }
            set { _MainPKID = value; }
        }
        private Int64 _PactID;
        public Int64 PactID
        {
            get { return _PactID; }
            set { _PactID = value; }
        }


    }
}
