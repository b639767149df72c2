/*
 * Builds a flat, printable view of one attribute. The definition is fetched by field ID from
 * MerkmaleManager, its descriptive texts and data-type name are copied, and the stored entry
 * string is deserialized into a typed value. Five constructors take the link rows FilterfelderTn,
 * FilterfelderGruppen, FilterfelderKontakte and FilterfelderAufträge, or a bare definition. They
 * differ only in which ID feeds the lookup and which value lands in Id. The bare-definition
 * constructor has no entry, so its value is deserialized from null and EintragText is null.
 */
using System;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Printing.PrintModels
{
    public class AttributePrintModel : PrintModelBase
    {
        /// <summary>
        /// Id stays 0 here and in the FilterfelderGruppen constructor, because neither of them
        /// assigns it.
        /// </summary>
        public AttributePrintModel(FilterfelderTn item)
        {
            var def = MerkmaleManager.GetAttributeDefinition(item.FilterfeldID);

            Merkmal = def.Bezeichnung;
            MerkmalFeldname = def.Feldname;
            MerkmalKurzname = def.Kurzname;
            MerkmalNutzungshinweis = def.Nutzungshinweis;
            MerkmalInterneBemerkungen = def.InterneBemerkungen;

            // Link types and plain types are separate enums, chosen by DatentypIsLink; anything
            // other than true takes the plain branch. A stored Datentyp of 0 is read as 1, so it
            // prints the name of FilterfeldDatentyp member 1. A number with no enum member prints
            // as its digits.
            MerkmalDatentyp = def.DatentypIsLink == true ? ((FilterfeldDatentypLink)def.Datentyp).ToString() : ((FilterfeldDatentyp)(def.Datentyp == 0 ? 1 : def.Datentyp)).ToString();
            // Deserialize returns the typed value and reports its type through dataType. That type
            // is kept in EintragTyp so the print layer can format EintragWert, while the raw
            // string stays in EintragText.
            EintragWert = MerkmaleManager.Deserialize(def, item.Eintrag, out Type dataType);
            EintragTyp = dataType;
            EintragText = item.Eintrag;
        }

        public AttributePrintModel(FilterfelderGruppen item)
        {
            var def = MerkmaleManager.GetAttributeDefinition(item.FilterfeldID);

            Merkmal = def.Bezeichnung;
            MerkmalFeldname = def.Feldname;
            MerkmalKurzname = def.Kurzname;
            MerkmalNutzungshinweis = def.Nutzungshinweis;
            MerkmalInterneBemerkungen = def.InterneBemerkungen;

            MerkmalDatentyp = def.DatentypIsLink == true ? ((FilterfeldDatentypLink)def.Datentyp).ToString() : ((FilterfeldDatentyp)(def.Datentyp == 0 ? 1 : def.Datentyp)).ToString();
            EintragWert = MerkmaleManager.Deserialize(def, item.Eintrag, out Type dataType);
            EintragTyp = dataType;
            EintragText = item.Eintrag;
        }


        public AttributePrintModel(FilterfelderKontakte item)
        {
            var def = MerkmaleManager.GetAttributeDefinition(item.FilterfeldID);

            Merkmal = def.Bezeichnung;
            MerkmalFeldname = def.Feldname;
            MerkmalKurzname = def.Kurzname;
            MerkmalNutzungshinweis = def.Nutzungshinweis;
            MerkmalInterneBemerkungen = def.InterneBemerkungen;

            MerkmalDatentyp = def.DatentypIsLink == true ? ((FilterfeldDatentypLink)def.Datentyp).ToString() : ((FilterfeldDatentyp)(def.Datentyp == 0 ? 1 : def.Datentyp)).ToString();
            EintragWert = MerkmaleManager.Deserialize(def, item.Eintrag, out Type dataType);
            EintragTyp = dataType;
            EintragText = item.Eintrag;
            // Here Id carries the owning contact's ID, not the attribute's.
            Id = item.KontaktID;
        }

        public AttributePrintModel(FilterfelderAufträge item)
        {
            var def = MerkmaleManager.GetAttributeDefinition(item.FilterfeldID);

            Merkmal = def.Bezeichnung;
            MerkmalFeldname = def.Feldname;
            MerkmalKurzname = def.Kurzname;
            MerkmalNutzungshinweis = def.Nutzungshinweis;
            MerkmalInterneBemerkungen = def.InterneBemerkungen;

            MerkmalDatentyp = def.DatentypIsLink == true ? ((FilterfeldDatentypLink)def.Datentyp).ToString() : ((FilterfeldDatentyp)(def.Datentyp == 0 ? 1 : def.Datentyp)).ToString();
            EintragWert = MerkmaleManager.Deserialize(def, item.Eintrag, out Type dataType);
            EintragTyp = dataType;
            EintragText = item.Eintrag;
            // Here Id is the order's ID.
            Id = item.AuftragID;
        }

        /// <summary>
        /// Creates an entry from the definition alone; AuftragPrintModel and GruppePrintModel use
        /// it for filter fields that have no stored row.
        /// </summary>
        public AttributePrintModel(Filterfelder item)
        {
            var def = MerkmaleManager.GetAttributeDefinition(item.ID);

            Merkmal = def.Bezeichnung;
            // Without a stored Feldname, the Bezeichnung converted by AsVariableName is used
            // instead.
            MerkmalFeldname = def.Feldname ?? def.Bezeichnung.AsVariableName(false, false, true);
            MerkmalKurzname = def.Kurzname;
            MerkmalNutzungshinweis = def.Nutzungshinweis;
            MerkmalInterneBemerkungen = def.InterneBemerkungen;

            MerkmalDatentyp = def.DatentypIsLink == true ? ((FilterfeldDatentypLink)def.Datentyp).ToString() : ((FilterfeldDatentyp)(def.Datentyp == 0 ? 1 : def.Datentyp)).ToString();
            // Passing null yields whatever Deserialize produces for an absent entry, together with
            // its type.
            EintragWert = MerkmaleManager.Deserialize(def, null, out Type dataType);
            EintragTyp = dataType;
            EintragText = null;
            // Unlike the link-row constructors, Id is the attribute definition's own ID.
            Id = item.ID;
        }

        public int Id { get; set; }

        public string MerkmalDatentyp { get; set; }

        public string MerkmalInterneBemerkungen { get; set; }

        public string MerkmalNutzungshinweis { get; set; }

        public object EintragWert { get; set; }

        public Type EintragTyp { get; set; }

        public string EintragText { get; set; }


        public string MerkmalKurzname { get; set; }

        public string MerkmalFeldname { get; set; }

        public string Merkmal { get; set; }
    }
}
