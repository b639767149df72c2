/*
 * Builds the compiled Entity Framework Core runtime metadata for the CertificatesHistory entity.
 * Create registers the entity type with its six scalar properties, its primary key and one index.
 * CreateForeignKey1 then adds the required cascade relationship to Certificates and the
 * navigations on both sides. CreateAnnotations maps the type to a SQL Server table. Create must
 * run first, because the other two methods look up the properties and entity type it adds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels;

[EntityFrameworkInternal]
public class CertificatesHistoryEntityType
{
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        // The counts match what gets added: six properties here, one index and one key below, and
        // one foreign key and one navigation on this type in CreateForeignKey1.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.CertificatesHistory",
            typeof(CertificatesHistory),
            baseEntityType,
            propertyCount: 6,
            navigationCount: 1,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // The database fills ID as an identity column on insert, and a value of 0 (the sentinel)
        // counts as unset. Changing ID after it has been saved throws.
        var id = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(CertificatesHistory).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // ActionDate is not generated, and its sentinel is default(DateTime), the value of a new,
        // unassigned instance.
        var actionDate = runtimeEntityType.AddProperty(
            "ActionDate",
            typeof(DateTime),
            propertyInfo: typeof(CertificatesHistory).GetProperty("ActionDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<ActionDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        actionDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // ActionText is not marked nullable, so it is required and limited to 50 characters.
        var actionText = runtimeEntityType.AddProperty(
            "ActionText",
            typeof(string),
            propertyInfo: typeof(CertificatesHistory).GetProperty("ActionText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<ActionText>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            maxLength: 50);
        actionText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var certificateID = runtimeEntityType.AddProperty(
            "CertificateID",
            typeof(int),
            propertyInfo: typeof(CertificatesHistory).GetProperty("CertificateID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<CertificateID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        certificateID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Details is the only property that may be null.
        var details = runtimeEntityType.AddProperty(
            "Details",
            typeof(string),
            propertyInfo: typeof(CertificatesHistory).GetProperty("Details", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<Details>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        details.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var userID = runtimeEntityType.AddProperty(
            "UserID",
            typeof(int),
            propertyInfo: typeof(CertificatesHistory).GetProperty("UserID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<UserID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        userID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The primary key is ID alone.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // This unnamed index covers CertificateID, the column the foreign key below is built on.
        var index = runtimeEntityType.AddIndex(
            new[] { certificateID });

        return runtimeEntityType;
    }

    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // CertificateID is tied to the principal key found on the principal's UserID property. The
        // relationship is required, and deleting the principal row cascades to its history rows.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(
            new[] { declaringEntityType.FindProperty("CertificateID") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("UserID") }),
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // Certificate is the reference navigation on the dependent side, read and written through
        // its compiler-generated backing field.
        var certificate = declaringEntityType.AddNavigation(
            "Certificate",
            runtimeForeignKey,
            onDependent: true,
            typeof(Certificates),
            propertyInfo: typeof(CertificatesHistory).GetProperty("Certificate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(CertificatesHistory).GetField("<Certificate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // CertificatesHistories is the inverse collection on Certificates, typed as
        // List<CertificatesHistory>.
        var certificatesHistories = principalEntityType.AddNavigation(
            "CertificatesHistories",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<CertificatesHistory>),
            propertyInfo: typeof(Certificates).GetProperty("CertificatesHistories", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Certificates).GetField("<CertificatesHistories>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the type to the CertificatesHistory table in the EMAW schema. The null function, query
    /// and view annotations mean it is not mapped to any of those. Setting UseSqlOutputClause to
    /// false stops SQL Server saves from using an OUTPUT clause to read back generated values.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "CertificatesHistory");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
