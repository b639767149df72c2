/*
 * Registers the Debitor value of a Banktransaktionen entity with the Entity Framework Core runtime
 * model as a complex property of type SepaPartyIdentification. Create adds the complex property,
 * then adds nine nullable string properties to its complex type. Each string gets a length cap, a
 * column name prefixed with Debitor and no value generation strategy. Finally the complex type is
 * given the table mapping of its owner. Create must be called with the runtime Banktransaktionen
 * entity type while that model is being built, and it returns the new property for the caller to
 * keep.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using CoreTypeMapping = Microsoft.EntityFrameworkCore.Storage.CoreTypeMapping;

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        /// <summary>
        /// Nested inside the partial BanktransaktionenEntityType class, so the Debitor mapping
        /// stays next to the entity type that owns it.
        /// </summary>
        public static class DebitorComplexProperty
        {
            /// <summary>
            /// Builds the complex property on declaringType and returns it. Each call adds another
            /// Debitor property, so it should run once per entity type.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The property and its auto-property backing field are found by reflection with
                // DeclaredOnly, so they must be declared on Banktransaktionen itself and not
                // inherited. GetProperty and GetField return null when nothing matches, and the
                // trailing ! only silences the nullable warning. PreferField makes the runtime
                // read and write the backing field rather than the setter. propertyCount 9 matches
                // the nine AddProperty calls below, so adding or removing a member means changing
                // this count too.
                var debitorComplexProperty = declaringType.AddComplexProperty(
                    "Debitor",
                    typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification),
                    "Priletra.life.data.EntityClasses.Banktransaktionen.Debitor#SepaPartyIdentification",
                    typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Debitor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Debitor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 9);

                // All scalar members are added to this complex type and not to the owning entity
                // type. This is why their annotations below refer to Debitor columns of the
                // owner's table.
                var debitorComplexType = debitorComplexProperty.ComplexType;

                // BIC has no fieldInfo, so it is reached through its public property only, unlike
                // most members below. The cap of 11 fits the long form of a bank identifier code.
                var bICProperty = debitorComplexType.AddProperty(
                    "BIC",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("BIC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 11);
                // Complex type members share the owner's table, so the Debitor prefix keeps these
                // columns apart from other party columns of the same table.
                bICProperty.AddAnnotation("Relational:ColumnName", "DebitorBIC");
                // None means the database supplies no identity or sequence value for this column.
                // The same holds for every member below.
                bICProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This member maps to the private _bankPartyIdentification field. With
                // PreferField, any logic in the public property's accessors is bypassed when rows
                // are loaded or saved.
                var bankPartyIdentificationProperty = debitorComplexType.AddProperty(
                    "BankPartyIdentification",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("BankPartyIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_bankPartyIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                bankPartyIdentificationProperty.AddAnnotation("Relational:ColumnName", "DebitorBankPartyIdentification");
                bankPartyIdentificationProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Capped at 30 characters, the shortest limit here after BIC.
                var creditorSchemeIdentificationProperty = debitorComplexType.AddProperty(
                    "CreditorSchemeIdentification",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("CreditorSchemeIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_creditorSchemeIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 30);
                creditorSchemeIdentificationProperty.AddAnnotation("Relational:ColumnName", "DebitorCreditorSchemeIdentification");
                creditorSchemeIdentificationProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Like BIC, EBICSPartnerId has no backing field given, so its public property is
                // used for access.
                var eBICSPartnerIdProperty = debitorComplexType.AddProperty(
                    "EBICSPartnerId",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("EBICSPartnerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                eBICSPartnerIdProperty.AddAnnotation("Relational:ColumnName", "DebitorEBICSPartnerId");
                eBICSPartnerIdProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Issuer, Name and OtherIdentification share a 70-character limit, the longest in
                // this type.
                var issuerProperty = debitorComplexType.AddProperty(
                    "Issuer",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("Issuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_issuer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 70);
                issuerProperty.AddAnnotation("Relational:ColumnName", "DebitorIssuer");
                issuerProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Stored in column DebitorName through the _name field. A value longer than 70
                // characters does not fit this mapping.
                var nameProperty = debitorComplexType.AddProperty(
                    "Name",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 70);
                nameProperty.AddAnnotation("Relational:ColumnName", "DebitorName");
                nameProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var otherIdentificationProperty = debitorComplexType.AddProperty(
                    "OtherIdentification",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("OtherIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_otherIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 70);
                otherIdentificationProperty.AddAnnotation("Relational:ColumnName", "DebitorOtherIdentification");
                otherIdentificationProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // SchemeNameCode and SchemeNameProprietary are mapped as two separate nullable
                // columns of 50 characters each.
                var schemeNameCodeProperty = debitorComplexType.AddProperty(
                    "SchemeNameCode",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("SchemeNameCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_schemeNameCode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                schemeNameCodeProperty.AddAnnotation("Relational:ColumnName", "DebitorSchemeNameCode");
                schemeNameCodeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var schemeNameProprietaryProperty = debitorComplexType.AddProperty(
                    "SchemeNameProprietary",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("SchemeNameProprietary", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_schemeNameProprietary", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                schemeNameProprietaryProperty.AddAnnotation("Relational:ColumnName", "DebitorSchemeNameProprietary");
                schemeNameProprietaryProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The null function, SQL query and view annotations leave the complex type mapped
                // to a table only, with no function, raw query or view.
                debitorComplexType.AddAnnotation("Relational:FunctionName", null);
                // Schema and table name must match the owning Banktransaktionen entity type,
                // because the nine Debitor columns are stored in its rows.
                debitorComplexType.AddAnnotation("Relational:Schema", "QCASH");
                debitorComplexType.AddAnnotation("Relational:SqlQuery", null);
                debitorComplexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                debitorComplexType.AddAnnotation("Relational:ViewName", null);
                debitorComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned only after all members and annotations are added, so the caller
                // receives a fully built property.
                return debitorComplexProperty;
            }
        }
    }
}
