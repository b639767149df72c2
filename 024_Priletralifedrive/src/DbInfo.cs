/*
 * Serializable holder for a list of DbInfoDatabases entries; the constructor starts with an empty
 * list, so Databases is non-null until reassigned.
 */
using System;
using System.Collections.Generic;

namespace Priletra.life.drive
{
    [Serializable]
    public class DbInfo
    {
        private List<DbInfoDatabases> _Databases;

        public DbInfo()
        {
            Databases = new List<DbInfoDatabases>();
        }

        public List<DbInfoDatabases> Databases
        {
            get { return _Databases; }
            set { _Databases = value; }
        }
    }
}
