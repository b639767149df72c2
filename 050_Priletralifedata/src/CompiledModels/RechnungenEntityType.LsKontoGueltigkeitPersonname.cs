/*
 * Builds read-only model metadata for two complex properties of the Rechnungen entity: Gültigkeit,
 * which sits inside the LsKonto complex property, and Personname, which sits directly on the
 * entity. Each Create method registers the complex property, then adds its scalar properties with
 * column names, and finally tags the complex type with the same schema and table as the entity. As
 * a result, the values are stored as extra columns in the entity's own row in QCASH.Rechnungen.
 * The caller must already have created the declaring type and must attach the returned property to
 * it.
 */
using System;
using System.Reflection;
using System.Security.Principal;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    public partial class RechnungenEntityType
    {
        public static partial class LsKontoComplexProperty
        {
            /// <summary>
            /// Nested inside LsKontoComplexProperty because Gültigkeit is a member of the LsKonto
            /// complex type, not of the entity itself.
            /// </summary>
            public static class GültigkeitComplexProperty
            {
                /// <summary>
                /// The declaringType parameter is the LsKonto complex type, so this must run after
                /// that type has been created.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The type name encodes the path from the entity (LsKonto, then Gültigkeit),
                    // so this use of ZeitraumType gets its own complex type. The propertyCount of
                    // 2 matches the two AddProperty calls below. PreferField makes the runtime
                    // read and write _gültigkeit rather than the property, and DeclaredOnly means
                    // the field must be declared on BankkontoType itself.
                    var gültigkeit = declaringType.AddComplexProperty("Gültigkeit", typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType), "Priletra.life.data.EntityClasses.Rechnungen.LsKonto#BankkontoType.Gültigkeit#ZeitraumType", typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType), typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetProperty("Gültigkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.BankkontoType).GetField("_gültigkeit", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, propertyCount: 2);
                    // All the scalar properties and table annotations below go on this complex
                    // type, not on the complex property.
                    var gültigkeitType = gültigkeit.ComplexType;
                    // Bis is a nullable DateTime, so a missing end date is stored as NULL. It is
                    // read through the field named bis.
                    var gültigkeitBis = ((RuntimeTypeBase)gültigkeitType).AddProperty("Bis", typeof(Nullable<DateTime>), typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true);
                    // The column name is flattened with the full path prefix, so this value lands
                    // in the LsKontoGültigkeitBis column of the entity row.
                    gültigkeitBis.AddAnnotation("Relational:ColumnName", "LsKontoGültigkeitBis");
                    // None tells the SQL Server provider not to generate values for this column on
                    // insert.
                    gültigkeitBis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // Von mirrors Bis: it is nullable, read through the field named von, and
                    // mapped to the LsKontoGültigkeitVon column.
                    var gültigkeitVon = ((RuntimeTypeBase)gültigkeitType).AddProperty("Von", typeof(Nullable<DateTime>), typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true);
                    gültigkeitVon.AddAnnotation("Relational:ColumnName", "LsKontoGültigkeitVon");
                    gültigkeitVon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // The null function, query and view annotations, together with the schema and
                    // table set here, leave the type mapped only to the QCASH.Rechnungen table.
                    gültigkeitType.AddAnnotation("Relational:FunctionName", null);
                    gültigkeitType.AddAnnotation("Relational:Schema", "QCASH");
                    gültigkeitType.AddAnnotation("Relational:SqlQuery", null);
                    gültigkeitType.AddAnnotation("Relational:TableName", "Rechnungen");
                    gültigkeitType.AddAnnotation("Relational:ViewName", null);
                    gültigkeitType.AddAnnotation("Relational:ViewSchema", null);

                    // The caller receives the property so it can continue wiring the model around
                    // it.
                    return gültigkeit;
                }
            }
        }
        /// <summary>
        /// Unlike the nested class above, this complex property is declared directly on the entity
        /// type.
        /// </summary>
        public static class PersonnameComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The field name is the standard C# backing field of the auto-property Personname.
                // PreferField therefore bypasses the property accessor. propertyCount 4 matches
                // the four AddProperty calls that follow.
                var personname = declaringType.AddComplexProperty("Personname", typeof(global::Priletra.life.data.ValueTypeClasses.NameType), "Priletra.life.data.EntityClasses.Rechnungen.Personname#NameType", typeof(global::Priletra.life.data.ValueTypeClasses.NameType), typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Personname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetField("<Personname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, propertyCount: 4);
                var personnameType = personname.ComplexType;
                // All four strings are nullable. Anrede and Titel are capped at 50 characters, and
                // Nachname and Vorname at 100.
                var personnameAnrede = ((RuntimeTypeBase)personnameType).AddProperty("Anrede", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Anrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_anrede", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, maxLength: 50);
                // With no path prefix beyond the property name, the columns come out as Personname
                // plus the member name, for example PersonnameAnrede.
                personnameAnrede.AddAnnotation("Relational:ColumnName", "PersonnameAnrede");
                personnameAnrede.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var personnameNachname = ((RuntimeTypeBase)personnameType).AddProperty("Nachname", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Nachname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_nachname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, maxLength: 100);
                personnameNachname.AddAnnotation("Relational:ColumnName", "PersonnameNachname");
                personnameNachname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var personnameTitel = ((RuntimeTypeBase)personnameType).AddProperty("Titel", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_titel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, maxLength: 50);
                personnameTitel.AddAnnotation("Relational:ColumnName", "PersonnameTitel");
                personnameTitel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                var personnameVorname = ((RuntimeTypeBase)personnameType).AddProperty("Vorname", typeof(string), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_vorname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, maxLength: 100);
                personnameVorname.AddAnnotation("Relational:ColumnName", "PersonnameVorname");
                personnameVorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // These are the same table annotations as for Gültigkeit, so the name parts share
                // the Rechnungen row.
                personnameType.AddAnnotation("Relational:FunctionName", null);
                personnameType.AddAnnotation("Relational:Schema", "QCASH");
                personnameType.AddAnnotation("Relational:SqlQuery", null);
                personnameType.AddAnnotation("Relational:TableName", "Rechnungen");
                personnameType.AddAnnotation("Relational:ViewName", null);
                personnameType.AddAnnotation("Relational:ViewSchema", null);

                return personname;
            }
        }
    }
}
