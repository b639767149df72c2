/*
 * Builds the runtime Entity Framework Core metadata for the BankverbindungenUmsätze entity: two
 * foreign keys with a navigation on each end, the entity's table mapping, and a complex property
 * spread over four columns of that same table. The foreign-key methods look up properties and keys
 * by name with FindProperty and FindKey, so BankverbindungID, BelegID and each principal's ID key
 * must already be on the passed entity types before they run. Each method returns the object it
 * created so the caller can keep wiring the model.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class BankverbindungenUmsätzeEntityType
    {
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required and cascades, so a BankverbindungenUmsätze row can't
            // exist without its Bankverbindungen row, and deleting that row also deletes its
            // Umsätze rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BankverbindungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The dependent side holds a single Bankverbindung reference. EF reads and writes the
            // auto-property's backing field, so values are set without going through the property
            // setter.
            var bankverbindung = declaringEntityType.AddNavigation("Bankverbindung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Bankverbindungen),
                propertyInfo: typeof(BankverbindungenUmsätze).GetProperty("Bankverbindung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BankverbindungenUmsätze).GetField("<Bankverbindung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The principal side exposes the same key as a List collection named Umsätze, so the
            // two navigations stay paired through one runtimeForeignKey.
            var umsätze = principalEntityType.AddNavigation("Umsätze",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BankverbindungenUmsätze>),
                propertyInfo: typeof(Bankverbindungen).GetProperty("Umsätze", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Bankverbindungen).GetField("<Umsätze>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Without required: true the BelegID link is optional. NoAction means deleting a
            // Dokumente row does not remove the linked BankverbindungenUmsätze rows through EF.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BelegID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.NoAction);

            // The dependent side's Beleg navigation points at a single Dokumente instance.
            var beleg = declaringEntityType.AddNavigation("Beleg",
                runtimeForeignKey,
                onDependent: true,
                typeof(Dokumente),
                propertyInfo: typeof(BankverbindungenUmsätze).GetProperty("Beleg", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BankverbindungenUmsätze).GetField("<Beleg>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // On Dokumente the collection navigation is named BankverbindungenUmsätze, not
            // Umsätze, so the two principal types use different names for the same kind of list.
            var bankverbindungenUmsätze = principalEntityType.AddNavigation("BankverbindungenUmsätze",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BankverbindungenUmsätze>),
                propertyInfo: typeof(Dokumente).GetProperty("BankverbindungenUmsätze", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<BankverbindungenUmsätze>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries mean the entity maps only to the
            // QCASH.BankverbindungenUmsätze table, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false here, SaveChanges on SQL Server does not use an OUTPUT clause to read
            // back values for this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps the SaldoType value held in AktuellerValutensaldo onto columns of the owning row
        /// rather than onto a table of its own.
        /// </summary>
        public static class AktuellerValutensaldoComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var propertyInfo = typeof(BankverbindungenUmsätze).GetProperty("AktuellerValutensaldo", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                var fieldInfo = typeof(BankverbindungenUmsätze).GetField("<AktuellerValutensaldo>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                // propertyCount: 4 must match the four AddProperty calls below. If a column is
                // added or removed, this count has to change with it.
                var property = declaringType.AddComplexProperty("AktuellerValutensaldo", typeof(SaldoType), "Priletra.life.data.EntityClasses.BankverbindungenUmsätze.AktuellerValutensaldo#SaldoType", typeof(SaldoType), propertyInfo: propertyInfo, fieldInfo: fieldInfo, propertyCount: 4);

                var type = property.ComplexType;

                // Betrag is read and written through the _betrag field. It is nullable, so a
                // missing balance is stored as NULL rather than zero.
                var betrag = type.AddProperty("Betrag", typeof(decimal?), propertyInfo: typeof(SaldoType).GetProperty("Betrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(SaldoType).GetField("_betrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), nullable: true);
                betrag.AddAnnotation("Relational:ColumnName", "AktuellerValutensaldoBetrag");
                // decimal(18,2) keeps two decimal places and allows up to 16 digits before the
                // decimal point.
                betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
                // None turns off identity or sequence generation, so the value always comes from
                // the SaldoType instance.
                betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var buchungsdatum = type.AddProperty("Buchungsdatum", typeof(DateTime?), propertyInfo: typeof(SaldoType).GetProperty("Buchungsdatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(SaldoType).GetField("_buchungsdatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), nullable: true);
                buchungsdatum.AddAnnotation("Relational:ColumnName", "AktuellerValutensaldoBuchungsdatum");
                buchungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // SH has no fieldInfo, so EF goes through the property itself. maxLength: 1 limits
                // the column to a single character.
                var sH = type.AddProperty("SH", typeof(string), propertyInfo: typeof(SaldoType).GetProperty("SH", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), nullable: true, maxLength: 1);
                sH.AddAnnotation("Relational:ColumnName", "AktuellerValutensaldoSH");
                sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Währung holds at most three characters and uses the _währung field for access.
                var währung = type.AddProperty("Währung", typeof(string), propertyInfo: typeof(SaldoType).GetProperty("Währung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(SaldoType).GetField("_währung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), nullable: true, maxLength: 3);
                währung.AddAnnotation("Relational:ColumnName", "AktuellerValutensaldoWährung");
                währung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These entries repeat the owner's mapping so that the complex type resolves to
                // the same QCASH.BankverbindungenUmsätze table as the entity.
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "QCASH");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);
                // The entity's complex property is returned, not the complex type.
                return property;
            }
        }
    }
}
