/*
 * Builds the runtime metadata for a compiled Entity Framework Core model: the "Owner" complex
 * property, of type SepaPartyIdentification, inside the DebitorKonto SepaAccount of the
 * Banktransaktionen entity. Create receives the already-built complex type of the account. It
 * registers Owner on it, then adds nine nullable string properties to Owner's own complex type.
 * Each property is given an explicit column name, and the complex type is pointed at the owning
 * entity's table, so all nine values are stored as columns of Banktransaktionen rows rather than
 * in a separate table.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static partial class DebitorKontoComplexProperty
        {
            /// <summary>
            /// Nested under DebitorKontoComplexProperty so the parent's Create can call
            /// OwnerComplexProperty.Create once its own complex type exists.
            /// </summary>
            public static class OwnerComplexProperty
            {
                /// <summary>
                /// Expects declaringType to be the SepaAccount complex type of DebitorKonto;
                /// calling it twice on the same type would try to register "Owner" a second time.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The long string is the unique complex type name, which encodes the path
                    // entity.DebitorKonto#SepaAccount.Owner#SepaPartyIdentification. PreferField
                    // makes EF read and write Owner through the private _owner field when one is
                    // found. propertyCount must equal the number of AddProperty calls below (nine)
                    // so the runtime type sizes its property storage correctly; adding or removing
                    // a property means changing this count.
                    var property = declaringType.AddComplexProperty(
                        "Owner",
                        typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification),
                        "Priletra.life.data.EntityClasses.Banktransaktionen.DebitorKonto#SepaAccount.Owner#SepaPartyIdentification",
                        typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("Owner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_owner", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        propertyCount: 9);
                    // All scalar members of Owner are added to this nested complex type, not to
                    // the entity or to the account type.
                    var type = property.ComplexType;
                    // maxLength 11 matches the longest form of a BIC (8 or 11 characters); it
                    // becomes the column length and the limit EF checks against.
                    var bIC = type.AddProperty(
                        "BIC",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("BIC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 11);
                    // Column names are spelled out rather than derived, so they must match the
                    // existing database columns exactly. Some carry the "DebitorKontoOwner" prefix
                    // and others only "DebitorKonto", so they cannot be rebuilt from a single
                    // pattern.
                    bIC.AddAnnotation("Relational:ColumnName", "DebitorKontoOwnerBIC");
                    // None tells the SQL Server provider to use no identity or sequence for this
                    // column; the value always comes from the object. Every property below repeats
                    // this.
                    bIC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Unlike BIC, this property supplies a backing field, so EF can set
                    // _bankPartyIdentification directly when materializing instead of going
                    // through the setter.
                    var bankPartyIdentification = type.AddProperty(
                        "BankPartyIdentification",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("BankPartyIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_bankPartyIdentification", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 50);
                    bankPartyIdentification.AddAnnotation("Relational:ColumnName", "DebitorKontoBankPartyIdentification");
                    bankPartyIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var creditorSchemeIdentification = type.AddProperty(
                        "CreditorSchemeIdentification",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("CreditorSchemeIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_creditorSchemeIdentification", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 30);
                    creditorSchemeIdentification.AddAnnotation("Relational:ColumnName", "DebitorKontoCreditorSchemeIdentification");
                    creditorSchemeIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Like BIC, no fieldInfo is given here, so EF has no backing field for
                    // EBICSPartnerId and must use the public property's accessors.
                    var eBICSPartnerId = type.AddProperty(
                        "EBICSPartnerId",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("EBICSPartnerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 50);
                    eBICSPartnerId.AddAnnotation("Relational:ColumnName", "DebitorKontoEBICSPartnerId");
                    eBICSPartnerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Issuer, Name and OtherIdentification share the longest limit, 70 characters;
                    // a longer value will not fit the column.
                    var issuer = type.AddProperty(
                        "Issuer",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("Issuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_issuer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 70);
                    issuer.AddAnnotation("Relational:ColumnName", "DebitorKontoOwnerIssuer");
                    issuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var name = type.AddProperty(
                        "Name",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_name", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 70);
                    name.AddAnnotation("Relational:ColumnName", "DebitorKontoOwnerName");
                    name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Its column drops the "Owner" segment (DebitorKontoOtherIdentification), as
                    // do BankPartyIdentification, CreditorSchemeIdentification, EBICSPartnerId and
                    // both SchemeName properties.
                    var otherIdentification = type.AddProperty(
                        "OtherIdentification",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("OtherIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_otherIdentification", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 70);
                    otherIdentification.AddAnnotation("Relational:ColumnName", "DebitorKontoOtherIdentification");
                    otherIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // SchemeNameCode and SchemeNameProprietary are separate nullable columns of 50
                    // characters each; both may be stored at once, since the model adds no rule
                    // between them.
                    var schemeNameCode = type.AddProperty(
                        "SchemeNameCode",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("SchemeNameCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_schemeNameCode", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 50);
                    schemeNameCode.AddAnnotation("Relational:ColumnName", "DebitorKontoSchemeNameCode");
                    schemeNameCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var schemeNameProprietary = type.AddProperty(
                        "SchemeNameProprietary",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("SchemeNameProprietary", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_schemeNameProprietary", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        maxLength: 50);
                    schemeNameProprietary.AddAnnotation("Relational:ColumnName", "DebitorKontoSchemeNameProprietary");
                    schemeNameProprietary.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // FunctionName, SqlQuery, ViewName and ViewSchema are explicitly null, so the
                    // complex type maps to a table only, not to a function, raw query or view.
                    type.AddAnnotation("Relational:FunctionName", null);
                    // The schema and table name are the same as the owning entity's, which is what
                    // makes these columns part of the Banktransaktionen table in the QCASH schema.
                    type.AddAnnotation("Relational:Schema", "QCASH");
                    type.AddAnnotation("Relational:SqlQuery", null);
                    type.AddAnnotation("Relational:TableName", "Banktransaktionen");
                    type.AddAnnotation("Relational:ViewName", null);
                    type.AddAnnotation("Relational:ViewSchema", null);

                    // Returns the complex property, not its type, so the caller can attach it to
                    // the account's metadata and reach ComplexType if needed.
                    return property;
                }
            }
        }
    }
}
