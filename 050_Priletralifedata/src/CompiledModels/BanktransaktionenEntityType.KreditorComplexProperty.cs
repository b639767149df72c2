/*
 * Builds the runtime model metadata for the Kreditor complex property of the Banktransaktionen
 * entity, so that its nine SepaPartyIdentification string members are stored as columns of the
 * owner's table. Create receives the entity type being built and attaches the complex property to
 * it. It then adds each member with its maximum length, nullability, access path and column name,
 * and finally tags the complex type with its schema and table. The member count declared when the
 * complex property is added has to match the number of members added after it.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        /// <summary>
        /// Stateless holder for the factory method: nothing is cached between calls, and all
        /// metadata ends up on the entity type passed to Create.
        /// </summary>
        public static class KreditorComplexProperty
        {
            /// <summary>
            /// declaringType should be the Banktransaktionen entity type, because the reflection
            /// lookups below target that CLR class and its Kreditor member.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // PreferField makes EF read and write Kreditor through the compiler-generated
                // backing field of the auto-property, not through its getter and setter.
                // propertyCount 9 declares how many members follow and matches the nine
                // AddProperty calls below, so adding or removing a member means changing this
                // number too.
                RuntimeComplexProperty complexProperty = declaringType.AddComplexProperty("Kreditor", typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification), "Priletra.life.data.EntityClasses.Banktransaktionen.Kreditor#SepaPartyIdentification", typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification), propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("Kreditor", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<Kreditor>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), propertyAccessMode: PropertyAccessMode.PreferField, propertyCount: 9);
                RuntimeComplexType complexType = complexProperty.ComplexType;
                // BIC gets no fieldInfo, so PreferField finds no field and EF falls back to the
                // public property. maxLength 11 caps the value at 11 characters, and nullable true
                // lets the column hold NULL.
                RuntimeProperty bic = complexType.AddProperty("BIC", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("BIC", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: null, beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 11, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                // Member columns are flattened into the owner's table, and the Kreditor prefix
                // gives each one its own name there; for example, BIC becomes KreditorBIC.
                bic.AddAnnotation("Relational:ColumnName", "KreditorBIC");
                // None tells the SQL Server provider not to generate values for this column, so
                // the value the object holds is saved as it is.
                bic.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Unlike BIC, this member maps to the private field _bankPartyIdentification. EF
                // writes that field directly and skips any logic in the setter. The limit is 50
                // characters.
                RuntimeProperty bankPartyIdentification = complexType.AddProperty("BankPartyIdentification", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("BankPartyIdentification", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_bankPartyIdentification", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                bankPartyIdentification.AddAnnotation("Relational:ColumnName", "KreditorBankPartyIdentification");
                bankPartyIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // At 30 characters this is the tightest limit after BIC; it uses the same
                // field-based access and a Kreditor-prefixed column.
                RuntimeProperty creditorSchemeIdentification = complexType.AddProperty("CreditorSchemeIdentification", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("CreditorSchemeIdentification", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_creditorSchemeIdentification", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 30, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                creditorSchemeIdentification.AddAnnotation("Relational:ColumnName", "KreditorCreditorSchemeIdentification");
                creditorSchemeIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Like BIC, no backing field is given, so access goes through the EBICSPartnerId
                // property; the limit is 50 characters.
                RuntimeProperty ebicsPartnerId = complexType.AddProperty("EBICSPartnerId", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("EBICSPartnerId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: null, beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                ebicsPartnerId.AddAnnotation("Relational:ColumnName", "KreditorEBICSPartnerId");
                ebicsPartnerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Issuer, Name and OtherIdentification each allow 70 characters, the widest limit
                // in this type.
                RuntimeProperty issuer = complexType.AddProperty("Issuer", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("Issuer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_issuer", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 70, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                issuer.AddAnnotation("Relational:ColumnName", "KreditorIssuer");
                issuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                RuntimeProperty name = complexType.AddProperty("Name", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("Name", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_name", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 70, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                name.AddAnnotation("Relational:ColumnName", "KreditorName");
                name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                RuntimeProperty otherIdentification = complexType.AddProperty("OtherIdentification", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("OtherIdentification", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_otherIdentification", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 70, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                otherIdentification.AddAnnotation("Relational:ColumnName", "KreditorOtherIdentification");
                otherIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Both scheme name members allow 50 characters and are accessed through their
                // private fields.
                RuntimeProperty schemeNameCode = complexType.AddProperty("SchemeNameCode", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("SchemeNameCode", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_schemeNameCode", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                schemeNameCode.AddAnnotation("Relational:ColumnName", "KreditorSchemeNameCode");
                schemeNameCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                RuntimeProperty schemeNameProprietary = complexType.AddProperty("SchemeNameProprietary", typeof(string), jsonValueReaderWriter: null, propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetProperty("SchemeNameProprietary", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance), fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.SepaPartyIdentification).GetField("_schemeNameProprietary", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance), beforeSaveBehavior: PropertySaveBehavior.Save, maxLength: 50, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
                schemeNameProprietary.AddAnnotation("Relational:ColumnName", "KreditorSchemeNameProprietary");
                schemeNameProprietary.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // With null function, SQL query and view annotations, the complex type maps only
                // to a table, not to a function, raw query or view.
                complexType.AddAnnotation("Relational:FunctionName", null);
                // Together with the table name below, this places all Kreditor-prefixed columns in
                // QCASH.Banktransaktionen.
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                // The caller gets back the fully configured property.
                return complexProperty;
            }
        }
    }
}
