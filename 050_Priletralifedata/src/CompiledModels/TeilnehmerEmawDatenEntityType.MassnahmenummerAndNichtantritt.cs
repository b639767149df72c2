/*
 * Builds the runtime model pieces that map three value objects of the TeilnehmerEmawDaten entity
 * onto columns of the EMAW.TeilnehmerEmawDaten table: the Massnahmenummer value nested inside the
 * Massnahme complex type, and two Ereignis values for a Nichtantritt rejection and confirmation.
 * Each Create first registers the complex property on the type it is handed, then adds scalar
 * properties to that property's ComplexType, giving each an explicit column name and no database
 * value generation. The nested type's table and schema annotations are the owner's, so every
 * scalar lands in the owner's row. Each Create returns the new property to its caller.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    public partial class TeilnehmerEmawDatenEntityType
    {
        public static partial class MassnahmeComplexProperty
        {
            /// <summary>
            /// Nested under MassnahmeComplexProperty because Massnahmenummer is a member of the
            /// Massnahme complex type rather than of the entity itself.
            /// </summary>
            public static class MassnahmenummerComplexProperty
            {
                /// <summary>
                /// The argument must be the complex type that was built for Massnahme; the entity
                /// type would attach Massnahmenummer at the wrong level.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The third argument is the complex type's name, formed from the path of
                    // property names and their types, so it stays distinct from other uses of MRF.
                    // propertyCount is sized for the four scalars added below and should be kept
                    // in step with them. DeclaredOnly means the reflection lookups find only
                    // members declared on MassnahmeTyp itself, not inherited ones.
                    var property = declaringType.AddComplexProperty(
                        "Massnahmenummer",
                        typeof(global::Priletra.life.data.ValueTypeClasses.MRF),
                        "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.Massnahme#MassnahmeTyp.Massnahmenummer#MRF",
                        typeof(global::Priletra.life.data.ValueTypeClasses.MRF),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetProperty("Massnahmenummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MassnahmeTyp).GetField("_massnahmenummer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 4);
                    // The scalars are added to the complex type, not the declaring type, which is
                    // why the complex property has to exist before any of them.
                    var nestedDeclaringType = property.ComplexType;
                    // No fieldInfo is passed for AANr, unlike the other three, so EF Core reaches
                    // this value through the property alone.
                    var aANr = nestedDeclaringType.AddProperty("AANr", typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetProperty("AANr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                    // The prefix keeps these columns apart from other columns in the shared table,
                    // so the MRF member AANr is stored as MassnahmeAANr.
                    aANr.AddAnnotation("Relational:ColumnName", "MassnahmeAANr");
                    // None means SQL Server does not create these values, for example through an
                    // identity column; the entity supplies them or they stay NULL.
                    aANr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    var jahr = nestedDeclaringType.AddProperty("Jahr", typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetProperty("Jahr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetField("_jahr", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                    jahr.AddAnnotation("Relational:ColumnName", "MassnahmeJahr");
                    jahr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    var lfdNr = nestedDeclaringType.AddProperty("LfdNr", typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetField("_lfdNr", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                    lfdNr.AddAnnotation("Relational:ColumnName", "MassnahmeLfdNr");
                    lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    var quelle = nestedDeclaringType.AddProperty("Quelle", typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetProperty("Quelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.MRF).GetField("_quelle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true);
                    quelle.AddAnnotation("Relational:ColumnName", "MassnahmeQuelle");
                    quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // Null function, query and view annotations leave the type mapped to the table
                    // alone.
                    nestedDeclaringType.AddAnnotation("Relational:FunctionName", null);
                    nestedDeclaringType.AddAnnotation("Relational:Schema", "EMAW");
                    nestedDeclaringType.AddAnnotation("Relational:SqlQuery", null);
                    // Same table and schema as the entity, so these columns sit in the entity's
                    // own row instead of a separate table.
                    nestedDeclaringType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                    nestedDeclaringType.AddAnnotation("Relational:ViewName", null);
                    nestedDeclaringType.AddAnnotation("Relational:ViewSchema", null);

                    // The caller receives the property, for example to keep a reference to it in
                    // the model.
                    return property;
                }
            }
        }
        /// <summary>
        /// Maps the NichtantrittAblehnung Ereignis directly on the entity, so Create takes the
        /// entity type itself.
        /// </summary>
        public static class NichtantrittAblehnungComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The field name is the hidden backing field of the auto-implemented
                // NichtantrittAblehnung property, so renaming that property changes this string as
                // well. propertyCount matches the three scalars added below.
                var property = declaringType.AddComplexProperty(
                    "NichtantrittAblehnung",
                    typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.NichtantrittAblehnung#Ereignis",
                    typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("NichtantrittAblehnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<NichtantrittAblehnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 3);
                var nestedDeclaringType = property.ComplexType;
                var datum = nestedDeclaringType.AddProperty("Datum", typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // Ereignis is mapped twice on this entity, so the column names carry the property
                // name: Datum here becomes NichtantrittAblehnungDatum, and in the confirmation it
                // becomes NichtantrittBestätigungDatum, which keeps the two apart in one row.
                datum.AddAnnotation("Relational:ColumnName", "NichtantrittAblehnungDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Erledigt is a non-nullable bool, unlike Datum and ID, so its column cannot hold
                // NULL. sentinel false marks the bool default as the value EF Core treats as not
                // set.
                var erledigt = nestedDeclaringType.AddProperty("Erledigt", typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "NichtantrittAblehnungErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ID is an optional Guid read through the property only, because no fieldInfo is
                // given.
                var iD = nestedDeclaringType.AddProperty("ID", typeof(Guid?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // With no prefix this would collide with the ID column of the other Ereignis
                // mapping, since both share one table.
                iD.AddAnnotation("Relational:ColumnName", "NichtantrittAblehnungID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // These match the Massnahmenummer type: table only, no function, query or view.
                nestedDeclaringType.AddAnnotation("Relational:FunctionName", null);
                nestedDeclaringType.AddAnnotation("Relational:Schema", "EMAW");
                nestedDeclaringType.AddAnnotation("Relational:SqlQuery", null);
                nestedDeclaringType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                nestedDeclaringType.AddAnnotation("Relational:ViewName", null);
                nestedDeclaringType.AddAnnotation("Relational:ViewSchema", null);

                // The caller gets back the complex property after all three scalars and the table
                // annotations have been attached.
                return property;
            }
        }
        /// <summary>
        /// Same shape as NichtantrittAblehnungComplexProperty, and the same Ereignis type, but
        /// attached to the NichtantrittBestätigung property with its own column prefix.
        /// </summary>
        public static class NichtantrittBestätigungComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Only the property name, the type path and the backing field differ from the
                // rejection mapping; a change to one Ereignis mapping will likely need the same
                // change in the other.
                var property = declaringType.AddComplexProperty(
                    "NichtantrittBestätigung",
                    typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten.NichtantrittBestätigung#Ereignis",
                    typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetProperty("NichtantrittBestätigung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerEmawDaten).GetField("<NichtantrittBestätigung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 3);
                var nestedDeclaringType = property.ComplexType;
                var datum = nestedDeclaringType.AddProperty("Datum", typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // An Ereignis date stored here lands in NichtantrittBestätigungDatum, which sits
                // next to NichtantrittAblehnungDatum in the same row.
                datum.AddAnnotation("Relational:ColumnName", "NichtantrittBestätigungDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // As in the rejection mapping, false serves as the sentinel and the column is
                // non-nullable.
                var erledigt = nestedDeclaringType.AddProperty("Erledigt", typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Prefixing keeps this flag separate from NichtantrittAblehnungErledigt.
                erledigt.AddAnnotation("Relational:ColumnName", "NichtantrittBestätigungErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var iD = nestedDeclaringType.AddProperty("ID", typeof(Guid?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // Here ID maps to NichtantrittBestätigungID, distinct from
                // NichtantrittAblehnungID.
                iD.AddAnnotation("Relational:ColumnName", "NichtantrittBestätigungID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                nestedDeclaringType.AddAnnotation("Relational:FunctionName", null);
                nestedDeclaringType.AddAnnotation("Relational:Schema", "EMAW");
                nestedDeclaringType.AddAnnotation("Relational:SqlQuery", null);
                // The shared table name keeps these three columns on the entity's row.
                nestedDeclaringType.AddAnnotation("Relational:TableName", "TeilnehmerEmawDaten");
                nestedDeclaringType.AddAnnotation("Relational:ViewName", null);
                nestedDeclaringType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to the caller like the other two mappings, complete with its scalars
                // and annotations.
                return property;
            }
        }
    }
}
