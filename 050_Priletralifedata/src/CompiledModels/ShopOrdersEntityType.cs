/*
 * Builds the Entity Framework Core runtime metadata for the ShopOrders order record and maps it to
 * a SQL Server table. Create registers the entity type on the RuntimeModel it receives. It then
 * adds the mapped properties one by one, each with its reflection accessors, nullability, save
 * behaviour and column annotations, and finally makes ID the primary key. CreateAnnotations takes
 * a RuntimeEntityType and attaches the table, schema and SQL Server save options to it. The two
 * methods share no state; the only link between them is the RuntimeEntityType object that Create
 * returns and CreateAnnotations accepts. Every setting is fixed in code, so a renamed member of
 * ShopOrders or a changed column must be reflected here by hand.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Immutable;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.EntityFrameworkCore.Storage.Json;

namespace Priletra.life.data.CompiledModels {
    /// <summary>
    /// Marks the class as Entity Framework Core internal surface. The class holds no fields and
    /// offers only two static builders that act on the objects passed to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class ShopOrdersEntityType
    {
        /// <summary>
        /// Adds ShopOrders to the given model and returns the new entity type. baseEntityType stays
        /// null unless a caller passes one, in which case ShopOrders is registered as derived from
        /// that type. After ID, the properties are added in ordinal name order, from Created to
        /// TaxPrice. The key is created last because AddKey needs the iD property object, which
        /// exists only after its AddProperty call.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Registers the class under its full name with snapshot change tracking. EF keeps a
            // copy of each loaded order's original values and finds edits by comparing against
            // that copy, so ShopOrders needs no change-notification code of its own. The name
            // string and the typeof argument must name the same class, so moving or renaming
            // ShopOrders means changing both.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ShopOrders",
                typeof(global::Priletra.life.data.EntityClasses.ShopOrders),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                32,
                0,
                2,
                0,
                0,
                0,
                0,
                0,
                1,
                0);

            // ID is the int key that the database fills on insert. With sentinel 0, an order whose
            // ID is still 0 when it is added counts as having no key yet, so EF leaves ID out of
            // the INSERT and reads the new value back; any other value is sent as given.
            // afterSaveBehavior Throw makes SaveChanges fail if the ID of an already saved order
            // is changed. The lookups use DeclaredOnly, so the property and its auto-property
            // backing field must be declared on ShopOrders itself, not inherited.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that the column is an IDENTITY column,
            // which is the source of the OnAdd value above. It is the only property in this entity
            // with a strategy other than None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Created is a required DateTime that EF never generates: whatever the code sets is
            // stored, including an untouched default. Its sentinel is DateTime's default value,
            // midnight on 1 January of year 1 with Unspecified kind. A DateTime read back through
            // EF comes back with Unspecified kind, so Local and Utc values cannot be told apart
            // after a round trip.
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("Created", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<Created>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // None keeps the SQL Server provider from applying identity or sequence generation to
            // Created. The same annotation on each later property has the same effect for that
            // column.
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GrossPrice is a required decimal that is written exactly as set. Nothing in this
            // mapping derives it from NetPrice, TaxPrice or ShippingPrice, so keeping those
            // amounts consistent is the job of whatever code fills in the order.
            var grossPrice = runtimeEntityType.AddProperty(
                "GrossPrice",
                typeof(decimal),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("GrossPrice", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<GrossPrice>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0m);
            // decimal(18,2) allows 16 digits before the point and 2 after it. For example, 12.5 is
            // stored as 12.50, and the largest value that fits is 9999999999999999.99. A value
            // with a third decimal place, such as 19.999, cannot be held exactly in this column.
            grossPrice.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            // The amount columns get their column type and a None strategy; no default value or
            // computed SQL is attached to any of them.
            grossPrice.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The invoice address is kept as eight flat string properties on the order itself; no
            // separate entity or navigation is involved. City is required: nullable false makes
            // the column NOT NULL in a table built from this model, so the database rejects a null
            // InvoiceAddressCity on save. An empty string is not null and is accepted.
            var invoiceAddressCity = runtimeEntityType.AddProperty(
                "InvoiceAddressCity",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressCity", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressCity>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The column name differs from the property name by an underscore after
            // InvoiceAddress. LINQ queries use the property name, InvoiceAddressCity, while raw
            // SQL must use InvoiceAddress_City.
            invoiceAddressCity.AddAnnotation("Relational:ColumnName", "InvoiceAddress_City");
            invoiceAddressCity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Company is nullable, so an invoice address without a company saves with NULL in that
            // column. State is the only other nullable part of the invoice address; the remaining
            // six parts are required.
            var invoiceAddressCompany = runtimeEntityType.AddProperty(
                "InvoiceAddressCompany",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressCompany", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressCompany>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // This column uses the same underscore naming as the other invoice address columns.
            // Each string here remaps only its own property, so all eight names have to be kept in
            // step with the table individually.
            invoiceAddressCompany.AddAnnotation("Relational:ColumnName", "InvoiceAddress_Company");
            invoiceAddressCompany.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Country is required and is stored as free text. No maximum length or format is set
            // anywhere in this mapping, so any non-null string is passed through to the column.
            var invoiceAddressCountry = runtimeEntityType.AddProperty(
                "InvoiceAddressCountry",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressCountry", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressCountry>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // This column name links the property to InvoiceAddress_Country; if the column is
            // renamed in the table, only this string needs to change.
            invoiceAddressCountry.AddAnnotation("Relational:ColumnName", "InvoiceAddress_Country");
            invoiceAddressCountry.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Firstname is required, like Lastname below. An order with only one of the two names
            // set fails on save because of the NOT NULL column.
            var invoiceAddressFirstname = runtimeEntityType.AddProperty(
                "InvoiceAddressFirstname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressFirstname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressFirstname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The column name follows the same InvoiceAddress_ prefix rule as the other invoice
            // address columns.
            invoiceAddressFirstname.AddAnnotation("Relational:ColumnName", "InvoiceAddress_Firstname");
            invoiceAddressFirstname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Lastname is required and maps to its own underscore-named column, in the same way as
            // Firstname.
            var invoiceAddressLastname = runtimeEntityType.AddProperty(
                "InvoiceAddressLastname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressLastname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressLastname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            invoiceAddressLastname.AddAnnotation("Relational:ColumnName", "InvoiceAddress_Lastname");
            invoiceAddressLastname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The postal code is held as a string, not a number, so leading zeros such as those in
            // 01234 are kept and letters are allowed. The column is required.
            var invoiceAddressPostalCode = runtimeEntityType.AddProperty(
                "InvoiceAddressPostalCode",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressPostalCode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressPostalCode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            invoiceAddressPostalCode.AddAnnotation("Relational:ColumnName", "InvoiceAddress_PostalCode");
            invoiceAddressPostalCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State is nullable, so an address without a region saves with NULL. Do not confuse it
            // with the order's int State property further down, which maps to a column named
            // State; this one maps to InvoiceAddress_State.
            var invoiceAddressState = runtimeEntityType.AddProperty(
                "InvoiceAddressState",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressState>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The underscore column name is what keeps this column apart from the order-level
            // State column in the same table.
            invoiceAddressState.AddAnnotation("Relational:ColumnName", "InvoiceAddress_State");
            invoiceAddressState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Street is the last required part of the invoice address; together with City,
            // Country, Firstname, Lastname and PostalCode, it must be non-null before SaveChanges.
            var invoiceAddressStreet = runtimeEntityType.AddProperty(
                "InvoiceAddressStreet",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("InvoiceAddressStreet", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<InvoiceAddressStreet>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Column mapping for the street, again with the InvoiceAddress_ prefix.
            invoiceAddressStreet.AddAnnotation("Relational:ColumnName", "InvoiceAddress_Street");
            invoiceAddressStreet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Language is a nullable string with no column name annotation, so its column takes
            // the property name, Language. No set of allowed values is defined here.
            var language = runtimeEntityType.AddProperty(
                "Language",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("Language", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<Language>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Like every non-key property, Language has no value generation, so an order saved
            // without a language stores NULL.
            language.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NetPrice is a required decimal written as set. It has the same two-decimal column
            // type as the other amounts, and no relation to GrossPrice or TaxPrice is enforced
            // here.
            var netPrice = runtimeEntityType.AddProperty(
                "NetPrice",
                typeof(decimal),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("NetPrice", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<NetPrice>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0m);
            // The same decimal(18,2) limits apply: 16 integer digits and 2 fractional digits.
            netPrice.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            netPrice.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The six properties from PayPalPayerContactPhone to PayPalTransactionID are all
            // nullable strings, so an order can be saved with all six set to NULL. None of them
            // has a column name annotation, so each column is named after its property.
            var payPalPayerContactPhone = runtimeEntityType.AddProperty(
                "PayPalPayerContactPhone",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PayPalPayerContactPhone", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PayPalPayerContactPhone>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // No strategy or default value is attached, so the column holds exactly what the code
            // assigned, or NULL.
            payPalPayerContactPhone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PayPalPayerID is a string, not a number. Create adds no index or alternate key on
            // it, so this mapping allows the same value on several orders.
            var payPalPayerID = runtimeEntityType.AddProperty(
                "PayPalPayerID",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PayPalPayerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PayPalPayerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // As with the other PayPal properties, no database-side generation is configured.
            payPalPayerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PayPalPayerMessage is nullable free text with no length limit declared in this
            // mapping.
            var payPalPayerMessage = runtimeEntityType.AddProperty(
                "PayPalPayerMessage",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PayPalPayerMessage", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PayPalPayerMessage>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            payPalPayerMessage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PayPalState is a string and is separate from the int State property of the order.
            // This mapping does not link the two in any way.
            var payPalState = runtimeEntityType.AddProperty(
                "PayPalState",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PayPalState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PayPalState>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The column name is the property name, PayPalState, because no Relational:ColumnName
            // annotation is added.
            payPalState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PayPalToken is a nullable string, stored as given, with no uniqueness or key role in
            // this mapping.
            var payPalToken = runtimeEntityType.AddProperty(
                "PayPalToken",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PayPalToken", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PayPalToken>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            payPalToken.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PayPalTransactionID is nullable and, like PayPalPayerID, is not part of any key or
            // index created here.
            var payPalTransactionID = runtimeEntityType.AddProperty(
                "PayPalTransactionID",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PayPalTransactionID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PayPalTransactionID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            payPalTransactionID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PaymentMethode is a required int, and the name is used as it stands, both for the
            // property and for its column. The meaning of its values is not defined in this file.
            // Because nothing generates it, 0 is written like any other value.
            var paymentMethode = runtimeEntityType.AddProperty(
                "PaymentMethode",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("PaymentMethode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<PaymentMethode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            paymentMethode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The shipping address mirrors the invoice address: the same eight parts with the same
            // split, where Company and State are nullable and the other six are required. Its
            // columns use the ShippingAddress_ prefix instead. Nothing here copies one address
            // into the other.
            var shippingAddressCity = runtimeEntityType.AddProperty(
                "ShippingAddressCity",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressCity", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressCity>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The raw SQL column name is ShippingAddress_City, while LINQ uses
            // ShippingAddressCity.
            shippingAddressCity.AddAnnotation("Relational:ColumnName", "ShippingAddress_City");
            shippingAddressCity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Company is nullable for the shipping address, as it is for the invoice address.
            var shippingAddressCompany = runtimeEntityType.AddProperty(
                "ShippingAddressCompany",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressCompany", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressCompany>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressCompany.AddAnnotation("Relational:ColumnName", "ShippingAddress_Company");
            shippingAddressCompany.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Country is required and unrestricted in length or format by this mapping.
            var shippingAddressCountry = runtimeEntityType.AddProperty(
                "ShippingAddressCountry",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressCountry", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressCountry>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressCountry.AddAnnotation("Relational:ColumnName", "ShippingAddress_Country");
            shippingAddressCountry.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Firstname and the following Lastname are both required; a null in either fails the
            // insert.
            var shippingAddressFirstname = runtimeEntityType.AddProperty(
                "ShippingAddressFirstname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressFirstname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressFirstname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressFirstname.AddAnnotation("Relational:ColumnName", "ShippingAddress_Firstname");
            shippingAddressFirstname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var shippingAddressLastname = runtimeEntityType.AddProperty(
                "ShippingAddressLastname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressLastname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressLastname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressLastname.AddAnnotation("Relational:ColumnName", "ShippingAddress_Lastname");
            shippingAddressLastname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The postal code is kept as text so leading zeros survive.
            var shippingAddressPostalCode = runtimeEntityType.AddProperty(
                "ShippingAddressPostalCode",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressPostalCode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressPostalCode>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressPostalCode.AddAnnotation("Relational:ColumnName", "ShippingAddress_PostalCode");
            shippingAddressPostalCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This nullable shipping region maps to ShippingAddress_State, which is distinct from
            // both InvoiceAddress_State and the order's State column.
            var shippingAddressState = runtimeEntityType.AddProperty(
                "ShippingAddressState",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressState>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressState.AddAnnotation("Relational:ColumnName", "ShippingAddress_State");
            shippingAddressState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Street closes the shipping address block and is required.
            var shippingAddressStreet = runtimeEntityType.AddProperty(
                "ShippingAddressStreet",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingAddressStreet", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingAddressStreet>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            shippingAddressStreet.AddAnnotation("Relational:ColumnName", "ShippingAddress_Street");
            shippingAddressStreet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ShippingPrice is a required decimal amount, written as set and limited to two
            // decimal places by the column type below.
            var shippingPrice = runtimeEntityType.AddProperty(
                "ShippingPrice",
                typeof(decimal),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("ShippingPrice", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<ShippingPrice>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0m);
            // decimal(18,2) applies here too, so, for example, 4.9 is stored as 4.90.
            shippingPrice.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            shippingPrice.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State is the order's required int state. Its column is simply State, with no
            // underscore prefix. The meaning of each number is not defined in this file, and 0 is
            // saved like any other value.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("State", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<State>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TaxPercent is a double: the only floating-point property and the only numeric one
            // here without a decimal(18,2) column type. A value such as 19.6 is held as the
            // nearest binary fraction, so arithmetic on it can drift; for example, 0.1 + 0.2 gives
            // 0.30000000000000004 as a double. Whether it holds 19 or 0.19 for nineteen percent is
            // not fixed by this mapping.
            var taxPercent = runtimeEntityType.AddProperty(
                "TaxPercent",
                typeof(double),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("TaxPercent", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<TaxPercent>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0.0);
            taxPercent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TaxPrice is a required decimal stored as set. It is not computed from TaxPercent or
            // NetPrice anywhere in this mapping.
            var taxPrice = runtimeEntityType.AddProperty(
                "TaxPrice",
                typeof(decimal),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetProperty("TaxPrice", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ShopOrders).GetField("<TaxPrice>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0m);
            // Like the other amounts, TaxPrice is stored with two decimal places.
            taxPrice.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            taxPrice.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of ID alone. AddKey builds the key object from the iD
            // property, and SetPrimaryKey can run only afterwards because it promotes that
            // existing key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // From here on, EF identifies tracked orders by ID. Two ShopOrders instances with the
            // same ID cannot be tracked by one context at the same time.
            runtimeEntityType.SetPrimaryKey(key);

            // Returns the fully populated entity type; CreateAnnotations accepts this same kind of
            // object and adds table mapping to it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds only entity-level annotations to an entity type built by Create; no property is
        /// touched. The null entries state that ShopOrders maps to neither a function nor a raw SQL
        /// query nor a view, so reads and saves go to the table named below.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means queries never call a table-valued function for
            // ShopOrders.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema is fixed here. Every statement targets VELNONIX.ShopOrders whatever the
            // connection's default schema is.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            // A null SqlQuery means queries are built against the table, not against a fixed SQL
            // text.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is fixed as a string, so renaming the ShopOrders class leaves the
            // table name unchanged unless this value is edited too.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ShopOrders");
            // A null view name rules out view mapping; together with the next line, this keeps
            // queries on the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, the SQL Server provider does not put a plain OUTPUT clause
            // on its INSERT, UPDATE and DELETE statements for this table. SQL Server rejects such
            // a clause on tables with enabled triggers. Because ID is generated on insert, the
            // provider still reads the new value back, using another statement form.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
