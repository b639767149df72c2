/*
 * Builds the Entity Framework Core runtime metadata for the ZukünftigerValutensaldo member of
 * BankverbindungenUmsätze, whose value is a SaldoType. Create takes an existing runtime entity
 * type and adds the complex property to it, bound by reflection to the public property and its
 * backing field. It then adds four nullable scalar members to the complex type and maps each to
 * its own column in the entity's table. The finished complex property is returned to the caller.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class BankverbindungenUmsätzeEntityType
    {
        public static class ZukünftigerValutensaldoComplexProperty
        {
            /// <summary>
            /// The declaring type must be the runtime entity type for BankverbindungenUmsätze,
            /// because all reflection lookups below read that class and SaldoType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 4 matches the four AddProperty calls below. DeclaredOnly restricts
                // the lookups to members declared on the class itself, and the trailing ! asserts
                // the public property exists.
                var zukünftigerValutensaldo = declaringType.AddComplexProperty(
                    "ZukünftigerValutensaldo",
                    typeof(SaldoType),
                    "Priletra.life.data.EntityClasses.BankverbindungenUmsätze.ZukünftigerValutensaldo#SaldoType",
                    typeof(SaldoType),
                    propertyInfo: typeof(BankverbindungenUmsätze).GetProperty("ZukünftigerValutensaldo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(BankverbindungenUmsätze).GetField("<ZukünftigerValutensaldo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 4);
                var complexType = zukünftigerValutensaldo.ComplexType;

                // The value is stored as decimal(18,2), so at most 16 digits before the decimal
                // point and 2 after it.
                var betrag = complexType.AddProperty(
                    "Betrag",
                    typeof(decimal?),
                    propertyInfo: typeof(SaldoType).GetProperty("Betrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(SaldoType).GetField("_betrag", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Each column name joins ZukünftigerValutensaldo with the member name, which keeps
                // these four columns apart from other columns in the same table.
                betrag.AddAnnotation("Relational:ColumnName", "ZukünftigerValutensaldoBetrag");
                betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
                // None means SQL Server generates no values for this column; it is written on
                // every save, as afterSaveBehavior Save allows.
                betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var buchungsdatum = complexType.AddProperty(
                    "Buchungsdatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(SaldoType).GetProperty("Buchungsdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(SaldoType).GetField("_buchungsdatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                buchungsdatum.AddAnnotation("Relational:ColumnName", "ZukünftigerValutensaldoBuchungsdatum");
                buchungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // SH is registered without a field, so its values are read and written through the
                // property; maxLength 1 limits it to a single character.
                var sH = complexType.AddProperty(
                    "SH",
                    typeof(string),
                    maxLength: 1,
                    propertyInfo: typeof(SaldoType).GetProperty("SH", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                sH.AddAnnotation("Relational:ColumnName", "ZukünftigerValutensaldoSH");
                sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 3 limits the currency text to three characters.
                var währung = complexType.AddProperty(
                    "Währung",
                    typeof(string),
                    maxLength: 3,
                    propertyInfo: typeof(SaldoType).GetProperty("Währung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(SaldoType).GetField("_währung", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                währung.AddAnnotation("Relational:ColumnName", "ZukünftigerValutensaldoWährung");
                währung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type is mapped to the same table and schema as its owning entity,
                // with function, SQL query and view all set to null, so it is read from the table
                // only.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return zukünftigerValutensaldo;
            }
        }
    }
}
