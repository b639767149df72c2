/*
 * Builds the runtime EF Core metadata for three value-object members of the Rechnungen entity
 * (Firmenname, Anschrift and Leistungszeitraum) as complex properties whose scalar members are
 * stored as columns of the Rechnungen table in schema QCASH. Each nested static class has one
 * Create method. It attaches a complex property to the given RuntimeEntityType, adds the scalar
 * properties of its complex type with column names, lengths and save behaviour, then tags the
 * complex type with relational table annotations. The three methods share no state and do not
 * depend on each other's results. Members are found by reflection on public instance properties
 * and non-public instance fields, so renaming one makes its lookup return null.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class RechnungenEntityType
    {
        /// <summary>
        /// Maps Rechnungen.Firmenname, a FirmennameType value, to the two string columns
        /// FirmennameName1 and FirmennameName2.
        /// </summary>
        public static class FirmennameComplexProperty
        {
            /// <summary>
            /// Expects declaringType to be the runtime entity type for Rechnungen, because the
            /// property and its backing field are looked up on that CLR class.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The target type name joins the owning property path and the CLR type with '#',
                // tying this complex type to Rechnungen.Firmenname. PreferField makes EF read and
                // write the auto-property backing field instead of the accessors. The two false
                // arguments mark the complex property as not nullable and not a collection.
                // Snapshot tracking finds changes by comparing current values with stored
                // originals. propertyCount 2 matches the two AddProperty calls below.
                var firmenname = ((RuntimeTypeBase)declaringType).AddComplexProperty(
                    "Firmenname",
                    typeof(Priletra.life.data.ValueTypeClasses.FirmennameType),
                    "Priletra.life.data.EntityClasses.Rechnungen.Firmenname#FirmennameType",
                    typeof(Priletra.life.data.ValueTypeClasses.FirmennameType),
                    typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Firmenname", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Firmenname>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    false,
                    false,
                    ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2);

                // Name1 is a nullable string with no maxLength, so the model records no length
                // limit for it. EF accesses it through the private field _name1. Save as both
                // before- and after-save behaviour means the value is written on insert and on
                // update.
                var name1 = ((RuntimeTypeBase)firmenname.ComplexType).AddProperty(
                    "Name1",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.FirmennameType).GetProperty("Name1", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.FirmennameType).GetField("_name1", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save);
                // The column name carries the owner prefix, so Name1 lands in FirmennameName1
                // beside the entity's own columns in the same table.
                name1.AddAnnotation("Relational:ColumnName", "FirmennameName1");
                // None tells the SQL Server provider not to use identity or a sequence here, so
                // the stored value is whatever the entity holds.
                name1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Name2 is set up exactly like Name1, but accessed through the field _name2.
                var name2 = ((RuntimeTypeBase)firmenname.ComplexType).AddProperty(
                    "Name2",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.FirmennameType).GetProperty("Name2", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.FirmennameType).GetField("_name2", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save);
                // Name2 is stored in column FirmennameName2.
                name2.AddAnnotation("Relational:ColumnName", "FirmennameName2");
                name2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                ((RuntimeAnnotatableBase)firmenname.ComplexType).AddAnnotation("Relational:FunctionName", null);
                ((RuntimeAnnotatableBase)firmenname.ComplexType).AddAnnotation("Relational:Schema", "QCASH");
                ((RuntimeAnnotatableBase)firmenname.ComplexType).AddAnnotation("Relational:SqlQuery", null);
                ((RuntimeAnnotatableBase)firmenname.ComplexType).AddAnnotation("Relational:TableName", "Rechnungen");
                ((RuntimeAnnotatableBase)firmenname.ComplexType).AddAnnotation("Relational:ViewName", null);
                ((RuntimeAnnotatableBase)firmenname.ComplexType).AddAnnotation("Relational:ViewSchema", null);

                // The complex type now carries table Rechnungen in schema QCASH and null function,
                // SQL query and view entries, so its columns map to that table only. It is
                // returned for the caller to keep.
                return firmenname;
            }
        }

        /// <summary>
        /// Maps Rechnungen.Anschrift, an AdressenType value, to six Anschrift-prefixed nullable
        /// string columns, each with its own length limit.
        /// </summary>
        public static class AnschriftComplexProperty
        {
            /// <summary>
            /// Follows the same steps as FirmennameComplexProperty.Create: add the complex
            /// property, add its members, annotate the complex type, return it.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The arguments mirror Firmenname: field access preferred, not nullable, not a
                // collection, snapshot tracking. propertyCount 6 matches the six AddProperty calls
                // below.
                var anschrift = ((RuntimeTypeBase)declaringType).AddComplexProperty(
                    "Anschrift",
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType),
                    "Priletra.life.data.EntityClasses.Rechnungen.Anschrift#AdressenType",
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType),
                    typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Anschrift", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Anschrift>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    false,
                    false,
                    ChangeTrackingStrategy.Snapshot,
                    propertyCount: 6);

                // maxLength 16 records the column's length limit. A house number such as "12a" (3
                // characters) fits, but a 17-character value exceeds it.
                var aNrhausNr = ((RuntimeTypeBase)anschrift.ComplexType).AddProperty(
                    "HausNr",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("HausNr", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_hausNr", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 16);
                // HausNr is stored in AnschriftHausNr.
                aNrhausNr.AddAnnotation("Relational:ColumnName", "AnschriftHausNr");
                aNrhausNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Ort allows up to 100 characters and is accessed through field _ort.
                var aOrt = ((RuntimeTypeBase)anschrift.ComplexType).AddProperty(
                    "Ort",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Ort", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_ort", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 100);
                // Ort is stored in AnschriftOrt.
                aOrt.AddAnnotation("Relational:ColumnName", "AnschriftOrt");
                aOrt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Plz is limited to 15 characters and kept as a string, so leading zeros and
                // letters are preserved.
                var aPlz = ((RuntimeTypeBase)anschrift.ComplexType).AddProperty(
                    "Plz",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Plz", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_plz", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 15);
                // Plz is stored in AnschriftPlz.
                aPlz.AddAnnotation("Relational:ColumnName", "AnschriftPlz");
                aPlz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Postfach is limited to 20 characters, accessed through field _postfach.
                var aPostfach = ((RuntimeTypeBase)anschrift.ComplexType).AddProperty(
                    "Postfach",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Postfach", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_postfach", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 20);
                // Postfach is stored in AnschriftPostfach.
                aPostfach.AddAnnotation("Relational:ColumnName", "AnschriftPostfach");
                aPostfach.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The CLR property and field are spelled with ß ("Straße", "_straße"), and
                // reflection needs that exact spelling to find them. The limit is 200 characters.
                var aStrasse = ((RuntimeTypeBase)anschrift.ComplexType).AddProperty(
                    "Straße",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Straße", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_straße", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 200);
                // The column name writes "ss" instead of ß, so the database column
                // AnschriftStrasse differs in spelling from the property Straße.
                aStrasse.AddAnnotation("Relational:ColumnName", "AnschriftStrasse");
                aStrasse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Zustellzusatz also allows up to 200 characters, accessed through field
                // _zustellzusatz.
                var aZustellzusatz = ((RuntimeTypeBase)anschrift.ComplexType).AddProperty(
                    "Zustellzusatz",
                    typeof(string),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Zustellzusatz", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_zustellzusatz", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 200);
                // Zustellzusatz is stored in AnschriftZustellzusatz.
                aZustellzusatz.AddAnnotation("Relational:ColumnName", "AnschriftZustellzusatz");
                aZustellzusatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                ((RuntimeAnnotatableBase)anschrift.ComplexType).AddAnnotation("Relational:FunctionName", null);
                ((RuntimeAnnotatableBase)anschrift.ComplexType).AddAnnotation("Relational:Schema", "QCASH");
                ((RuntimeAnnotatableBase)anschrift.ComplexType).AddAnnotation("Relational:SqlQuery", null);
                ((RuntimeAnnotatableBase)anschrift.ComplexType).AddAnnotation("Relational:TableName", "Rechnungen");
                ((RuntimeAnnotatableBase)anschrift.ComplexType).AddAnnotation("Relational:ViewName", null);
                ((RuntimeAnnotatableBase)anschrift.ComplexType).AddAnnotation("Relational:ViewSchema", null);

                // Returns the Anschrift complex property after its type has been annotated with
                // the same Rechnungen table and QCASH schema as Firmenname.
                return anschrift;
            }
        }

        /// <summary>
        /// Maps Rechnungen.Leistungszeitraum, a ZeitraumType value, to two nullable DateTime
        /// columns for the start and end of the period.
        /// </summary>
        public static class LeistungszeitraumComplexProperty
        {
            /// <summary>
            /// Same sequence as the other Create methods. Only the member types (DateTime? instead
            /// of string) and the column names differ.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The arguments mirror the other complex properties. propertyCount 2 matches the
                // Bis and Von properties added below.
                var leistungszeitraum = ((RuntimeTypeBase)declaringType).AddComplexProperty(
                    "Leistungszeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Rechnungen.Leistungszeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Leistungszeitraum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Leistungszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    false,
                    false,
                    ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2);

                // Bis is a DateTime? read and written through the field named "bis". Because it is
                // nullable, a period with no end date is stored as NULL.
                var lzBis = ((RuntimeTypeBase)leistungszeitraum.ComplexType).AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save);
                // The end date goes to column DatumLieferung, not a Leistungszeitraum-prefixed
                // name. Reading or setting Leistungszeitraum.Bis therefore uses DatumLieferung.
                lzBis.AddAnnotation("Relational:ColumnName", "DatumLieferung");
                lzBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von is configured like Bis and accessed through the field named "von".
                var lzVon = ((RuntimeTypeBase)leistungszeitraum.ComplexType).AddProperty(
                    "Von",
                    typeof(DateTime?),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save);
                // The start date uses the prefixed column LeistungszeitraumVon, so the two ends of
                // the period have differently patterned column names.
                lzVon.AddAnnotation("Relational:ColumnName", "LeistungszeitraumVon");
                lzVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                ((RuntimeAnnotatableBase)leistungszeitraum.ComplexType).AddAnnotation("Relational:FunctionName", null);
                ((RuntimeAnnotatableBase)leistungszeitraum.ComplexType).AddAnnotation("Relational:Schema", "QCASH");
                ((RuntimeAnnotatableBase)leistungszeitraum.ComplexType).AddAnnotation("Relational:SqlQuery", null);
                ((RuntimeAnnotatableBase)leistungszeitraum.ComplexType).AddAnnotation("Relational:TableName", "Rechnungen");
                ((RuntimeAnnotatableBase)leistungszeitraum.ComplexType).AddAnnotation("Relational:ViewName", null);
                ((RuntimeAnnotatableBase)leistungszeitraum.ComplexType).AddAnnotation("Relational:ViewSchema", null);

                // Returns the Leistungszeitraum complex property, whose type carries the
                // Rechnungen table and QCASH schema annotations.
                return leistungszeitraum;
            }
        }
    }
}
