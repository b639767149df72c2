/*
 * Describes to Entity Framework Core, at runtime, how the DebitorAgent value on a
 * Banktransaktionen row maps to the database. Create adds a complex property of type
 * SepaFinancialInstitutionIdentification to the given entity type, then adds its six string
 * members with their length limits, column names and save rules. Each member is stored as its own
 * column in the Banktransaktionen table of schema QCASH, named with the prefix DebitorAgent.
 * Create expects the runtime entity type of Banktransaktionen, because it reflects over that class
 * for the DebitorAgent property and its backing field.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static class DebitorAgentComplexProperty
        {
            /// <summary>
            /// Returns the new complex property, whose complex type already holds all six members
            /// and the table annotations.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The GetProperty and GetField results are null-forgiven, so a renamed member or a
                // DebitorAgent that is no longer an auto-property makes the lookup return null.
                // PreferField makes Entity Framework read and write through the backing field
                // rather than the setter. With Snapshot tracking, changes are found by comparing
                // current values with a stored copy. propertyCount must match the six AddProperty
                // calls below.
                var property = declaringType.AddComplexProperty(
                    "DebitorAgent",
                    typeof(SepaFinancialInstitutionIdentification),
                    "Priletra.life.data.EntityClasses.Banktransaktionen.DebitorAgent#SepaFinancialInstitutionIdentification",
                    typeof(SepaFinancialInstitutionIdentification),
                    typeof(Banktransaktionen).GetProperty("DebitorAgent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(Banktransaktionen).GetField("<DebitorAgent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    false,
                    false,
                    ChangeTrackingStrategy.Snapshot,
                    null,
                    propertyCount: 6);
                var complexType = property.ComplexType;
                // BIC is the one member given no backing field, so it is accessed through its
                // public property. Every member is nullable with no sentinel, and is saved on both
                // insert and update. The limit here is 11 characters.
                var bIC = complexType.AddProperty("BIC", typeof(string), typeof(SepaFinancialInstitutionIdentification).GetProperty("BIC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, sentinel: null, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 11, valueGenerated: ValueGenerated.Never);
                // Without this column name, the member would not get the prefixed column, and the
                // six members would not line up with the DebitorAgent columns of
                // Banktransaktionen.
                bIC.AddAnnotation("Relational:ColumnName", "DebitorAgentBIC");
                // Strategy None means SQL Server does not generate these values, for example as an
                // identity.
                bIC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The private field _clearingSystemMemberIdentification is used for reads and
                // writes, and the value may hold at most 50 characters.
                var clearingSystemMemberIdentification = complexType.AddProperty("ClearingSystemMemberIdentification", typeof(string), typeof(SepaFinancialInstitutionIdentification).GetProperty("ClearingSystemMemberIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, typeof(SepaFinancialInstitutionIdentification).GetField("_clearingSystemMemberIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, sentinel: null, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, valueGenerated: ValueGenerated.Never);
                clearingSystemMemberIdentification.AddAnnotation("Relational:ColumnName", "DebitorAgentClearingSystemMemberIdentification");
                clearingSystemMemberIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Name allows 70 characters, the longest limit of the six members.
                var name = complexType.AddProperty("Name", typeof(string), typeof(SepaFinancialInstitutionIdentification).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, typeof(SepaFinancialInstitutionIdentification).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, sentinel: null, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 70, valueGenerated: ValueGenerated.Never);
                name.AddAnnotation("Relational:ColumnName", "DebitorAgentName");
                name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // OtherId and OtherIssuer both allow 50 characters, and each has its own private
                // field.
                var otherId = complexType.AddProperty("OtherId", typeof(string), typeof(SepaFinancialInstitutionIdentification).GetProperty("OtherId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, typeof(SepaFinancialInstitutionIdentification).GetField("_otherId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, sentinel: null, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, valueGenerated: ValueGenerated.Never);
                otherId.AddAnnotation("Relational:ColumnName", "DebitorAgentOtherId");
                otherId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var otherIssuer = complexType.AddProperty("OtherIssuer", typeof(string), typeof(SepaFinancialInstitutionIdentification).GetProperty("OtherIssuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, typeof(SepaFinancialInstitutionIdentification).GetField("_otherIssuer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, sentinel: null, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, valueGenerated: ValueGenerated.Never);
                otherIssuer.AddAnnotation("Relational:ColumnName", "DebitorAgentOtherIssuer");
                otherIssuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // VatID is capped at 30 characters.
                var vatID = complexType.AddProperty("VatID", typeof(string), typeof(SepaFinancialInstitutionIdentification).GetProperty("VatID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, typeof(SepaFinancialInstitutionIdentification).GetField("_vatID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, sentinel: null, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Save, maxLength: 30, valueGenerated: ValueGenerated.Never);
                vatID.AddAnnotation("Relational:ColumnName", "DebitorAgentVatID");
                vatID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The null function, SQL query and view annotations leave the complex type mapped
                // to the table alone.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // The table name is the same as the owning entity's, so the DebitorAgent columns
                // sit in the same rows as the rest of each transaction.
                complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The returned property is the same instance that was added to declaringType
                // above.
                return property;
            }
        }
    }
}
