/*
 * Registers the Servicer part of a bank transaction's debtor account in a prebuilt Entity
 * Framework Core runtime model. Create receives the complex type already built for the account and
 * adds Servicer to it as a required value of SepaFinancialInstitutionIdentification. It then adds
 * that type's six string properties, giving each a maximum length and its own column name. Last,
 * it marks the complex type as mapped to the Banktransaktionen table in schema QCASH, so these
 * values are stored as columns of the transaction row. The method holds no state and returns the
 * new property once it is fully configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using System.Reflection;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage.Json;

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static partial class DebitorKontoComplexProperty
        {
            public static class ServicerComplexProperty
            {
                /// <summary>
                /// The declaringType must be the complex type of the account (SepaAccount), because
                /// Servicer's property and field are looked up by reflection on SepaAccount.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The property count of 6 equals the six AddProperty calls below, and the
                    // complex property count of 0 means Servicer contains no nested complex
                    // values. Setting nullable to false makes Servicer a required value. Snapshot
                    // tracking detects changes by comparing current values with a stored copy.
                    // PreferField makes EF read and write the _servicer backing field rather than
                    // the property.
                    var servicerComplexProperty = declaringType.AddComplexProperty(
                        "Servicer",
                        typeof(SepaFinancialInstitutionIdentification),
                        "Priletra.life.data.EntityClasses.Banktransaktionen.DebitorKonto#SepaAccount.Servicer#SepaFinancialInstitutionIdentification",
                        typeof(SepaFinancialInstitutionIdentification),
                        propertyInfo: typeof(SepaAccount).GetProperty("Servicer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        fieldInfo: typeof(SepaAccount).GetField("_servicer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: false,
                        changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                        propertyCount: 6,
                        complexPropertyCount: 0);

                    // The positional arguments are the property info, the field info, the access
                    // mode, nullable (true), concurrency token (false), value generation, and the
                    // save behaviours before and after insert. BIC passes null for its field, so
                    // BIC has no backing field and is accessed through its property. Its length
                    // limit is 11.
                    var bIC = servicerComplexProperty.ComplexType.AddProperty(
                        "BIC",
                        typeof(string),
                        typeof(SepaFinancialInstitutionIdentification).GetProperty("BIC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        null,
                        PropertyAccessMode.PreferField,
                        true,
                        false,
                        ValueGenerated.Never,
                        PropertySaveBehavior.Save,
                        PropertySaveBehavior.Save,
                        maxLength: 11);
                    // The column name keeps the value unique within the shared transaction row,
                    // apart from any columns of other accounts.
                    bIC.AddAnnotation("Relational:ColumnName", "DebitorKontoServicerBIC");
                    // With strategy None, SQL Server does not generate a value for this column,
                    // which matches ValueGenerated.Never.
                    bIC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Unlike BIC, this property and the properties after it each have a private
                    // backing field, which PreferField reads and writes directly.
                    var clearingSystemMemberIdentification = servicerComplexProperty.ComplexType.AddProperty(
                        "ClearingSystemMemberIdentification",
                        typeof(string),
                        typeof(SepaFinancialInstitutionIdentification).GetProperty("ClearingSystemMemberIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(SepaFinancialInstitutionIdentification).GetField("_clearingSystemMemberIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        PropertyAccessMode.PreferField,
                        true,
                        false,
                        ValueGenerated.Never,
                        PropertySaveBehavior.Save,
                        PropertySaveBehavior.Save,
                        maxLength: 50);
                    // The column is named DebitorKontoClearingSystemMemberIdentification, with no
                    // Servicer part between the two names.
                    clearingSystemMemberIdentification.AddAnnotation("Relational:ColumnName", "DebitorKontoClearingSystemMemberIdentification");
                    clearingSystemMemberIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // The 70-character limit makes Name the longest of the six columns.
                    var name = servicerComplexProperty.ComplexType.AddProperty(
                        "Name",
                        typeof(string),
                        typeof(SepaFinancialInstitutionIdentification).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(SepaFinancialInstitutionIdentification).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        PropertyAccessMode.PreferField,
                        true,
                        false,
                        ValueGenerated.Never,
                        PropertySaveBehavior.Save,
                        PropertySaveBehavior.Save,
                        maxLength: 70);
                    name.AddAnnotation("Relational:ColumnName", "DebitorKontoServicerName");
                    name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // OtherId and OtherIssuer share the same 50-character limit.
                    var otherId = servicerComplexProperty.ComplexType.AddProperty(
                        "OtherId",
                        typeof(string),
                        typeof(SepaFinancialInstitutionIdentification).GetProperty("OtherId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(SepaFinancialInstitutionIdentification).GetField("_otherId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        PropertyAccessMode.PreferField,
                        true,
                        false,
                        ValueGenerated.Never,
                        PropertySaveBehavior.Save,
                        PropertySaveBehavior.Save,
                        maxLength: 50);
                    otherId.AddAnnotation("Relational:ColumnName", "DebitorKontoServicerOtherId");
                    otherId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var otherIssuer = servicerComplexProperty.ComplexType.AddProperty(
                        "OtherIssuer",
                        typeof(string),
                        typeof(SepaFinancialInstitutionIdentification).GetProperty("OtherIssuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(SepaFinancialInstitutionIdentification).GetField("_otherIssuer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        PropertyAccessMode.PreferField,
                        true,
                        false,
                        ValueGenerated.Never,
                        PropertySaveBehavior.Save,
                        PropertySaveBehavior.Save,
                        maxLength: 50);
                    // The column is named DebitorKontoOtherIssuer, with no Servicer part, whereas
                    // OtherId above maps to DebitorKontoServicerOtherId.
                    otherIssuer.AddAnnotation("Relational:ColumnName", "DebitorKontoOtherIssuer");
                    otherIssuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // VatID is limited to 30 characters and is nullable like the other five.
                    var vatID = servicerComplexProperty.ComplexType.AddProperty(
                        "VatID",
                        typeof(string),
                        typeof(SepaFinancialInstitutionIdentification).GetProperty("VatID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(SepaFinancialInstitutionIdentification).GetField("_vatID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        PropertyAccessMode.PreferField,
                        true,
                        false,
                        ValueGenerated.Never,
                        PropertySaveBehavior.Save,
                        PropertySaveBehavior.Save,
                        maxLength: 30);
                    vatID.AddAnnotation("Relational:ColumnName", "DebitorKontoServicerVatID");
                    vatID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // A null function name, SQL query, view name and view schema mean the complex
                    // type is read from the table named below and not from a function, a raw query
                    // or a view.
                    servicerComplexProperty.ComplexType.AddAnnotation("Relational:FunctionName", null);
                    // Schema and table together place Servicer's columns in
                    // QCASH.Banktransaktionen, the same table as the owning transaction.
                    servicerComplexProperty.ComplexType.AddAnnotation("Relational:Schema", "QCASH");
                    servicerComplexProperty.ComplexType.AddAnnotation("Relational:SqlQuery", null);
                    servicerComplexProperty.ComplexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                    servicerComplexProperty.ComplexType.AddAnnotation("Relational:ViewName", null);
                    servicerComplexProperty.ComplexType.AddAnnotation("Relational:ViewSchema", null);

                    // By this point the property has been added to declaringType, and all six of
                    // its properties carry their annotations.
                    return servicerComplexProperty;
                }
            }

        }
    }
}
