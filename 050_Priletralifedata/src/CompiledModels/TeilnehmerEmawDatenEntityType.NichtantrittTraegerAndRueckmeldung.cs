/*
 * Builds Entity Framework Core runtime metadata for three complex properties of the
 * TeilnehmerEmawDaten entity. Each Create method takes the entity's RuntimeEntityType and returns
 * the complex property it adds. NichtantrittTräger and RueckmeldungKontakt both use the Ereignis
 * type with Datum, Erledigt and ID members. Their columns take the property name as a prefix, so
 * both can share one row. Traeger uses TraegerTyp: it adds one scalar itself, then passes its
 * complex type to two nested Create methods. All three complex types map to the
 * TeilnehmerEmawDaten table in the EMAW schema.
 */
using System;
using System.Reflection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        /// <summary>
        /// Describes how the NichtantrittTräger value of an entity is flattened into columns of the
        /// owning entity's table.
        /// </summary>
        public static class NichtantrittTrägerComplexProperty
        {
            /// <summary>
            /// Adds the complex property, fills its complex type with three scalar properties and
            /// relational annotations, then returns the property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name ending in "#Ereignis" keeps this complex type apart from the
                // RueckmeldungKontakt one, although both use the CLR type Ereignis. The field is
                // the backing field C# creates for an auto-property, and PreferField makes EF Core
                // read and write that field instead of the property. propertyCount 3 matches the
                // three AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "NichtantrittTräger",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.NichtantrittTräger#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("NichtantrittTräger", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<NichtantrittTräger>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    propertyCount: 3);

                // The scalar members below are added to this complex type, not to the entity type
                // itself.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Datum is accessed through the private _datum field and allows null, so an event
                // without a date is stored as a NULL column value.
                var runtimeProperty = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(System.Nullable<DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                // The prefix separates this column from RueckmeldungKontaktDatum in the same
                // table; the bare member name Datum would clash between the two events.
                runtimeProperty.AddAnnotation("Relational:ColumnName", "NichtantrittTrägerDatum");
                // With strategy None the database produces no value here; whatever the object
                // holds is saved.
                runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Erledigt is a non-nullable bool, and sentinel false marks the CLR default as the
                // value EF Core treats as not set.
                var runtimeProperty0 = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: false);
                // Stored as NichtantrittTrägerErledigt, again prefixed to avoid clashing with the
                // Erledigt column of the other event.
                runtimeProperty0.AddAnnotation("Relational:ColumnName", "NichtantrittTrägerErledigt");
                runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No backing field is passed for ID, so EF Core reaches the value through the ID
                // property itself despite PreferField.
                var runtimeProperty1 = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(System.Nullable<Guid>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    null,
                    PropertyAccessMode.PreferField,
                    nullable: true);
                runtimeProperty1.AddAnnotation("Relational:ColumnName", "NichtantrittTrägerID");
                runtimeProperty1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Together with the table name, the null function, query and view annotations map
                // this complex type only to the table TeilnehmerEmawDaten in schema EMAW, the
                // owning entity's table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller receives the fully populated complex property.
                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Same layout as NichtantrittTräger, but for the RueckmeldungKontakt event, with every
        /// column prefixed RueckmeldungKontakt.
        /// </summary>
        public static class RueckmeldungKontaktComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The "#Ereignis" name is tied to the RueckmeldungKontakt path, so this second
                // Ereignis complex type stays a separate model element.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "RueckmeldungKontakt",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.RueckmeldungKontakt#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("RueckmeldungKontakt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<RueckmeldungKontakt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    propertyCount: 3);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                var runtimeProperty = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(System.Nullable<DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                // For example, Datum of this event goes to RueckmeldungKontaktDatum, while the
                // same member of NichtantrittTräger goes to NichtantrittTrägerDatum.
                runtimeProperty.AddAnnotation("Relational:ColumnName", "RueckmeldungKontaktDatum");
                runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with sentinel false, stored as RueckmeldungKontaktErledigt.
                var runtimeProperty0 = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: false);
                runtimeProperty0.AddAnnotation("Relational:ColumnName", "RueckmeldungKontaktErledigt");
                runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // As for NichtantrittTräger, ID has no field given and is read and written through
                // its property.
                var runtimeProperty1 = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(System.Nullable<Guid>),
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    null,
                    PropertyAccessMode.PreferField,
                    nullable: true);
                runtimeProperty1.AddAnnotation("Relational:ColumnName", "RueckmeldungKontaktID");
                runtimeProperty1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Maps this complex type to the owning entity's table, with no function, query or
                // view mapping.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        public static partial class TraegerComplexProperty
        {
            /// <summary>
            /// Builds the Traeger complex property from one scalar of its own plus two nested
            /// complex properties, added in that order.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 1 counts CoSachID. complexPropertyCount 2 counts the Bezeichnung
                // and Traegernummer complex properties added by the nested Create calls.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Traeger",
                    typeof(TraegerTyp),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Traeger#TraegerTyp",
                    typeof(TraegerTyp),
                    typeof(TeilnehmerEmawDaten).GetProperty("Traeger", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TeilnehmerEmawDaten).GetField("<Traeger>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    propertyCount: 1,
                    complexPropertyCount: 2);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // CoSachID is a nullable Guid accessed through the _coSachID field, so a missing
                // value is stored as NULL.
                var runtimeProperty = runtimeComplexType.AddProperty(
                    "CoSachID",
                    typeof(System.Nullable<Guid>),
                    typeof(TraegerTyp).GetProperty("CoSachID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(TraegerTyp).GetField("_coSachID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                // The Traeger prefix gives the column name TraegerCoSachID.
                runtimeProperty.AddAnnotation("Relational:ColumnName", "TraegerCoSachID");
                runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The nested builders receive Traeger's complex type, not the entity type, so
                // their members nest beneath Traeger.
                TeilnehmerEmawDatenEntityType.TraegerComplexProperty.BezeichnungComplexProperty.Create(runtimeComplexType);
                TeilnehmerEmawDatenEntityType.TraegerComplexProperty.TraegernummerComplexProperty.Create(runtimeComplexType);

                // The table annotations are set on Traeger's own complex type after the nested
                // properties are added.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller receives Traeger with its scalar and both nested complex properties
                // attached.
                return runtimeComplexProperty;
            }
        }
    }
}
