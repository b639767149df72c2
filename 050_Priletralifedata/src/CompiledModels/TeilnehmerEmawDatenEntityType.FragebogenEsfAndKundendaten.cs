/*
 * Builds Entity Framework Core runtime metadata for two complex properties of the
 * TeilnehmerEmawDaten entity: FragebogenEsf of type Ereignis and Kundendaten of type KundeTyp.
 * Each Create method takes the already existing entity type, attaches the complex property, adds
 * its scalar members with reflection handles for property and field, and then annotates the
 * members and the complex type. The annotations map every member to a prefixed column in the
 * owning table EMAW.TeilnehmerEmawDaten, so the complex values are stored inline in the entity's
 * row.
 */
using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels;

public partial class TeilnehmerEmawDatenEntityType
{
    /// <summary>
    /// Describes how an Ereignis value is stored inside a TeilnehmerEmawDaten row.
    /// </summary>
    public static class FragebogenEsfComplexProperty
    {
        /// <summary>
        /// declaringType must be the runtime entity type for TeilnehmerEmawDaten, because the
        /// reflection lookups below resolve members on that class.
        /// </summary>
        public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
        {
            // The backing field is looked up by its auto-property name. If FragebogenEsf stops
            // being an auto-property, GetField returns null. propertyCount: 3 matches the three
            // AddProperty calls that follow.
            var fragebogenEsf = declaringType.AddComplexProperty("FragebogenEsf", typeof(Ereignis), "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.FragebogenEsf#Ereignis", typeof(Ereignis), typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("FragebogenEsf", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<FragebogenEsf>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, propertyCount: 3);
            // The members are added to the nested complex type, not to the entity type itself.
            var valueTypeClassesEreignis = fragebogenEsf.ComplexType;
            // PreferField makes EF read and write _datum directly, so any logic in the Datum
            // setter is bypassed when rows are loaded. If _datum is renamed, the lookup yields
            // null.
            var datum = valueTypeClassesEreignis.AddProperty("Datum", typeof(DateTime?), typeof(Ereignis).GetProperty("Datum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(Ereignis).GetField("_datum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true);
            // The FragebogenEsf prefix keeps this column distinct from columns of other
            // Ereignis-typed properties stored in the same table.
            datum.AddAnnotation("Relational:ColumnName", "FragebogenEsfDatum");
            // None stops SQL Server from generating values for this column through identity or
            // similar strategies, so the application supplies every value.
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Erledigt is a non-nullable bool, so the sentinel false is the value EF treats as
            // unset.
            var erledigt = valueTypeClassesEreignis.AddProperty("Erledigt", typeof(bool), typeof(Ereignis).GetProperty("Erledigt", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(Ereignis).GetField("_erledigt", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, sentinel: false);
            erledigt.AddAnnotation("Relational:ColumnName", "FragebogenEsfErledigt");
            erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // No field is passed for ID, so EF has to go through the public ID property even
            // though PreferField is requested.
            var iD = valueTypeClassesEreignis.AddProperty("ID", typeof(Guid?), typeof(Ereignis).GetProperty("ID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), null, PropertyAccessMode.PreferField, nullable: true);
            iD.AddAnnotation("Relational:ColumnName", "FragebogenEsfID");
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Null function, query and view annotations leave the complex type mapped only to the
            // table set below.
            valueTypeClassesEreignis.AddAnnotation("Relational:FunctionName", null);
            // The schema and table must match the entity's own mapping, because the columns live
            // in the entity's row.
            valueTypeClassesEreignis.AddAnnotation("Relational:Schema", "EMAW");
            valueTypeClassesEreignis.AddAnnotation("Relational:SqlQuery", null);
            valueTypeClassesEreignis.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
            valueTypeClassesEreignis.AddAnnotation("Relational:ViewName", null);
            valueTypeClassesEreignis.AddAnnotation("Relational:ViewSchema", null);
            return fragebogenEsf;
        }
    }

    /// <summary>
    /// Describes how a KundeTyp value is stored inline in a TeilnehmerEmawDaten row, following the
    /// same steps as FragebogenEsfComplexProperty.
    /// </summary>
    public static class KundendatenComplexProperty
    {
        /// <summary>
        /// Returns the complex property after all six members and the table mapping are in place.
        /// </summary>
        public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
        {
            // propertyCount: 6 equals the number of AddProperty calls below. Adding or removing a
            // member means changing this count as well.
            var kundendaten = declaringType.AddComplexProperty("Kundendaten", typeof(KundeTyp), "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Kundendaten#KundeTyp", typeof(KundeTyp), typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("Kundendaten", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<Kundendaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, propertyCount: 6);
            var valueTypeClassesKundeTyp = kundendaten.ComplexType;
            // maxLength: 3 limits Arbeitsamtsnummer to at most three characters in the model.
            // Kundennummer allows 10, and Name and Vorname allow 64 each.
            var arbeitsamtsnummer = valueTypeClassesKundeTyp.AddProperty("Arbeitsamtsnummer", typeof(string), typeof(KundeTyp).GetProperty("Arbeitsamtsnummer", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(KundeTyp).GetField("_arbeitsamtsnummer", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true, maxLength: 3);
            arbeitsamtsnummer.AddAnnotation("Relational:ColumnName", "KundendatenArbeitsamtsnummer");
            arbeitsamtsnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // CoSachID is a nullable Guid. A missing value is stored as NULL rather than as
            // Guid.Empty.
            var coSachID = valueTypeClassesKundeTyp.AddProperty("CoSachID", typeof(Guid?), typeof(KundeTyp).GetProperty("CoSachID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(KundeTyp).GetField("_coSachID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true);
            coSachID.AddAnnotation("Relational:ColumnName", "KundendatenCoSachID");
            coSachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Geschlecht is kept as a nullable int with no conversion registered here, so the raw
            // number is stored.
            var geschlecht = valueTypeClassesKundeTyp.AddProperty("Geschlecht", typeof(int?), typeof(KundeTyp).GetProperty("Geschlecht", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(KundeTyp).GetField("_geschlecht", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true);
            geschlecht.AddAnnotation("Relational:ColumnName", "KundendatenGeschlecht");
            geschlecht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Kundennummer is held as a string, so leading zeros survive storage.
            var kundennummer = valueTypeClassesKundeTyp.AddProperty("Kundennummer", typeof(string), typeof(KundeTyp).GetProperty("Kundennummer", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(KundeTyp).GetField("_kundennummer", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true, maxLength: 10);
            kundennummer.AddAnnotation("Relational:ColumnName", "KundendatenKundennummer");
            kundennummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var name = valueTypeClassesKundeTyp.AddProperty("Name", typeof(string), typeof(KundeTyp).GetProperty("Name", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(KundeTyp).GetField("_name", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true, maxLength: 64);
            name.AddAnnotation("Relational:ColumnName", "KundendatenName");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var vorname = valueTypeClassesKundeTyp.AddProperty("Vorname", typeof(string), typeof(KundeTyp).GetProperty("Vorname", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public), typeof(KundeTyp).GetField("_vorname", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic), PropertyAccessMode.PreferField, nullable: true, maxLength: 64);
            vorname.AddAnnotation("Relational:ColumnName", "KundendatenVorname");
            vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // As with Ereignis, these annotations tie KundeTyp to the EMAW.TeilnehmerEmawDaten
            // table and to no view, function or SQL query.
            valueTypeClassesKundeTyp.AddAnnotation("Relational:FunctionName", null);
            valueTypeClassesKundeTyp.AddAnnotation("Relational:Schema", "EMAW");
            valueTypeClassesKundeTyp.AddAnnotation("Relational:SqlQuery", null);
            valueTypeClassesKundeTyp.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
            valueTypeClassesKundeTyp.AddAnnotation("Relational:ViewName", null);
            valueTypeClassesKundeTyp.AddAnnotation("Relational:ViewSchema", null);
            // The caller receives the finished complex property, whose ComplexType holds all the
            // members added above.
            return kundendaten;
        }
    }
}
