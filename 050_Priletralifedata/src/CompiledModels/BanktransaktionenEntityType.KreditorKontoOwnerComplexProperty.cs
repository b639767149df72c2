/*
 * Registers, in the Entity Framework Core runtime model, the Owner complex property that sits
 * inside the KreditorKonto complex property of the Banktransaktionen entity, together with the
 * nine string properties of its SepaPartyIdentification value. Create receives the runtime complex
 * type that declares Owner; the property and field lookups run against SepaAccount, so that
 * declaring type has to describe SepaAccount. It adds Owner, then adds each scalar property with
 * its length limit, column name and SQL Server annotation, and finally tags the new complex type
 * with relational table annotations before handing the property back. No separate table is
 * involved: every Owner value is flattened into columns of the Banktransaktionen table in the
 * QCASH schema.
 */
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

using static Priletra.life.data.EntityClasses.Banktransaktionen;
using Priletra.life.data.ValueTypeClasses;


#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static partial class KreditorKontoComplexProperty
        {
            /// <summary>
            /// Groups the model-building code for the Owner value so that the code building
            /// KreditorKonto can call Create while it builds its own complex type.
            /// </summary>
            public static class OwnerComplexProperty
            {
                /// <summary>
                /// Builds and returns the Owner complex property on declaringType; the returned
                /// object is the one the caller keeps, and the nested complex type is reachable
                /// through its ComplexType.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The propertyCount of 9 matches the nine AddProperty calls below. PreferField
                    // makes EF read and write Owner through the _owner field when one is found,
                    // rather than through the property setter; Type.GetField returns null when no
                    // such non-public instance field is declared directly on SepaAccount.
                    var complexProperty = declaringType.AddComplexProperty(
                        "Owner",
                        typeof(SepaPartyIdentification),
                        "Priletra.life.data.EntityClasses.Banktransaktionen.KreditorKonto#SepaAccount.Owner#SepaPartyIdentification",
                        typeof(SepaPartyIdentification),
                        propertyInfo: typeof(SepaAccount).GetProperty("Owner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaAccount).GetField("_owner", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        propertyCount: 9);

                    // All scalar properties below are attached to this nested complex type, not to
                    // the entity type, which is why their columns stay in the entity's row.
                    var complexType = complexProperty.ComplexType;
                    // Only propertyInfo is passed here, with no backing field, so EF reaches BIC
                    // through the property itself despite PreferField. The limit of 11 matches the
                    // longest form of a BIC code.
                    var bIC = complexType.AddProperty(
                        "BIC",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("BIC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 11);
                    // Column names are set explicitly and do not follow a single pattern: BIC,
                    // Issuer and Name carry the KreditorKontoOwner prefix, the others only
                    // KreditorKonto. Any rename must match the existing database columns.
                    bIC.AddAnnotation("Relational:ColumnName", "KreditorKontoOwnerBIC");
                    // Tells the SQL Server provider that the database never generates values for
                    // this column; the same annotation is repeated for each property below.
                    bIC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // Mapped through the _bankPartyIdentification field and capped at 50
                    // characters; like every property here it is nullable, so an unset value is
                    // stored as NULL.
                    var bankPartyIdentification = complexType.AddProperty(
                        "BankPartyIdentification",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("BankPartyIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_bankPartyIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 50);
                    bankPartyIdentification.AddAnnotation("Relational:ColumnName", "KreditorKontoBankPartyIdentification");
                    bankPartyIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // Stored through _creditorSchemeIdentification with a limit of 30, the
                    // tightest limit after BIC.
                    var creditorSchemeIdentification = complexType.AddProperty(
                        "CreditorSchemeIdentification",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("CreditorSchemeIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_creditorSchemeIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 30);
                    creditorSchemeIdentification.AddAnnotation("Relational:ColumnName", "KreditorKontoCreditorSchemeIdentification");
                    creditorSchemeIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // Like BIC, this property is passed without a fieldInfo, so access goes
                    // through the property accessors.
                    var eBICSPartnerId = complexType.AddProperty(
                        "EBICSPartnerId",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("EBICSPartnerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 50);
                    eBICSPartnerId.AddAnnotation("Relational:ColumnName", "KreditorKontoEBICSPartnerId");
                    eBICSPartnerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // Issuer, Name and OtherIdentification share the 70-character limit and are
                    // each stored through their own underscore-prefixed field.
                    var issuer = complexType.AddProperty(
                        "Issuer",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("Issuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_issuer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 70);
                    issuer.AddAnnotation("Relational:ColumnName", "KreditorKontoOwnerIssuer");
                    issuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    var name = complexType.AddProperty(
                        "Name",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 70);
                    name.AddAnnotation("Relational:ColumnName", "KreditorKontoOwnerName");
                    name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    var otherIdentification = complexType.AddProperty(
                        "OtherIdentification",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("OtherIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_otherIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 70);
                    otherIdentification.AddAnnotation("Relational:ColumnName", "KreditorKontoOtherIdentification");
                    otherIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // SchemeNameCode and SchemeNameProprietary both allow 50 characters and keep
                    // to the same field-backed access as the other properties.
                    var schemeNameCode = complexType.AddProperty(
                        "SchemeNameCode",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("SchemeNameCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_schemeNameCode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 50);
                    schemeNameCode.AddAnnotation("Relational:ColumnName", "KreditorKontoSchemeNameCode");
                    schemeNameCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    var schemeNameProprietary = complexType.AddProperty(
                        "SchemeNameProprietary",
                        typeof(string),
                        propertyInfo: typeof(SepaPartyIdentification).GetProperty("SchemeNameProprietary", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(SepaPartyIdentification).GetField("_schemeNameProprietary", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        maxLength: 50);
                    schemeNameProprietary.AddAnnotation("Relational:ColumnName", "KreditorKontoSchemeNameProprietary");
                    schemeNameProprietary.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // The null entries for function, SQL query, view and view schema mean the
                    // complex type is not mapped to any of those. TableName and Schema place its
                    // columns in QCASH.Banktransaktionen, the same row as the owning transaction.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QCASH");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    // Returns the property rather than the complex type, so the caller can attach
                    // it or annotate it further.
                    return complexProperty;
                }
            }
        }
    }
}
