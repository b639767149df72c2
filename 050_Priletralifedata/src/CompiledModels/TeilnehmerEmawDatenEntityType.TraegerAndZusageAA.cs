/*
 * Builds, for the EF Core runtime model, the mapping of three nested value objects of
 * TeilnehmerEmawDaten onto columns of the entity's own table, EMAW.TeilnehmerEmawDaten. Each
 * Create method first adds a complex property to the declaring type it is handed. It then adds
 * that complex type's scalar properties, gives each one a flattened column name and no value
 * generation, and finally ties the complex type to the same table, with no view, function or SQL
 * query. The Bezeichnung and Traegernummer builders take the RuntimeComplexType of TraegerTyp, so
 * the Traeger complex property must exist before they run, while ZusageAA attaches straight to the
 * entity type.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        public static partial class TraegerComplexProperty
        {
            /// <summary>
            /// Maps TraegerTyp.Bezeichnung, a BezeichnungTyp with two string parts, into columns
            /// prefixed with TraegerBezeichnung.
            /// </summary>
            public static class BezeichnungComplexProperty
            {
                /// <summary>
                /// declaringType has to be the complex type built for TraegerTyp, because the
                /// property and field are looked up on TraegerTyp and the target type name nests
                /// under Traeger#TraegerTyp.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                  // PreferField makes EF read and write the private _bezeichnung field instead of
                  // going through the property setter. propertyCount 2 matches the Name and Zusatz
                  // properties added below, so keep it in step when adding or removing one.
                  var runtimeProperty = declaringType.AddComplexProperty(
                      "Bezeichnung",
                      clrType: typeof(BezeichnungTyp),
                      targetTypeName: "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Traeger#TraegerTyp.Bezeichnung#BezeichnungTyp",
                      targetType: typeof(BezeichnungTyp),
                      propertyInfo: typeof(TraegerTyp).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      fieldInfo: typeof(TraegerTyp).GetField("_bezeichnung", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      propertyCount: 2);
                  // Name is an optional string of at most 64 characters, so under SQL Server its
                  // column can be sized as nvarchar(64) rather than nvarchar(max).
                  var runtimeProperty0 = runtimeProperty.ComplexType.AddProperty(
                      "Name",
                      clrType: typeof(string),
                      propertyInfo: typeof(BezeichnungTyp).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      fieldInfo: typeof(BezeichnungTyp).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      nullable: true,
                      maxLength: 64);
                  // Column names spell out the whole path, so Traeger, Bezeichnung and Name give
                  // TraegerBezeichnungName, and columns of different nested objects in the one
                  // table don't collide.
                  runtimeProperty0.AddAnnotation("Relational:ColumnName", "TraegerBezeichnungName");
                  // None keeps SQL Server from treating the column as an identity or otherwise
                  // generated column, so its values come only from the object.
                  runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                  // Zusatz follows the same scheme as Name: optional, at most 64 characters, and
                  // read through its private field _zusatz.
                  var runtimeProperty2 = runtimeProperty.ComplexType.AddProperty(
                      "Zusatz",
                      clrType: typeof(string),
                      propertyInfo: typeof(BezeichnungTyp).GetProperty("Zusatz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      fieldInfo: typeof(BezeichnungTyp).GetField("_zusatz", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      nullable: true,
                      maxLength: 64);
                  runtimeProperty2.AddAnnotation("Relational:ColumnName", "TraegerBezeichnungZusatz");
                  runtimeProperty2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                  // These annotations place the complex type in the owning entity's table in
                  // schema EMAW. The null function, query, view and view-schema entries state that
                  // it maps to none of those.
                  runtimeProperty.ComplexType.AddAnnotation("Relational:FunctionName", null);
                  runtimeProperty.ComplexType.AddAnnotation("Relational:Schema", "EMAW");
                  runtimeProperty.ComplexType.AddAnnotation("Relational:SqlQuery", null);
                  runtimeProperty.ComplexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                  runtimeProperty.ComplexType.AddAnnotation("Relational:ViewName", null);
                  runtimeProperty.ComplexType.AddAnnotation("Relational:ViewSchema", null);

                  return runtimeProperty;
                }
            }

            /// <summary>
            /// Maps TraegerTyp.Traegernummer, a TRF with three optional integers, into columns
            /// prefixed with TraegerTraegernummer.
            /// </summary>
            public static class TraegernummerComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                  // propertyCount 3 covers AANr, LfdNr and Quelle, which are added next.
                  var runtimeProperty = declaringType.AddComplexProperty(
                      "Traegernummer",
                      clrType: typeof(TRF),
                      targetTypeName: "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Traeger#TraegerTyp.Traegernummer#TRF",
                      targetType: typeof(TRF),
                      propertyInfo: typeof(TraegerTyp).GetProperty("Traegernummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      fieldInfo: typeof(TraegerTyp).GetField("_traegernummer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      propertyCount: 3);
                  // AANr is given a property but no fieldInfo, so unlike its two siblings it is
                  // reached through the property itself.
                  var runtimeProperty0 = runtimeProperty.ComplexType.AddProperty(
                      "AANr",
                      clrType: typeof(int?),
                      propertyInfo: typeof(TRF).GetProperty("AANr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      nullable: true);
                  // For example, Traeger, Traegernummer and AANr join into
                  // TraegerTraegernummerAANr.
                  runtimeProperty0.AddAnnotation("Relational:ColumnName", "TraegerTraegernummerAANr");
                  runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                  // LfdNr and Quelle are read through their private fields _lfdNr and _quelle. All
                  // three integers are nullable, so an unset value is stored as NULL.
                  var runtimeProperty2 = runtimeProperty.ComplexType.AddProperty(
                      "LfdNr",
                      clrType: typeof(int?),
                      propertyInfo: typeof(TRF).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      fieldInfo: typeof(TRF).GetField("_lfdNr", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      nullable: true);
                  runtimeProperty2.AddAnnotation("Relational:ColumnName", "TraegerTraegernummerLfdNr");
                  runtimeProperty2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                  var runtimeProperty4 = runtimeProperty.ComplexType.AddProperty(
                      "Quelle",
                      clrType: typeof(int?),
                      propertyInfo: typeof(TRF).GetProperty("Quelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                      fieldInfo: typeof(TRF).GetField("_quelle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                      propertyAccessMode: PropertyAccessMode.PreferField,
                      nullable: true);
                  runtimeProperty4.AddAnnotation("Relational:ColumnName", "TraegerTraegernummerQuelle");
                  runtimeProperty4.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                  // This uses the same table placement as Bezeichnung: EMAW.TeilnehmerEmawDaten,
                  // with no view or function.
                  runtimeProperty.ComplexType.AddAnnotation("Relational:FunctionName", null);
                  runtimeProperty.ComplexType.AddAnnotation("Relational:Schema", "EMAW");
                  runtimeProperty.ComplexType.AddAnnotation("Relational:SqlQuery", null);
                  runtimeProperty.ComplexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                  runtimeProperty.ComplexType.AddAnnotation("Relational:ViewName", null);
                  runtimeProperty.ComplexType.AddAnnotation("Relational:ViewSchema", null);

                  return runtimeProperty;
                }
            }
        }

        /// <summary>
        /// Maps the ZusageAA property of TeilnehmerEmawDaten, an Ereignis, into three columns
        /// prefixed with ZusageAA. It hangs directly off the entity, not off Traeger.
        /// </summary>
        public static class ZusageAAComplexProperty
        {
            /// <summary>
            /// declaringType is the entity type itself, so this method does not depend on the
            /// Traeger complex property having been built.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // ZusageAA is an auto-property, so its field is the hidden backing field that C#
                // names <ZusageAA>k__BackingField, and PreferField uses that field.
                var runtimeProperty = declaringType.AddComplexProperty(
                    "ZusageAA",
                    clrType: typeof(Ereignis),
                    targetTypeName: "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.ZusageAA#Ereignis",
                    targetType: typeof(Ereignis),
                    propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("ZusageAA", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<ZusageAA>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 3);
                // Datum is an optional date; a null DateTime? is stored as NULL in ZusageAADatum.
                var runtimeProperty0 = runtimeProperty.ComplexType.AddProperty(
                    "Datum",
                    clrType: typeof(DateTime?),
                    propertyInfo: typeof(Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                runtimeProperty0.AddAnnotation("Relational:ColumnName", "ZusageAADatum");
                runtimeProperty0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Erledigt is the only property here that is not nullable, so its column always
                // needs a value. sentinel false tells EF to treat false, which is also the default
                // for bool, as the unset value.
                var runtimeProperty2 = runtimeProperty.ComplexType.AddProperty(
                    "Erledigt",
                    clrType: typeof(bool),
                    propertyInfo: typeof(Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                runtimeProperty2.AddAnnotation("Relational:ColumnName", "ZusageAAErledigt");
                runtimeProperty2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Like AANr, ID has no fieldInfo and is accessed through its property. A null
                // Guid? becomes NULL in ZusageAAID, and strategy None means the database is not
                // asked to generate it.
                var runtimeProperty4 = runtimeProperty.ComplexType.AddProperty(
                    "ID",
                    clrType: typeof(Guid?),
                    propertyInfo: typeof(Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                runtimeProperty4.AddAnnotation("Relational:ColumnName", "ZusageAAID");
                runtimeProperty4.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Places the Ereignis columns in the entity's own table, EMAW.TeilnehmerEmawDaten,
                // with no view, function or SQL query.
                runtimeProperty.ComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeProperty.ComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeProperty.ComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeProperty.ComplexType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                runtimeProperty.ComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeProperty.ComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller receives the complex property with its three scalar properties and
                // all annotations already attached.
                return runtimeProperty;
            }
        }
    }
}
