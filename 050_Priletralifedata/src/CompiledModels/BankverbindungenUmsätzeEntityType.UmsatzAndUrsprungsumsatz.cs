/*
 * Builds the runtime Entity Framework Core metadata for two complex properties of
 * BankverbindungenUmsätze, Umsatz and Ursprungsumsatz, both of type SaldoType. Each Create method
 * adds the complex property to the given entity type and then adds the four SaldoType members to
 * its complex type. Each member gets a column name prefixed with the owning property's name, so
 * both values can be stored as separate columns in one table. The two nested classes are
 * independent of each other and differ only in property names and column prefixes.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    public partial class BankverbindungenUmsätzeEntityType
    {
        public static class UmsatzComplexProperty
        {
            /// <summary>
            /// Expects the runtime entity type for BankverbindungenUmsätze, because the reflection
            /// lookups below target that class and their results are asserted non-null with the
            /// null-forgiving operator.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Registers Umsatz with the entity type, binding both the public property and the
                // auto-property's backing field, with PreferField access. The value propertyCount:
                // 4 matches the four AddProperty calls that follow.
                var umsatz = declaringType.AddComplexProperty(
                    "Umsatz",
                    typeof(SaldoType),
                    "Priletra.life.data.EntityClasses.BankverbindungenUmsätze.Umsatz#SaldoType",
                    typeof(SaldoType),
                    typeof(BankverbindungenUmsätze).GetProperty("Umsatz", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(BankverbindungenUmsätze).GetField("<Umsatz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    propertyCount: 4);

                // The members of Umsatz are added to this complex type, not to the entity type
                // itself.
                var complexType = umsatz.ComplexType;

                // Betrag is a nullable decimal. Because the field _betrag is passed and
                // PreferField is set, it is read and written through that field where possible.
                var betrag = complexType.AddProperty(
                    "Betrag",
                    typeof(decimal?),
                    typeof(SaldoType).GetProperty("Betrag", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(SaldoType).GetField("_betrag", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true);
                // The "Umsatz" prefix keeps this column apart from the Betrag column of
                // Ursprungsumsatz, which maps to the same table.
                betrag.AddAnnotation("Relational:ColumnName", "UmsatzBetrag");
                // decimal(18,2) stores up to 16 digits before the decimal point and 2 after it.
                betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
                // Strategy None means SQL Server does not generate values for this column, for
                // example through an identity.
                betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Buchungsdatum is a nullable DateTime and is also bound to a backing field,
                // _buchungsdatum.
                var buchungsdatum = complexType.AddProperty(
                    "Buchungsdatum",
                    typeof(DateTime?),
                    typeof(SaldoType).GetProperty("Buchungsdatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(SaldoType).GetField("_buchungsdatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true);
                buchungsdatum.AddAnnotation("Relational:ColumnName", "UmsatzBuchungsdatum");
                buchungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other members, SH is given no field, so its access goes through the
                // property. Its length is limited to one character.
                var sH = complexType.AddProperty(
                    "SH",
                    typeof(string),
                    typeof(SaldoType).GetProperty("SH", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 1);
                sH.AddAnnotation("Relational:ColumnName", "UmsatzSH");
                sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Währung is limited to three characters and maps to column UmsatzWährung.
                var währung = complexType.AddProperty(
                    "Währung",
                    typeof(string),
                    typeof(SaldoType).GetProperty("Währung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(SaldoType).GetField("_währung", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 3);
                währung.AddAnnotation("Relational:ColumnName", "UmsatzWährung");
                währung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The null function, query and view annotations together with the schema and table
                // name map this complex type only to the table QCASH.BankverbindungenUmsätze.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property already attached to declaringType; the caller does
                // not need to add it again.
                return umsatz;
            }
        }

        /// <summary>
        /// Mirrors UmsatzComplexProperty for the Ursprungsumsatz property, with the same SaldoType
        /// members, types and lengths.
        /// </summary>
        public static class UrsprungsumsatzComplexProperty
        {
            /// <summary>
            /// Takes the same BankverbindungenUmsätze entity type as UmsatzComplexProperty.Create.
            /// Each method adds its own complex property, so calling both adds two.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Binds Ursprungsumsatz with its own backing field, while the complex type is
                // again SaldoType.
                var ursprungsumsatz = declaringType.AddComplexProperty(
                    "Ursprungsumsatz",
                    typeof(SaldoType),
                    "Priletra.life.data.EntityClasses.BankverbindungenUmsätze.Ursprungsumsatz#SaldoType",
                    typeof(SaldoType),
                    typeof(BankverbindungenUmsätze).GetProperty("Ursprungsumsatz", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(BankverbindungenUmsätze).GetField("<Ursprungsumsatz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    propertyCount: 4);

                var complexType = ursprungsumsatz.ComplexType;

                var betrag = complexType.AddProperty(
                    "Betrag",
                    typeof(decimal?),
                    typeof(SaldoType).GetProperty("Betrag", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(SaldoType).GetField("_betrag", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true);
                // The "Ursprungsumsatz" prefix gives column UrsprungsumsatzBetrag, distinct from
                // UmsatzBetrag.
                betrag.AddAnnotation("Relational:ColumnName", "UrsprungsumsatzBetrag");
                betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
                betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same nullable DateTime mapping as for Umsatz, but it maps to column
                // UrsprungsumsatzBuchungsdatum.
                var buchungsdatum = complexType.AddProperty(
                    "Buchungsdatum",
                    typeof(DateTime?),
                    typeof(SaldoType).GetProperty("Buchungsdatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(SaldoType).GetField("_buchungsdatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true);
                buchungsdatum.AddAnnotation("Relational:ColumnName", "UrsprungsumsatzBuchungsdatum");
                buchungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // As with Umsatz, SH is bound to the property only and is limited to one
                // character.
                var sH = complexType.AddProperty(
                    "SH",
                    typeof(string),
                    typeof(SaldoType).GetProperty("SH", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 1);
                sH.AddAnnotation("Relational:ColumnName", "UrsprungsumsatzSH");
                sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Währung is again limited to three characters and gets its own prefixed column,
                // UrsprungsumsatzWährung.
                var währung = complexType.AddProperty(
                    "Währung",
                    typeof(string),
                    typeof(SaldoType).GetProperty("Währung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)!,
                    typeof(SaldoType).GetField("_währung", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 3);
                währung.AddAnnotation("Relational:ColumnName", "UrsprungsumsatzWährung");
                währung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // Both complex types name the same table, so all eight columns live side by side
                // there and differ only by prefix.
                complexType.AddAnnotation("Relational:TableName", "BankverbindungenUmsätze");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the Ursprungsumsatz complex property now attached to declaringType.
                return ursprungsumsatz;
            }
        }
    }
}
