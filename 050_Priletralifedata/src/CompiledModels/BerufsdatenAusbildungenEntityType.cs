#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of Entity Framework Core's internal API surface. Its
    /// static methods add metadata to runtime model objects and hold no state of their own between
    /// calls.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class BerufsdatenAusbildungenEntityType
    {
        /// <summary>
        /// Fills in the new type in a fixed order: scalar properties, then complex properties, then
        /// the key and indexes. AddKey and AddIndex take the RuntimeProperty objects that
        /// AddProperty returned, so they must come after those calls. Foreign keys are not added
        /// here. The CreateForeignKeyN methods find these properties again by their string names,
        /// so a name changed here must also be changed there. A null baseEntityType, the default,
        /// gives the type no base type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here match what this method adds below: fifteen AddProperty calls,
            // four complex property calls, five AddIndex calls and one AddKey call. The five
            // foreign keys match the five CreateForeignKeyN methods. When a member is added or
            // removed, the matching count has to change with it. The first argument is the type's
            // full CLR name, paired with the typeof of the same class.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BerufsdatenAusbildungen",
                typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen),
                baseEntityType,
                propertyCount: 15,
                complexPropertyCount: 4,
                navigationCount: 6,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);

            // ID is filled by the store. With ValueGenerated.OnAdd and sentinel 0, an entity added
            // with ID 0 counts as having no value, so the insert leaves ID to the database and the
            // new number is copied back into the entity after saving. A new entity with a nonzero
            // ID is sent as it is. PropertySaveBehavior.Throw makes any later change to ID fail at
            // save time instead of being written. The lookups bind the public property and its
            // auto-property backing field, and they find nothing if either is renamed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column. It is the only property in
            // this file with a generating strategy, and SQL Server allows one identity column per
            // table.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Abschluss is an optional string (nullable: true) limited to 200 characters. The
            // limit becomes the column and parameter size in the relational mapping.
            var abschluss = runtimeEntityType.AddProperty(
                "Abschluss",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Abschluss", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Abschluss>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            // Every property other than ID, complex members included, gets strategy None, so no
            // identity or sequence strategy is applied to it.
            abschluss.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AkademischerAbschlussID is the nullable foreign-key column used by
            // CreateForeignKey1. Null means the row has no linked Schulabschluesse, and the index
            // added further down covers this column.
            var akademischerAbschlussID = runtimeEntityType.AddProperty(
                "AkademischerAbschlussID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("AkademischerAbschlussID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<AkademischerAbschlussID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            akademischerAbschlussID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AnsprechpartnerBetriebID is the nullable column that CreateForeignKey2 links to a
            // KontakteAnsprechpartner row. A null value leaves the AnsprechpartnerBetrieb
            // navigation empty.
            var ansprechpartnerBetriebID = runtimeEntityType.AddProperty(
                "AnsprechpartnerBetriebID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("AnsprechpartnerBetriebID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<AnsprechpartnerBetriebID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ansprechpartnerBetriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Ausbildungsberuf is passed without nullable: true, so it is a required string of at
            // most 256 characters. It is the only required string among the entity's own scalar
            // properties. Every other string here is nullable.
            var ausbildungsberuf = runtimeEntityType.AddProperty(
                "Ausbildungsberuf",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Ausbildungsberuf", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Ausbildungsberuf>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 256);
            ausbildungsberuf.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AusbildungsbetriebID is the nullable column that CreateForeignKey3 links to the ID
            // key of Kontakte.
            var ausbildungsbetriebID = runtimeEntityType.AddProperty(
                "AusbildungsbetriebID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("AusbildungsbetriebID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<AusbildungsbetriebID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ausbildungsbetriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Ausbildungsform is a plain nullable int. None of the foreign keys in this file uses
            // it, so the model does not check it against any other table.
            var ausbildungsform = runtimeEntityType.AddProperty(
                "Ausbildungsform",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Ausbildungsform", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Ausbildungsform>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            ausbildungsform.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bemerkungen is nullable and has no maxLength, so this metadata sets no length limit
            // for it, unlike the other strings.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BerufsdatenTeilnehmerID is a non-nullable int and the column of the required foreign
            // key in CreateForeignKey4. With sentinel 0, a new row holding 0 here has no parent
            // yet. The key must be set, either directly or by assigning the Berufsdaten
            // navigation, before the row can be saved against an existing principal.
            var berufsdatenTeilnehmerID = runtimeEntityType.AddProperty(
                "BerufsdatenTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("BerufsdatenTeilnehmerID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<BerufsdatenTeilnehmerID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            berufsdatenTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DKZ is an optional string limited to 20 characters. The name is used as it stands
            // for both the property and its backing field.
            var dKZ = runtimeEntityType.AddProperty(
                "DKZ",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("DKZ", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<DKZ>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            dKZ.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // EintragungInstitut (at most 100 characters) and EintragungNr below (at most 50) are
            // both optional strings with their own limits.
            var eintragungInstitut = runtimeEntityType.AddProperty(
                "EintragungInstitut",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("EintragungInstitut", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<EintragungInstitut>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            eintragungInstitut.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var eintragungNr = runtimeEntityType.AddProperty(
                "EintragungNr",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("EintragungNr", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<EintragungNr>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            eintragungNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IstAktuell is a required bool. Its sentinel false equals default(bool), and the
            // property has no store-generated value, so an instance that never sets it is saved as
            // false.
            var istAktuell = runtimeEntityType.AddProperty(
                "IstAktuell",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("IstAktuell", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<IstAktuell>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            istAktuell.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a required int with sentinel 0. As with IstAktuell, nothing is generated
            // for it, so the value on the entity is what gets written, including 0.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Status", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Status>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is the nullable column of CreateForeignKey5. Its delete behavior
            // SetNull relies on this column accepting null.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("TeilnahmeverlaufID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<TeilnahmeverlaufID>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Complex properties are added after all scalar properties and before the key. Each
            // nested class receives this entity type and adds one complex property and its members
            // to it. KooperationBetriebEreignis and WechselAusbildungsformEreignis both use the
            // Ereignis type and are kept apart by their complex type names and column prefixes.
            Priletra.life.data.CompiledModels.BerufsdatenAusbildungenEntityType.KooperationBetriebEreignisComplexProperty.Create(runtimeEntityType);
            // TechDaten adds twelve columns, the largest group on this entity.
            Priletra.life.data.CompiledModels.BerufsdatenAusbildungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            Priletra.life.data.CompiledModels.BerufsdatenAusbildungenEntityType.WechselAusbildungsformEreignisComplexProperty.Create(runtimeEntityType);
            // Zeitraum adds two nullable date columns, ZeitraumBis and ZeitraumVon.
            Priletra.life.data.CompiledModels.BerufsdatenAusbildungenEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key is the single column ID. It reuses the iD variable from the first
            // AddProperty call instead of looking the property up again.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only creates the key. SetPrimaryKey makes it the primary key, and the
            // principal lookups in other types' foreign keys depend on it.
            runtimeEntityType.SetPrimaryKey(key);

            // One index is added for each foreign-key column, in property order:
            // AkademischerAbschlussID here, then AnsprechpartnerBetriebID, AusbildungsbetriebID,
            // BerufsdatenTeilnehmerID and TeilnahmeverlaufID. No name or unique flag is passed, so
            // the indexes are unnamed and use AddIndex's defaults.
            var index = runtimeEntityType.AddIndex(
                new[] { akademischerAbschlussID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { ansprechpartnerBetriebID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { ausbildungsbetriebID });

            // This index is on BerufsdatenTeilnehmerID, the column of the one required
            // relationship.
            var index2 = runtimeEntityType.AddIndex(
                new[] { berufsdatenTeilnehmerID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The returned type is the one that CreateForeignKeyN and CreateAnnotations expect as
            // their declaring type.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AkademischerAbschlussID to the key on ID of the principal, whose CLR type is
        /// Schulabschluesse. Both lookups use names. declaringEntityType must be the type built by
        /// Create, and principalEntityType must already have a key on ID, otherwise FindProperty or
        /// FindKey finds nothing. The method adds metadata to both types and returns the new
        /// foreign key.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With DeleteBehavior.SetNull, deleting a Schulabschluesse row sets
            // AkademischerAbschlussID to null on the BerufsdatenAusbildungen rows that point to it
            // instead of deleting those rows. No required flag is passed, so the relationship is
            // optional, which fits the int? column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AkademischerAbschlussID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

            // onDependent: true places the reference navigation AkademischerAbschluss on
            // BerufsdatenAusbildungen. Entity Framework keeps it in step with the foreign-key
            // value: attaching a tracked Schulabschluesse with ID 7 through this navigation sets
            // AkademischerAbschlussID to 7.
            var akademischerAbschluss = declaringEntityType.AddNavigation("AkademischerAbschluss",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Schulabschluesse),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("AkademischerAbschluss", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<AkademischerAbschluss>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // onDependent: false places the inverse collection on the principal type, a List of
            // BerufsdatenAusbildungen bound to Schulabschluesse's own property and backing field.
            // This is why the method changes two entity types.
            var berufsdatenAusbildungen = principalEntityType.AddNavigation("BerufsdatenAusbildungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Schulabschluesse).GetProperty("BerufsdatenAusbildungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Schulabschluesse).GetField("<BerufsdatenAusbildungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can keep it or pass it on.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AnsprechpartnerBetriebID to the ID key of KontakteAnsprechpartner, looking up
        /// names the same way as CreateForeignKey1. Neither a delete behavior nor a required flag
        /// is passed, so both come from AddForeignKey's defaults and the relationship stays
        /// optional.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnsprechpartnerBetriebID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // The reference navigation AnsprechpartnerBetrieb is typed KontakteAnsprechpartner and
            // bound through its auto-property backing field on BerufsdatenAusbildungen.
            var ansprechpartnerBetrieb = declaringEntityType.AddNavigation("AnsprechpartnerBetrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("AnsprechpartnerBetrieb", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<AnsprechpartnerBetrieb>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection is again named BerufsdatenAusbildungen. Navigation names only
            // need to be unique within one type, so the same name can exist on several principals.
            var berufsdatenAusbildungen = principalEntityType.AddNavigation("BerufsdatenAusbildungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("BerufsdatenAusbildungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<BerufsdatenAusbildungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AusbildungsbetriebID to the ID key of Kontakte, using defaults for delete behavior
        /// and for whether the relationship is required.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AusbildungsbetriebID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // The reference navigation Ausbildungsbetrieb holds the Kontakte row that
            // AusbildungsbetriebID points to.
            var ausbildungsbetrieb = declaringEntityType.AddNavigation("Ausbildungsbetrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Ausbildungsbetrieb", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Ausbildungsbetrieb>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // Kontakte receives its own BerufsdatenAusbildungen collection, bound to that class's
            // property and backing field.
            var berufsdatenAusbildungen = principalEntityType.AddNavigation("BerufsdatenAusbildungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Kontakte).GetProperty("BerufsdatenAusbildungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Kontakte).GetField("<BerufsdatenAusbildungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The only required relationship: BerufsdatenTeilnehmerID must point at a Berufsdaten row.
        /// The principal key is looked up on TeilnehmerID, not ID, so that principal type must
        /// already have a key on a property with that name. If the key moves to another property,
        /// the string in FindKey must change with it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required: true matches the non-nullable int column. A row whose
            // BerufsdatenTeilnehmerID matches no Berufsdaten key cannot be related to a principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BerufsdatenTeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnehmerID") }),
                principalEntityType,
                required: true);

            // The reference navigation Berufsdaten lets code set the parent object instead of the
            // raw BerufsdatenTeilnehmerID. Fixup then copies the principal's TeilnehmerID into the
            // column.
            var berufsdaten = declaringEntityType.AddNavigation("Berufsdaten",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Berufsdaten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Berufsdaten", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Berufsdaten>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // On this principal the collection is named Ausbildungen, not BerufsdatenAusbildungen
            // as on the other four principals.
            var ausbildungen = principalEntityType.AddNavigation("Ausbildungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Berufsdaten).GetProperty("Ausbildungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Berufsdaten).GetField("<Ausbildungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links TeilnahmeverlaufID to the ID key of Teilnahmeverlauf. As in CreateForeignKey1,
        /// SetNull clears the column on dependents when the principal is deleted, and no required
        /// flag is passed.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.SetNull);

            // The reference navigation Teilnahmeverlauf is empty whenever TeilnahmeverlaufID is
            // null.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Teilnahmeverlauf", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Teilnahmeverlauf>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            // Teilnahmeverlauf receives a BerufsdatenAusbildungen collection that is filled from
            // rows whose TeilnahmeverlaufID equals its ID.
            var berufsdatenAusbildungen = principalEntityType.AddNavigation("BerufsdatenAusbildungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BerufsdatenAusbildungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BerufsdatenAusbildungen>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations to the type that Create returned. It is kept
        /// separate from Create, so the annotations only exist once this method has also run.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null values for function name, SQL query, view name and view schema leave the table
            // set below as the type's only mapping, so both queries and saves use that table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Every column of this entity lives in the ZALLELIO schema, in table
            // BerufsdatenAusbildungen. The complex types below repeat the same schema and table,
            // so any rename has to be made in all five places.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BerufsdatenAusbildungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider does not use INSERT ...
            // OUTPUT to read back store-generated values such as ID. It uses a different statement
            // form to get them.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the KooperationBetriebEreignis property, an Ereignis value stored as three columns
        /// with a KooperationBetriebEreignis prefix in the owner's table.
        /// </summary>
        public static class KooperationBetriebEreignisComplexProperty
        {
            /// <summary>
            /// Takes the entity type from Create and returns the complex property it adds to that
            /// type. The member properties are added to the complex type, not to the entity.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument names the complex type as the owner path plus "#Ereignis".
                // WechselAusbildungsformEreignis uses the same CLR type under another name, which
                // keeps the two complex types separate in the model. nullable: false means the
                // property itself may not be null on the entity, and propertyCount 3 matches
                // Datum, Erledigt and ID.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "KooperationBetriebEreignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.BerufsdatenAusbildungen.KooperationBetriebEreignis#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("KooperationBetriebEreignis", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<KooperationBetriebEreignis>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 3);

                // Members go on ComplexType, which belongs to this one complex property alone, so
                // each Ereignis use carries its own member metadata.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Datum is a nullable DateTime bound to the private field _datum, so a change to
                // that field name breaks this lookup.
                var datum = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Column names join the property path: KooperationBetriebEreignis plus Datum gives
                // KooperationBetriebEreignisDatum. Without the prefix, both Ereignis properties
                // would map a column named Datum in one table.
                datum.AddAnnotation("Relational:ColumnName", "KooperationBetriebEreignisDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Erledigt is a required bool with sentinel false, read through the private field
                // _erledigt.
                var erledigt = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                erledigt.AddAnnotation("Relational:ColumnName", "KooperationBetriebEreignisErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ID is a nullable Guid passed with no backing field, unlike Datum and Erledigt,
                // so it is reached only through the property.
                var iD = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(System.Guid?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The prefixed name keeps this Guid column apart from the entity's own int ID
                // column. This ID is not part of any key.
                iD.AddAnnotation("Relational:ColumnName", "KooperationBetriebEreignisID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats its owner's schema and table, so its columns are
                // written to the same ZALLELIO.BerufsdatenAusbildungen row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BerufsdatenAusbildungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property, and its members are reachable through its
                // ComplexType.
                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds TechDaten, a TechDatenType value stored as twelve TechDaten-prefixed columns of the
        /// same row. Flags are paired with date and user columns for archiving and deleting, and
        /// date and user columns record creation and change.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // nullable: false makes the TechDaten value itself required, and propertyCount 12
                // matches the AddProperty calls below. Every member binds to an
                // underscore-prefixed private field of TechDatenType.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.BerufsdatenAusbildungen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("TechDaten", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Archiviert is a required bool with sentinel false. Its date and user columns
                // below are nullable.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser holds at most 4 characters, the same limit as the other three
                // user columns in TechDaten.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in this file. Its sentinel, the
                // first day of year 1 with Unspecified kind, equals default(DateTime). Nothing
                // generates a value for it, so an instance that never assigns it is saved with
                // that value.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is passed without nullable: true, so unlike ArchiviertUser,
                // GeaendertUser and GeloeschtUser it is a required string of at most 4 characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both nullable, so a row that has never been
                // changed can leave them empty.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false. GeloeschtDatum and
                // GeloeschtUser follow it as nullable columns, the same way the Archiviert columns
                // follow their flag.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of at most 50 characters. Its name is used as it
                // stands for the property, the field _v5DbName and the column TechDatenV5DbName.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with the same prefix pattern. No foreign key or index
                // refers to it.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Like the other complex types, TechDaten repeats the owner's schema and table, so
                // its twelve columns belong to each BerufsdatenAusbildungen row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BerufsdatenAusbildungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the TechDaten complex property to Create, which does not use the result.
                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds WechselAusbildungsformEreignis, a second Ereignis value on the same entity, stored
        /// under the WechselAusbildungsformEreignis column prefix.
        /// </summary>
        public static class WechselAusbildungsformEreignisComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type name ends in "#Ereignis" like the first Ereignis property but
                // has a different owner path. That difference alone keeps the two complex types
                // apart while they share one CLR type.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "WechselAusbildungsformEreignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    "Priletra.life.data.EntityClasses.BerufsdatenAusbildungen.WechselAusbildungsformEreignis#Ereignis",
                    typeof(Priletra.life.data.ValueTypeClasses.Ereignis),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("WechselAusbildungsformEreignis", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<WechselAusbildungsformEreignis>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 3);

                // This ComplexType is separate from KooperationBetriebEreignis's, so its Datum,
                // Erledigt and ID metadata are added again here.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                var datum = runtimeComplexType.AddProperty(
                    "Datum",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Datum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_datum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The prefix gives WechselAusbildungsformEreignisDatum, which is distinct from
                // KooperationBetriebEreignisDatum in the same table.
                datum.AddAnnotation("Relational:ColumnName", "WechselAusbildungsformEreignisDatum");
                datum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var erledigt = runtimeComplexType.AddProperty(
                    "Erledigt",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("Erledigt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetField("_erledigt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Erledigt is a required bool here too, written to
                // WechselAusbildungsformEreignisErledigt.
                erledigt.AddAnnotation("Relational:ColumnName", "WechselAusbildungsformEreignisErledigt");
                erledigt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // As in the first Ereignis property, ID is a nullable Guid with no backing field
                // passed.
                var iD = runtimeComplexType.AddProperty(
                    "ID",
                    typeof(System.Guid?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.Ereignis).GetProperty("ID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column is WechselAusbildungsformEreignisID, so neither Ereignis ID collides
                // with the entity's ID column.
                iD.AddAnnotation("Relational:ColumnName", "WechselAusbildungsformEreignisID");
                iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The WechselAusbildungsformEreignis columns also live in
                // ZALLELIO.BerufsdatenAusbildungen.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BerufsdatenAusbildungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the second Ereignis complex property, which Create does not use.
                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds Zeitraum, a ZeitraumType value stored as the two nullable columns ZeitraumBis and
        /// ZeitraumVon.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // nullable: false makes the Zeitraum value itself required, while both of its
                // dates may be null. propertyCount 2 matches Bis and Von.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.BerufsdatenAusbildungen.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetProperty("Zeitraum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen).GetField("<Zeitraum>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 2);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Bis binds to the private field bis, without an underscore prefix. Because the
                // lookup uses the exact name, a change to the field breaks it. This metadata sets
                // no ordering rule between Von and Bis.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // ZeitraumBis follows the same pattern of complex property name plus member name.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von binds to the private field von and is stored in ZeitraumVon.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(System.DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Zeitraum is stored in the same schema and table as its owner, so both dates are
                // part of the BerufsdatenAusbildungen row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BerufsdatenAusbildungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the Zeitraum complex property, the last of the four that Create adds.
                return runtimeComplexProperty;
            }
        }
    }
}
