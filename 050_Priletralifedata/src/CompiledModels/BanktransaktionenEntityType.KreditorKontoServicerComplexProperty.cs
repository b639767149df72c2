/*
 * Registers the Servicer part of a Banktransaktionen's KreditorKonto, a
 * SepaFinancialInstitutionIdentification held inside SepaAccount, with the EF Core runtime model.
 * Create adds the Servicer complex property to the SepaAccount complex type it is given, then adds
 * six optional string properties to the new inner type. Each property gets a fixed column name and
 * a length limit. Finally the inner type is tied to the QCASH.Banktransaktionen table, so its
 * values are stored as columns of the transaction row rather than in a table of their own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.ValueTypeClasses;
#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    public partial class BanktransaktionenEntityType
    {
        public static partial class KreditorKontoComplexProperty
        {
            public static class ServicerComplexProperty
            {
                /// <summary>
                /// Expects declaringType to be the runtime complex type for SepaAccount. The
                /// Servicer property and private field are looked up on SepaAccount, and with
                /// DeclaredOnly set, inherited members would not be found.
                /// </summary>
                public static RuntimeComplexProperty Create(
                    RuntimeComplexType declaringType)
                {
                    // propertyCount: 6 must stay equal to the number of AddProperty calls below.
                    // Change it whenever a property is added or removed.
                    var servicer = declaringType.AddComplexProperty(
                        "Servicer",
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification),
                        "Priletra.life.data.EntityClasses.Banktransaktionen.KreditorKonto#SepaAccount.Servicer#SepaFinancialInstitutionIdentification",
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaAccount).GetProperty("Servicer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(Priletra.life.data.ValueTypeClasses.SepaAccount).GetField("_servicer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        propertyCount: 6);
                    // All six scalar properties are attached to this inner type, not to
                    // declaringType.
                    var runtimeType = servicer.ComplexType;

                    // BIC is the only property added without a backing field, so EF reaches it
                    // through the public property alone. The other five also pass their private
                    // underscore fields. A limit of 11 fits an 11-character BIC.
                    var bIC = runtimeType.AddProperty(
                        "BIC",
                        typeof(string),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("BIC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        nullable: true,
                        maxLength: 11);
                    // Column names must match the existing table exactly. Renaming one here
                    // without changing the database would break reads and writes of that value.
                    bIC.AddAnnotation("Relational:ColumnName", "KreditorKontoServicerBIC");
                    // None means the database never generates these values. They are always
                    // written from the object.
                    bIC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var clearingSystemMemberIdentification = runtimeType.AddProperty(
                        "ClearingSystemMemberIdentification",
                        typeof(string),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("ClearingSystemMemberIdentification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_clearingSystemMemberIdentification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        nullable: true,
                        maxLength: 50);
                    // Unlike BIC, Name and VatID, this column name leaves out the Servicer
                    // segment.
                    clearingSystemMemberIdentification.AddAnnotation("Relational:ColumnName", "KreditorKontoClearingSystemMemberIdentification");
                    clearingSystemMemberIdentification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var name = runtimeType.AddProperty(
                        "Name",
                        typeof(string),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        nullable: true,
                        maxLength: 70);
                    name.AddAnnotation("Relational:ColumnName", "KreditorKontoServicerName");
                    name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var otherId = runtimeType.AddProperty(
                        "OtherId",
                        typeof(string),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("OtherId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_otherId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        nullable: true,
                        maxLength: 50);
                    // The column name ends in a trailing 1 and has no Servicer segment. Keep it as
                    // written so it still lines up with its database column.
                    otherId.AddAnnotation("Relational:ColumnName", "KreditorKontoOtherId1");
                    otherId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var otherIssuer = runtimeType.AddProperty(
                        "OtherIssuer",
                        typeof(string),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("OtherIssuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_otherIssuer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        nullable: true,
                        maxLength: 50);
                    otherIssuer.AddAnnotation("Relational:ColumnName", "KreditorKontoOtherIssuer");
                    otherIssuer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var vatID = runtimeType.AddProperty(
                        "VatID",
                        typeof(string),
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetProperty("VatID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        typeof(Priletra.life.data.ValueTypeClasses.SepaFinancialInstitutionIdentification).GetField("_vatID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                        nullable: true,
                        maxLength: 30);
                    vatID.AddAnnotation("Relational:ColumnName", "KreditorKontoServicerVatID");
                    vatID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Null function, SQL query, view and view schema mean this type maps only to a
                    // table, not to a function, a raw query or a view.
                    runtimeType.AddAnnotation("Relational:FunctionName", null);
                    runtimeType.AddAnnotation("Relational:Schema", "QCASH");
                    runtimeType.AddAnnotation("Relational:SqlQuery", null);
                    // The table and schema are those of the owning entity. Every nullable column
                    // therefore sits in the same Banktransaktionen row, and a transaction without
                    // a servicer simply leaves them empty.
                    runtimeType.AddAnnotation("Relational:TableName", "Banktransaktionen");
                    runtimeType.AddAnnotation("Relational:ViewName", null);
                    runtimeType.AddAnnotation("Relational:ViewSchema", null);

                    // The caller receives the complex property itself, not runtimeType, and can
                    // add it to the model tree above.
                    return servicer;
                }
            }
        }
    }
}
