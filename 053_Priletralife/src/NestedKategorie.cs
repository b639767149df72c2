/*
 * Groups checkable teaching-material items under one category name.
 */
using System;
using System.Collections.Generic;

namespace Priletra.life
{
    public class NestedKategorie
    {
        public String Kategorie { get; set; }
        public List<ExtendedLehrmittel> ExtendedLehrmittel { get; set; }
    }
}
