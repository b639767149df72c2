/*
 * Builds the runtime EF Core metadata for Banktransaktionen that the compiled model loads in place
 * of model building: the two AmountType complex properties, the four foreign keys with navigations
 * on both ends, and the table annotations. Each Create method returns what it adds so the model
 * setup can wire it further. The foreign-key methods look up properties and keys by name, so they
 * must run after both entity types have their scalar properties and their key on ID. Column names,
 * types and lengths here must match the database, because no model building checks them at
 * runtime.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    // Members of the compiled model that EF Core's compiled-model generator produces for this
    // entity type from the model QlModelBuilder builds; the hand-kept parts lacked them.
    public partial class BanktransaktionenEntityType
    {
        /// <summary>
        /// Maps the BetragBestätigt amount onto two columns of the Banktransaktionen row, one for
        /// the value and one for the currency.
        /// </summary>
        public static class BetragBestätigtComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names the complex type per use, so the two AmountType
                // properties of this entity get separate complex types; propertyCount 2 must equal
                // the AddProperty calls below. Property and field are found by reflection, and the
                // field name is that of an auto-property's backing field, so giving
                // BetragBestätigt an explicit field makes GetField return null.
                var complexProperty = declaringType.AddComplexProperty("BetragBestätigt",
                    typeof(AmountType),
                    "Priletra.life.data.EntityClasses.Banktransaktionen.BetragBestätigt#AmountType",
                    typeof(AmountType),
                    propertyInfo: typeof(Banktransaktionen).GetProperty("BetragBestätigt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Banktransaktionen).GetField("<BetragBestätigt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = complexProperty.ComplexType;
                // With a field given, EF's default access mode reads and writes _amount directly
                // rather than going through the Amount property.
                var amount = complexType.AddProperty(
                    "Amount",
                    typeof(decimal?),
                    propertyInfo: typeof(AmountType).GetProperty("Amount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AmountType).GetField("_amount", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                amount.AddAnnotation("Relational:ColumnName", "BetragBestätigt");
                // decimal(18,2) holds at most 16 digits before the point and 2 after, that is, up
                // to 9999999999999999.99.
                amount.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
                // None keeps SQL Server from treating the column as generated by identity or
                // sequence.
                amount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Currency is limited to 4 characters, so a longer code exceeds the column length
                // the model declares.
                var currency = complexType.AddProperty(
                    "Currency",
                    typeof(string),
                    propertyInfo: typeof(AmountType).GetProperty("Currency", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AmountType).GetField("_currency", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                // The currency column takes the property name plus Currency, while the amount
                // column keeps the bare property name.
                currency.AddAnnotation("Relational:ColumnName", "BetragBestätigtCurrency");
                currency.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's table mapping, QCASH.Banktransaktionen,
                // because its columns live in the same row; if the entity's table annotations
                // change, these must change with them.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                return complexProperty;
            }
        }

        /// <summary>
        /// Same layout as BetragBestätigt, with the BetragGesendet columns. Each block lists the
        /// AmountType members separately, so keep the two in step when AmountType changes.
        /// </summary>
        public static class BetragGesendetComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var complexProperty = declaringType.AddComplexProperty("BetragGesendet",
                    typeof(AmountType),
                    "Priletra.life.data.EntityClasses.Banktransaktionen.BetragGesendet#AmountType",
                    typeof(AmountType),
                    propertyInfo: typeof(Banktransaktionen).GetProperty("BetragGesendet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Banktransaktionen).GetField("<BetragGesendet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = complexProperty.ComplexType;
                var amount = complexType.AddProperty(
                    "Amount",
                    typeof(decimal?),
                    propertyInfo: typeof(AmountType).GetProperty("Amount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AmountType).GetField("_amount", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                amount.AddAnnotation("Relational:ColumnName", "BetragGesendet");
                amount.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
                amount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var currency = complexType.AddProperty(
                    "Currency",
                    typeof(string),
                    propertyInfo: typeof(AmountType).GetProperty("Currency", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AmountType).GetField("_currency", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                currency.AddAnnotation("Relational:ColumnName", "BetragGesendetCurrency");
                currency.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                return complexProperty;
            }
        }

        /// <summary>
        /// Links DebitorBankverbindungID to Bankverbindungen.ID. The key is not required and keeps
        /// AddForeignKey's default delete behavior, so a transaction may have no debtor account.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey return null when the named property or key has not been
            // added yet, which is why this must run after both entity types are filled.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorBankverbindungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            var debitorBankverbindung = declaringEntityType.AddNavigation("DebitorBankverbindung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Bankverbindungen),
                propertyInfo: typeof(Banktransaktionen).GetProperty("DebitorBankverbindung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Banktransaktionen).GetField("<DebitorBankverbindung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the inverse collection on Bankverbindungen. The creditor key below points to
            // the same principal type with its own collection, so each foreign key must stay
            // paired with its own navigation or the two relationships get mixed up.
            var bankingaufträgeDebitoren = principalEntityType.AddNavigation("BankingaufträgeDebitoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Banktransaktionen>),
                propertyInfo: typeof(Bankverbindungen).GetProperty("BankingaufträgeDebitoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Bankverbindungen).GetField("<BankingaufträgeDebitoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links KreditorBankverbindungID to Bankverbindungen.ID on the same terms as the debtor
        /// key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KreditorBankverbindungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            var kreditorBankverbindung = declaringEntityType.AddNavigation("KreditorBankverbindung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Bankverbindungen),
                propertyInfo: typeof(Banktransaktionen).GetProperty("KreditorBankverbindung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Banktransaktionen).GetField("<KreditorBankverbindung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var bankingaufträgeKreditoren = principalEntityType.AddNavigation("BankingaufträgeKreditoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Banktransaktionen>),
                propertyInfo: typeof(Bankverbindungen).GetProperty("BankingaufträgeKreditoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Bankverbindungen).GetField("<BankingaufträgeKreditoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Required with cascade delete: every transaction needs a MandantID, and deleting a
        /// Mandanten row deletes its Banktransaktionen with it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Banktransaktionen).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Banktransaktionen).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var bankingaufträge = principalEntityType.AddNavigation("Bankingaufträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Banktransaktionen>),
                propertyInfo: typeof(Mandanten).GetProperty("Bankingaufträge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<Bankingaufträge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Both ends are Banktransaktionen here, so the declaring and principal entity types are
        /// the same. For example, a transaction with ParentBanktransaktionID 3 appears in
        /// ClientBanktransaktionen of transaction 3. The key is optional, so top-level transactions
        /// carry no parent.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentBanktransaktionID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            var parentBanktransaktion = declaringEntityType.AddNavigation("ParentBanktransaktion",
                runtimeForeignKey,
                onDependent: true,
                typeof(Banktransaktionen),
                propertyInfo: typeof(Banktransaktionen).GetProperty("ParentBanktransaktion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Banktransaktionen).GetField("<ParentBanktransaktion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            var clientBanktransaktionen = principalEntityType.AddNavigation("ClientBanktransaktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Banktransaktionen>),
                propertyInfo: typeof(Banktransaktionen).GetProperty("ClientBanktransaktionen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Banktransaktionen).GetField("<ClientBanktransaktionen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table QCASH.Banktransaktionen with no function, query or view
        /// mapping. UseSqlOutputClause false makes SaveChanges get generated values without an
        /// OUTPUT clause on this table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Banktransaktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

            // Called last so a hand-written Customize can adjust or override the annotations set
            // above.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// A partial method without an implementation is dropped together with its call, so it has
        /// no effect until one is written.
        /// </summary>
        static partial void Customize(RuntimeEntityType runtimeEntityType);
    }
}
