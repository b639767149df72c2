/*
 * Builds the Entity Framework Core runtime metadata for the KreditorAgent value of a
 * Banktransaktionen entity. The value is a required complex property whose six nullable string
 * members are stored as prefixed columns in the Banktransaktionen table of schema QCASH. Create
 * takes the owning runtime entity type and registers the complex property with accessors found by
 * reflection. It then adds each member with its length limit and column name, and finally tags the
 * complex type with its table mapping. The entity type passed in must already exist, and the
 * caller receives the finished complex property.
 */
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static class KreditorAgentComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 6 equals the six AddProperty calls below. All reflection lookups
                // use DeclaredOnly, so a member declared only on a base class would not be found.
                // nullable: false makes KreditorAgent itself required on every row, while each of
                // its members may still be null.
                var runtimeComplexProperty = ((RuntimeTypeBase)declaringType).AddComplexProperty(
                    "KreditorAgent",
                    typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification),
                    "Priletra.life.data.EntityClasses.Banktransaktionen.KreditorAgent#SepaFinancialInstitutionIdentification",
                    typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("KreditorAgent", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<KreditorAgent>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 6);

                // Members are added to this complex type and not to the entity type, so they stay
                // grouped under KreditorAgent.
                var complexType = runtimeComplexProperty.ComplexType;

                // BIC is the only member registered without fieldInfo, so it is read and written
                // through its public property alone. maxLength 11 fits the longer of the two BIC
                // forms.
                var bIC = ((RuntimeTypeBase)complexType).AddProperty(
                    "BIC",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("BIC", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 11);
                // The KreditorAgent prefix keeps this column name unique within the
                // Banktransaktionen table. Changing the text here changes the column that is
                // queried.
                bIC.AddAnnotation("Relational:ColumnName", "KreditorAgentBIC");
                // None means SQL Server generates no value for this column, so whatever the entity
                // holds is written as is.
                bIC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The _clearingSystemMemberIdentification field is looked up by name, so renaming
                // that field leaves fieldInfo null.
                var clearingSystemMemberIdentification = ((RuntimeTypeBase)complexType).AddProperty(
                    "ClearingSystemMemberIdentification",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("ClearingSystemMemberIdentification", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_clearingSystemMemberIdentification", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                // Up to 50 characters are stored in this prefixed column.
                clearingSystemMemberIdentification.AddAnnotation("Relational:ColumnName", "KreditorAgentClearingSystemMemberIdentification");
                clearingSystemMemberIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Name allows 70 characters, the largest limit among these members.
                var name = ((RuntimeTypeBase)complexType).AddProperty(
                    "Name",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 70);
                // The column is named KreditorAgentName, not Name, so the entity's own columns
                // stay separate from this value's columns.
                name.AddAnnotation("Relational:ColumnName", "KreditorAgentName");
                name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // OtherId and OtherIssuer each allow 50 characters and map through their private
                // backing fields.
                var otherId = ((RuntimeTypeBase)complexType).AddProperty(
                    "OtherId",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("OtherId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_otherId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                otherId.AddAnnotation("Relational:ColumnName", "KreditorAgentOtherId");
                otherId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // OtherIssuer has the same shape as OtherId: a nullable string of up to 50
                // characters.
                var otherIssuer = ((RuntimeTypeBase)complexType).AddProperty(
                    "OtherIssuer",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("OtherIssuer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_otherIssuer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                otherIssuer.AddAnnotation("Relational:ColumnName", "KreditorAgentOtherIssuer");
                otherIssuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // VatID has the shortest limit of the fields backed by a private field, at 30
                // characters.
                var vatID = ((RuntimeTypeBase)complexType).AddProperty(
                    "VatID",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("VatID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_vatID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 30);
                // Renaming this column also requires matching changes in the database schema.
                vatID.AddAnnotation("Relational:ColumnName", "KreditorAgentVatID");
                vatID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These null annotations state that the complex type is not mapped to a function,
                // a raw SQL query or a view.
                complexType.AddAnnotation("Relational:FunctionName", null);
                // The schema and table match the owning entity, so the six columns are stored
                // inline in the same Banktransaktionen rows.
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller attaches this property to the entity type's metadata.
                return runtimeComplexProperty;
            }
        }
    }
}
