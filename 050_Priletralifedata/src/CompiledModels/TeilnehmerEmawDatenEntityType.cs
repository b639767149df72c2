/*
 * Builds the runtime Entity Framework Core metadata for the TeilnehmerEmawDaten entity, so the
 * model is available without being built from configuration at startup. Create registers the
 * entity's scalar columns, its twenty-two complex properties, its primary key and two indexes on
 * the supplied RuntimeModel. CreateForeignKey1 later links the entity to Teilnahmeverlauf through
 * RegistrierungID and adds the navigations on both sides. Create must run for both entity types
 * before CreateForeignKey1, because the foreign key looks up properties and a key that only exist
 * once those calls have finished.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer;
using Microsoft.EntityFrameworkCore.SqlServer.Diagnostics.Internal;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class TeilnehmerEmawDatenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the model how many members this type will receive. propertyCount 10
            // matches the ten AddProperty calls and complexPropertyCount 22 matches the twenty-two
            // complex property calls below, so adding or removing a member here means adjusting
            // the matching number.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerEmawDaten",
                typeof(TeilnehmerEmawDaten),
                baseEntityType,
                propertyCount: 10,
                complexPropertyCount: 22,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is generated by the database on insert. Sentinel 0 marks an unset value, so a new
            // entity with ID 0 gets a database value, while any other value is sent as given. The
            // Throw save behavior makes a change to ID after saving fail instead of being written.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The identity-column strategy tells the SQL Server provider to let the column's
            // IDENTITY produce the key.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each string property is nullable with a maximum length, here 32 characters, which
            // limits the column size and the values that may be stored. The property and its
            // backing field are both resolved by reflection, so renaming either on the entity
            // class breaks this lookup.
            var apAnrede = runtimeEntityType.AddProperty(
                "ApAnrede",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("ApAnrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<ApAnrede>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 32);
            // Strategy None marks an ordinary column the database does not generate. Every
            // property other than ID in this method gets the same annotation.
            apAnrede.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var apEMail = runtimeEntityType.AddProperty(
                "ApEMail",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("ApEMail", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<ApEMail>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            apEMail.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var apName = runtimeEntityType.AddProperty(
                "ApName",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("ApName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<ApName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            apName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var apTelefon = runtimeEntityType.AddProperty(
                "ApTelefon",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("ApTelefon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<ApTelefon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 32);
            apTelefon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BemerkungCoSach allows the longest bounded text on this entity, 1024 characters.
            var bemerkungCoSach = runtimeEntityType.AddProperty(
                "BemerkungCoSach",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("BemerkungCoSach", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<BemerkungCoSach>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1024);
            bemerkungCoSach.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bemerkungen sets no maxLength, so unlike the bounded strings above its length is not
            // limited by this metadata. Eigenschaften below is declared the same way.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RegistrierungID is a non-nullable int and serves as the foreign key column that
            // CreateForeignKey1 binds to Teilnahmeverlauf. Sentinel 0 is the CLR default, which
            // counts as "not set".
            var registrierungID = runtimeEntityType.AddProperty(
                "RegistrierungID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("RegistrierungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<RegistrierungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            registrierungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other strings, VerfahrenszweigNummer omits nullable: true, so a value is
            // required, and it holds at most 2 characters.
            var verfahrenszweigNummer = runtimeEntityType.AddProperty(
                "VerfahrenszweigNummer",
                typeof(string),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("VerfahrenszweigNummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<VerfahrenszweigNummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 2);
            verfahrenszweigNummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each call adds one complex property, with its own nested columns, to this entity.
            // They run after the scalar properties and before the key and indexes are defined.
            AbsageAAComplexProperty.Create(runtimeEntityType);
            AbsageTrägerComplexProperty.Create(runtimeEntityType);
            AnmeldungComplexProperty.Create(runtimeEntityType);
            AnmeldungKontaktComplexProperty.Create(runtimeEntityType);
            AsaPhase1EndeComplexProperty.Create(runtimeEntityType);
            AustrittComplexProperty.Create(runtimeEntityType);
            AustrittAblehnungComplexProperty.Create(runtimeEntityType);
            AustrittBestätigungComplexProperty.Create(runtimeEntityType);
            AustrittVorzeitigAAComplexProperty.Create(runtimeEntityType);
            AustrittVorzeitigTrägerComplexProperty.Create(runtimeEntityType);
            EintrittComplexProperty.Create(runtimeEntityType);
            FragebogenEsfComplexProperty.Create(runtimeEntityType);
            KundendatenComplexProperty.Create(runtimeEntityType);
            LöschungAusEmawComplexProperty.Create(runtimeEntityType);
            MassnahmeComplexProperty.Create(runtimeEntityType);
            NichtantrittAblehnungComplexProperty.Create(runtimeEntityType);
            NichtantrittBestätigungComplexProperty.Create(runtimeEntityType);
            NichtantrittTrägerComplexProperty.Create(runtimeEntityType);
            RueckmeldungKontaktComplexProperty.Create(runtimeEntityType);
            TraegerComplexProperty.Create(runtimeEntityType);
            ZusageAAComplexProperty.Create(runtimeEntityType);
            ZusageTrägerComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone and becomes the primary key. CreateForeignKey1 on other
            // dependents can only find this entity's ID key after this step.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Adds a non-unique index on RegistrierungID, which supports lookups through the
            // foreign key to Teilnahmeverlauf.
            var index = runtimeEntityType.AddIndex(
                new[] { registrierungID });

            // A second non-unique index covers VerfahrenszweigNummer. Both indexes are unnamed,
            // matching unnamedIndexCount 2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { verfahrenszweigNummer });

            // The caller keeps the returned type so it can pass it into CreateForeignKey1 after
            // all entity types exist.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity as the dependent to Teilnahmeverlauf as the principal.
        /// declaringEntityType must be the type returned by this class's Create, and
        /// principalEntityType must already have a key on ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindKey returns the principal's key on ID, which exists only if the principal's
            // Create has already run. Cascade means deleting a Teilnahmeverlauf also deletes its
            // TeilnehmerEmawDaten rows. required: true means every row must reference an existing
            // registration.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RegistrierungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the reference navigation Registrierung on the dependent side (onDependent:
            // true), typed as Teilnahmeverlauf. It is bound through the same reflection lookup of
            // property and backing field as the scalar properties.
            var registrierung = declaringEntityType.AddNavigation("Registrierung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(TeilnehmerEmawDaten).GetProperty("Registrierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(TeilnehmerEmawDaten).GetField("<Registrierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Adds the inverse collection EmawDaten on Teilnahmeverlauf (onDependent: false),
            // typed as List<TeilnehmerEmawDaten>. Both navigations share one foreign key, so
            // loading either side also populates the other.
            var eMawDaten = principalEntityType.AddNavigation("EmawDaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<TeilnehmerEmawDaten>),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("EmawDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<EmawDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The foreign key is returned to the caller that assembles the model, while the
            // navigations stay registered on the entity types themselves.
            return runtimeForeignKey;
        }
    }
}
