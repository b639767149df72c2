/*
 * Holds one navigation target as public fields: title, link, page type, database and record
 * identifiers. Version starts as "1" and Params as an empty array, so neither begins null.
 */
using System;
using Priletra.life.Types;

namespace Priletra.life.Navigation
{
    public class CurrentNavigationSettings
    {
        public string Title;
        public string Link;
        public bool NewTab;
        public string Username;
        public string DB;
        public string DbNo;
        public Type PageType;
        public string Tab;
        public int MandantID;
        public int ID;
        public IDArt Art;
        public IDTypen IdTyp;
        public string Version = "1";
        public Object[] Params = Array.Empty<object>();
    }
}
