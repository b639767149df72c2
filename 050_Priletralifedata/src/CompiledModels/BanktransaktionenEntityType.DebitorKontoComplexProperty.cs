/*
 * Builds the runtime EF Core metadata for DebitorKonto on Banktransaktionen, a SepaAccount complex
 * property whose six string members are flattened into columns of the owning table. Create
 * registers the complex property on the entity type it is given and adds each scalar member with
 * its length limit and column name. It then hands the resulting complex type to the nested Owner
 * and Servicer builders and tags it with the table mapping. Those nested builders work on the
 * complex type produced here, so their calls must follow the AddComplexProperty step.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static partial class DebitorKontoComplexProperty
        {
            /// <summary>
            /// The caller must pass the Banktransaktionen runtime entity type, because the CLR
            /// property and backing field are looked up on that class, not on declaringType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // PreferField makes EF read and write the compiler-generated backing field of the
                // DebitorKonto auto-property rather than its accessors. propertyCount 6 and
                // complexPropertyCount 2 match the six AddProperty calls and the two nested Create
                // calls below, so adding or removing a member means changing these numbers too.
                // The null-forgiving reflection lookups assume the property and field exist
                // exactly as named, and a rename makes them return null.
                var propertyInfo = declaringType.AddComplexProperty(
                    "DebitorKonto",
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount),
                    "Priletra.life.data.EntityClasses.Banktransaktionen.DebitorKonto#SepaAccount",
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount),
                    typeof(global::Priletra.life.data.EntityClasses.Banktransaktionen).GetProperty("DebitorKonto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(global::Priletra.life.data.EntityClasses.Banktransaktionen).GetField("<DebitorKonto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    propertyCount: 6,
                    complexPropertyCount: 2);

                // Every member below is added to this complex type, not to the entity, so it
                // belongs to the SepaAccount shape and is reached through DebitorKonto.
                var complexType = propertyInfo.ComplexType;

                // Currency is optional and capped at 3 characters, and EF uses the private field
                // _currency instead of the property setter.
                var currency = complexType.AddProperty(
                    "Currency",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("Currency", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_currency", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 3);
                // Because the member is flattened into the Banktransaktionen table, it needs its
                // own column name; Currency is stored as DebitorKontoCurrency.
                currency.AddAnnotation("Relational:ColumnName", "DebitorKontoCurrency");
                // None marks the column as an ordinary value that SQL Server does not generate, so
                // EF sends whatever value the object holds.
                currency.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // IBAN is the only member given no backing field, so EF has to go through the IBAN
                // property accessors despite PreferField; values are capped at 34 characters.
                var iBAN = complexType.AddProperty(
                    "IBAN",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("IBAN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 34);
                iBAN.AddAnnotation("Relational:ColumnName", "DebitorKontoIBAN");
                iBAN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Name allows up to 70 characters and is read and written through _name.
                var name = complexType.AddProperty(
                    "Name",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 70);
                name.AddAnnotation("Relational:ColumnName", "DebitorKontoName");
                name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // OtherId is capped at 30 characters, while OtherSchemeNameCode and TypeCode below
                // allow 50.
                var otherId = complexType.AddProperty(
                    "OtherId",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("OtherId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_otherId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 30);
                otherId.AddAnnotation("Relational:ColumnName", "DebitorKontoOtherId");
                otherId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var otherSchemeNameCode = complexType.AddProperty(
                    "OtherSchemeNameCode",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("OtherSchemeNameCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_otherSchemeNameCode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                otherSchemeNameCode.AddAnnotation("Relational:ColumnName", "DebitorKontoOtherSchemeNameCode");
                otherSchemeNameCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var typeCode = complexType.AddProperty(
                    "TypeCode",
                    typeof(string),
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("TypeCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    typeof(global::Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_typeCode", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                typeCode.AddAnnotation("Relational:ColumnName", "DebitorKontoTypeCode");
                typeCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The two nested SepaAccount parts are built on this complex type, which is why it
                // has to exist first; these calls fill the two slots reserved by
                // complexPropertyCount.
                global::Priletra.life.data.CompiledModels.BanktransaktionenEntityType.DebitorKontoComplexProperty.OwnerComplexProperty.Create(complexType);
                global::Priletra.life.data.CompiledModels.BanktransaktionenEntityType.DebitorKontoComplexProperty.ServicerComplexProperty.Create(complexType);

                // The complex type repeats its owner's relational mapping: no function, SQL query
                // or view, schema QCASH and table Banktransaktionen. Its columns are therefore
                // read and written as part of the entity's own row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The property is already attached to declaringType, so it stays registered even
                // if the caller ignores the return value.
                return propertyInfo;
            }
        }
    }
}
