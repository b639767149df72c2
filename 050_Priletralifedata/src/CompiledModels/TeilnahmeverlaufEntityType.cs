/*
 * Builds the Entity Framework Core runtime metadata for the Teilnahmeverlauf entity: nineteen
 * scalar properties, three complex properties stored in the same table, a primary key on ID, nine
 * single-column indexes and nine foreign keys over nullable ID columns. Create adds the entity
 * type to a RuntimeModel and must run first, because each CreateForeignKeyN looks up properties
 * that Create registered. Each CreateForeignKeyN also needs the principal entity type to already
 * have a key on its ID property. Each of those methods links one column to that key and adds a
 * navigation on both ends. CreateAnnotations maps the entity to table Teilnahmeverlauf in schema
 * QBASE.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Carries EF Core's internal-API attribute. The static methods hold no state, so each call
    /// adds new metadata objects to whatever model or entity type is passed in. Calling Create
    /// twice for one model would try to register the same entity name again.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TeilnahmeverlaufEntityType
    {
        /// <summary>
        /// Registers the entity on model and adds its scalar properties, then the three complex
        /// properties, then the primary key on ID, then one index per foreign key column. It
        /// returns the new RuntimeEntityType. When baseEntityType is left null, the type is a root
        /// type; passing a base type makes it derived. The returned object is what
        /// CreateAnnotations expects and what the CreateForeignKeyN methods take as
        /// declaringEntityType. CreateForeignKey1 also takes it as principalEntityType.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // Adds the type under its full CLR name with snapshot change tracking. EF Core then
            // detects changes by comparing current values with copies taken when the entity was
            // attached or loaded, so the entity class needs no change-notification code.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Teilnahmeverlauf",
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                baseEntityType,
                false,
                global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                19,
                3,
                54,
                0,
                0,
                9,
                9,
                0,
                1,
                0);

            // Primary key column. ValueGenerated.OnAdd with sentinel 0 means an ID still at 0 on
            // insert is left for the database to supply. afterSaveBehavior Throw means changing ID
            // on an already saved entity makes SaveChanges throw instead of writing an update.
            // Example: a new entity with ID 0 is inserted without an ID value and receives the
            // database value afterwards; one with ID 42 counts as having an explicit key.
            var iD = runtimeEntityType.AddProperty("ID", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Tells the SQL Server provider that ID is an IDENTITY column, which fits the OnAdd
            // value generation set above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable link to another Teilnahmeverlauf row, wired in CreateForeignKey1; null
            // means no link. Like every scalar property here, it is found by reflection with
            // DeclaredOnly and through the auto-property backing field name
            // <AktuellID>k__BackingField. The property must therefore be an auto-property declared
            // directly on Teilnahmeverlauf. If it moves to a base class or gets a hand-written
            // field, the lookup yields null.
            var aktuellID = runtimeEntityType.AddProperty("AktuellID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("AktuellID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<AktuellID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // SqlServerValueGenerationStrategy.None keeps this column out of identity or sequence
            // generation, so the application supplies its value. Each later non-key scalar
            // property carries the same annotation with the same effect.
            aktuellID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to an Auftraege row, wired in CreateForeignKey2 and indexed by index0
            // in this method.
            var auftragID = runtimeEntityType.AddProperty("AuftragID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("AuftragID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable flag. Its sentinel false is the CLR default, so EF Core treats false as
            // the unset value when it checks whether a value was supplied. EmawAktiv, JnwAktiv and
            // the bool flags in TechDaten use the same sentinel.
            var bamfAktiv = runtimeEntityType.AddProperty("BamfAktiv", typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BamfAktiv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BamfAktiv>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            bamfAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable free-text column with no maxLength, so the model places no length limit on
            // it. The user-name columns in TechDaten, by contrast, are declared four characters
            // long.
            var bemerkungen = runtimeEntityType.AddProperty("Bemerkungen", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to a Mitarbeiter row through CreateForeignKey3; the inverse collection
            // on Mitarbeiter is TeilnahmeverläufeBetreuer.
            var betreuerID = runtimeEntityType.AddProperty("BetreuerID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BetreuerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BetreuerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            betreuerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to a KontakteAnsprechpartner row through CreateForeignKey4.
            // KontakteAnsprechpartner is also the principal for DebitorAnsprechpartnerID, so these
            // two foreign keys must keep different inverse collections on that type.
            var betreuungKontaktAnsprechpartnerID = runtimeEntityType.AddProperty("BetreuungKontaktAnsprechpartnerID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BetreuungKontaktAnsprechpartnerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BetreuungKontaktAnsprechpartnerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            betreuungKontaktAnsprechpartnerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to a Kontakte row through CreateForeignKey5; the inverse collection on
            // Kontakte is TeilnahmeverlaufBetreuung.
            var betreuungKontaktID = runtimeEntityType.AddProperty("BetreuungKontaktID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BetreuungKontaktID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BetreuungKontaktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            betreuungKontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Second optional link to KontakteAnsprechpartner, through CreateForeignKey6; its
            // inverse collection there is Teilnahmeverlauf, not TeilnahmeverlaufBetreuung.
            // Example: a contact referenced by BetreuungKontaktAnsprechpartnerID of row 5 and by
            // DebitorAnsprechpartnerID of row 7 lists row 5 under TeilnahmeverlaufBetreuung and
            // row 7 under Teilnahmeverlauf.
            var debitorAnsprechpartnerID = runtimeEntityType.AddProperty("DebitorAnsprechpartnerID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("DebitorAnsprechpartnerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<DebitorAnsprechpartnerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            debitorAnsprechpartnerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to an AuftraegeDebitoren row through CreateForeignKey7.
            var debitorID = runtimeEntityType.AddProperty("DebitorID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("DebitorID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<DebitorID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            debitorID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Plain nullable int. Nothing in this class gives it an index, a foreign key or a
            // navigation, so the model treats it as an ordinary column.
            var dokuID = runtimeEntityType.AddProperty("DokuID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("DokuID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<DokuID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            dokuID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Another nullable string with no length limit in the model.
            var eigenschaften = runtimeEntityType.AddProperty("Eigenschaften", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable flag with sentinel false, handled like BamfAktiv.
            var emawAktiv = runtimeEntityType.AddProperty("EmawAktiv", typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("EmawAktiv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<EmawAktiv>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            emawAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to FirmenBase through CreateForeignKey8. The principal passed there
            // must be the FirmenBase entity type with a key on its ID.
            var firmaID = runtimeEntityType.AddProperty("FirmaID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("FirmaID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<FirmaID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            firmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Like DokuID, a plain nullable int that nothing in this class indexes or links to a
            // navigation.
            var folgeVonID = runtimeEntityType.AddProperty("FolgeVonID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("FolgeVonID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<FolgeVonID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            folgeVonID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable flag with sentinel false, the same as BamfAktiv and EmawAktiv.
            var jnwAktiv = runtimeEntityType.AddProperty("JnwAktiv", typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("JnwAktiv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<JnwAktiv>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            jnwAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is stored as a plain int with sentinel 0. The model gives it no converter or
            // range, so any int value is stored as it is.
            var status = runtimeEntityType.AddProperty("Status", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required DateTime whose sentinel is default(DateTime) with Unspecified kind. The
            // column is neither nullable nor database-filled. A StatusSeit that was never assigned
            // therefore keeps the default value and is saved as that value.
            var statusSeit = runtimeEntityType.AddProperty("StatusSeit", typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("StatusSeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<StatusSeit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            statusSeit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional link to PersonenBase through CreateForeignKey9. The inverse collection on
            // PersonenBase is named Registrierungen rather than after this entity.
            var teilnehmerID = runtimeEntityType.AddProperty("TeilnehmerID", typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("TeilnehmerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<TeilnehmerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            teilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar ones and before the key and
            // indexes. Each nested Create adds members to this same entity type and maps them to
            // prefixed columns of the same table.
            TeilnahmeverlaufEntityType.FoerderZeitraumComplexProperty.Create(runtimeEntityType);

            TeilnahmeverlaufEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Zeitraum reuses ZeitraumType, the CLR type that FoerderZeitraum also uses. The two
            // are kept apart by property name and by distinct complex type names, so each gets its
            // own pair of columns.
            TeilnahmeverlaufEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // Single-column key over ID, made the primary key on the next line. CreateForeignKey1
            // finds this key by the ID property when this entity is also the principal.
            var key = runtimeEntityType.AddKey(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { iD });
            // SetPrimaryKey takes the key object created above, so it has to follow AddKey. EF
            // Core uses this key for identity resolution and change tracking.
            runtimeEntityType.SetPrimaryKey(key);

            // One index per foreign key column, nine in all, matching the nine CreateForeignKeyN
            // methods. No unique flag is passed, so duplicate values are allowed; many rows may
            // share the same AuftragID, for example.
            var index = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { aktuellID });

            var index0 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { auftragID });

            var index1 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { betreuerID });

            var index2 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { betreuungKontaktAnsprechpartnerID });

            var index3 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { betreuungKontaktID });

            var index4 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { debitorAnsprechpartnerID });

            var index5 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { debitorID });

            var index6 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { firmaID });

            // Last index, over TeilnehmerID. DokuID and FolgeVonID get no index.
            var index7 = runtimeEntityType.AddIndex(
                new global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { teilnehmerID });

            // At this point the relationships do not exist yet. Navigations such as Aktuell or
            // Teilnehmer appear only after the CreateForeignKeyN methods run.
            return runtimeEntityType;
        }

        /// <summary>
        /// Self-reference: AktuellID points at the ID of another Teilnahmeverlauf. Both parameters
        /// must be the entity type returned by Create, because the inverse navigation AktuellRev is
        /// read from Teilnahmeverlauf by reflection. Returns the new foreign key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The FindProperty and FindKey results are forced non-null with !. This call therefore
            // depends on Create having added AktuellID and on the principal having a key on
            // exactly its ID property; otherwise a null reaches AddForeignKey. No delete behavior,
            // uniqueness or requiredness is passed, so the library defaults apply to this and the
            // other eight foreign keys.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AktuellID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // onDependent true puts the reference navigation Aktuell on the dependent side. Its
            // CLR type is Teilnahmeverlauf, so one row points at zero or one other row.
            var aktuell = declaringEntityType.AddNavigation("Aktuell",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Aktuell", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Aktuell>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse AktuellRev is a List<Teilnahmeverlauf> on the principal. Because
            // principal and dependent are the same type, a row can point to another through
            // Aktuell and be pointed at by several rows through AktuellRev. Example: rows 2 and 3
            // with AktuellID 1 both appear in row 1's AktuellRev.
            var aktuellRev = principalEntityType.AddNavigation("AktuellRev",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("AktuellRev", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<AktuellRev>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AuftragID to the ID key of Auftraege. principalEntityType must be the Auftraege
        /// entity type, since the inverse navigation is looked up on that CLR type.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Auftrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on Auftraege has the same name as this entity,
            // Teilnahmeverlauf. It holds every row whose AuftragID equals that Auftraege ID.
            var teilnahmeverlauf = principalEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links BetreuerID to Mitarbeiter.ID; the reference navigation on this side is Betreuer,
        /// typed Mitarbeiter.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetreuerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var betreuer = declaringEntityType.AddNavigation("Betreuer",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mitarbeiter),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Betreuer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Betreuer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Mitarbeiter exposes the rows through TeilnahmeverläufeBetreuer. The name contains a
            // non-ASCII letter, so the reflection lookups for the property and for
            // <TeilnahmeverläufeBetreuer>k__BackingField must match that spelling exactly.
            var teilnahmeverläufeBetreuer = principalEntityType.AddNavigation("TeilnahmeverläufeBetreuer",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("TeilnahmeverläufeBetreuer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<TeilnahmeverläufeBetreuer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links BetreuungKontaktAnsprechpartnerID to KontakteAnsprechpartner.ID, with the
        /// navigation BetreuungKontaktAnsprechpartner on this side.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetreuungKontaktAnsprechpartnerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var betreuungKontaktAnsprechpartner = declaringEntityType.AddNavigation("BetreuungKontaktAnsprechpartner",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BetreuungKontaktAnsprechpartner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BetreuungKontaktAnsprechpartner>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection TeilnahmeverlaufBetreuung on KontakteAnsprechpartner.
            // CreateForeignKey5 adds a navigation with the same name on Kontakte, a different
            // principal type, so the two do not collide.
            var teilnahmeverlaufBetreuung = principalEntityType.AddNavigation("TeilnahmeverlaufBetreuung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("TeilnahmeverlaufBetreuung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<TeilnahmeverlaufBetreuung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links BetreuungKontaktID to Kontakte.ID through the navigation BetreuungKontakt;
        /// principalEntityType must be Kontakte.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetreuungKontaktID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var betreuungKontakt = declaringEntityType.AddNavigation("BetreuungKontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("BetreuungKontakt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<BetreuungKontakt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Collection on Kontakte of all rows whose BetreuungKontaktID matches that contact's
            // ID.
            var teilnahmeverlaufBetreuung = principalEntityType.AddNavigation("TeilnahmeverlaufBetreuung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnahmeverlaufBetreuung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnahmeverlaufBetreuung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links DebitorAnsprechpartnerID to KontakteAnsprechpartner.ID. This is the second foreign
        /// key from this entity to KontakteAnsprechpartner. The two relationships are kept apart
        /// only by their dependent properties and navigation names. Swapping the inverse names
        /// between CreateForeignKey4 and this method would put rows into the other collection.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey6(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorAnsprechpartnerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var debitorAnsprechpartner = declaringEntityType.AddNavigation("DebitorAnsprechpartner",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("DebitorAnsprechpartner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<DebitorAnsprechpartner>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // KontakteAnsprechpartner lists these rows in Teilnahmeverlauf, separate from its
            // TeilnahmeverlaufBetreuung collection.
            var teilnahmeverlauf = principalEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links DebitorID to AuftraegeDebitoren.ID. The dependent navigation is Debitor, and the
        /// inverse collection on AuftraegeDebitoren is Teilnahmeverlauf.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey7(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var debitor = declaringEntityType.AddNavigation("Debitor",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Debitor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Debitor>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            var teilnahmeverlauf = principalEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links FirmaID to FirmenBase.ID with the navigation Firma. The inverse property is looked
        /// up on FirmenBase with DeclaredOnly, so it must be declared on FirmenBase itself, not
        /// inherited from one of its base classes.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey8(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Firma", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Firma>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            var teilnahmeverlauf = principalEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links TeilnehmerID to PersonenBase.ID; the navigation on this side is Teilnehmer.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey9(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            var teilnehmer = declaringEntityType.AddNavigation("Teilnehmer",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Teilnehmer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Teilnehmer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Registrierungen is read from PersonenBase with DeclaredOnly, so it must be declared
            // on PersonenBase itself. Each PersonenBase holds every row whose TeilnehmerID equals
            // its ID.
            var registrierungen = principalEntityType.AddNavigation("Registrierungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Teilnahmeverlauf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Registrierungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<Registrierungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational and SQL Server mapping annotations for the type returned by Create
        /// and does not depend on the foreign keys. The complex types repeat the schema and table
        /// set here, and the two must match.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query, view name and view schema mean the entity is not
            // mapped to a table-valued function, a raw SQL query or a view. That leaves the table
            // below as its only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QBASE and table Teilnahmeverlauf together name [QBASE].[Teilnahmeverlauf],
            // the table that queries and saves for this entity use.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Teilnahmeverlauf");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider leaves the OUTPUT clause out of the statements
            // it issues for this table on SaveChanges. Store-supplied values such as the identity
            // ID are then read back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the FoerderZeitraum complex property, a ZeitraumType value whose Von and Bis are
        /// stored in columns of the Teilnahmeverlauf table rather than in a table of their own.
        /// </summary>
        public static class FoerderZeitraumComplexProperty
        {
            /// <summary>
            /// Takes the Teilnahmeverlauf entity type and adds the complex property plus its two
            /// nullable DateTime members with FoerderZeitraum-prefixed column names. Returns the
            /// complex property; Create is its caller.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's model name, built from entity, property
                // and CLR type. It keeps this use of ZeitraumType apart from the Zeitraum use,
                // which has a different name. propertyCount 2 matches the Bis and Von properties
                // added below.
                var foerderZeitraum = declaringType.AddComplexProperty(
                    "FoerderZeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Teilnahmeverlauf.FoerderZeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("FoerderZeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<FoerderZeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // ComplexType is the metadata for ZeitraumType as used by this property. Members
                // are added to it, not to the entity type.
                var foerderZeitraum0 = foerderZeitraum.ComplexType;

                // Bis is nullable, so an open-ended period stores NULL in FoerderZeitraumBis. Its
                // field is found under the name bis rather than an auto-property backing field
                // name. ZeitraumType must therefore keep a private instance field named exactly
                // bis, declared on ZeitraumType itself.
                var bis = foerderZeitraum0.AddProperty("Bis", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Sets the column name. Example: FoerderZeitraum.Bis is stored in
                // FoerderZeitraumBis, while Zeitraum.Bis, with the same CLR type and member, is
                // stored in ZeitraumBis.
                bis.AddAnnotation("Relational:ColumnName", "FoerderZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von follows the same pattern as Bis, with the private field von and the column
                // FoerderZeitraumVon. Nothing in the model requires Von to fall before Bis.
                var von = foerderZeitraum0.AddProperty("Von", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "FoerderZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Repeats the entity's table mapping on the complex type so that its columns
                // resolve to [QBASE].[Teilnahmeverlauf]. These values have to equal the ones in
                // CreateAnnotations.
                foerderZeitraum0.AddAnnotation("Relational:FunctionName", null);
                foerderZeitraum0.AddAnnotation("Relational:Schema", "QBASE");
                foerderZeitraum0.AddAnnotation("Relational:SqlQuery", null);
                foerderZeitraum0.AddAnnotation("Relational:TableName", "Teilnahmeverlauf");
                foerderZeitraum0.AddAnnotation("Relational:ViewName", null);
                foerderZeitraum0.AddAnnotation("Relational:ViewSchema", null);

                return foerderZeitraum;
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property: twelve TechDaten-prefixed columns in the same
        /// table that hold the TechDatenType value for each row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve members added below, and each one maps to a
                // TechDaten-prefixed column.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Teilnahmeverlauf.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var techDaten0 = techDaten.ComplexType;

                // TechDatenType members are bound to private fields with a leading underscore,
                // looked up with DeclaredOnly. Renaming such a field in TechDatenType has to be
                // mirrored here, or the lookup returns null.
                var archiviert = techDaten0.AddProperty("Archiviert", typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var archiviertDatum = techDaten0.AddProperty("ArchiviertDatum", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // maxLength 4 declares the user columns four characters long, so longer values
                // exceed the column size the model describes. ErstelltUser, GeaendertUser and
                // GeloeschtUser have the same limit.
                var archiviertUser = techDaten0.AddProperty("ArchiviertUser", typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required creation timestamp with sentinel default(DateTime). The model does not
                // fill it, so the application has to set it before saving, or the default value is
                // written.
                var erstelltDatum = techDaten0.AddProperty("ErstelltDatum", typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only non-nullable string in TechDaten, so it must not be
                // null on save. ArchiviertUser, GeaendertUser and GeloeschtUser may stay null.
                var erstelltUser = techDaten0.AddProperty("ErstelltUser", typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable timestamp that stays NULL until the application sets it.
                var geaendertDatum = techDaten0.AddProperty("GeaendertDatum", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDaten0.AddProperty("GeaendertUser", typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Flag grouped with GeloeschtDatum and GeloeschtUser, as Archiviert is with
                // ArchiviertDatum and ArchiviertUser. Nothing in this model ties the members of a
                // group together, so the code that sets them is responsible for keeping them
                // consistent.
                var geloescht = techDaten0.AddProperty("Geloescht", typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDaten0.AddProperty("GeloeschtDatum", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDaten0.AddProperty("GeloeschtUser", typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, unlike the four-character user columns.
                var v5DbName = techDaten0.AddProperty("V5DbName", typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable int with no index or key in this model; it is stored in TechDatenV5ID
                // like any other column.
                var v5ID = techDaten0.AddProperty("V5ID", typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Same table mapping as the entity and FoerderZeitraum; it has to stay in step
                // with CreateAnnotations.
                techDaten0.AddAnnotation("Relational:FunctionName", null);
                techDaten0.AddAnnotation("Relational:Schema", "QBASE");
                techDaten0.AddAnnotation("Relational:SqlQuery", null);
                techDaten0.AddAnnotation("Relational:TableName", "Teilnahmeverlauf");
                techDaten0.AddAnnotation("Relational:ViewName", null);
                techDaten0.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// Builds the Zeitraum complex property. Apart from its name, complex type name and
        /// Zeitraum-prefixed columns, it mirrors FoerderZeitraumComplexProperty.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // Uses ZeitraumType again, but under a model name ending in Zeitraum#ZeitraumType.
                // Its metadata is therefore separate from FoerderZeitraum's, and its values are
                // tracked independently.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Teilnahmeverlauf.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var zeitraum0 = zeitraum.ComplexType;

                var bis = zeitraum0.AddProperty("Bis", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Column ZeitraumBis. Example: a row whose Zeitraum has Von set and Bis null
                // stores a value in ZeitraumVon and NULL in ZeitraumBis.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = zeitraum0.AddProperty("Von", typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Maps this complex type's columns to the same schema and table as the entity,
                // matching CreateAnnotations.
                zeitraum0.AddAnnotation("Relational:FunctionName", null);
                zeitraum0.AddAnnotation("Relational:Schema", "QBASE");
                zeitraum0.AddAnnotation("Relational:SqlQuery", null);
                zeitraum0.AddAnnotation("Relational:TableName", "Teilnahmeverlauf");
                zeitraum0.AddAnnotation("Relational:ViewName", null);
                zeitraum0.AddAnnotation("Relational:ViewSchema", null);

                // Create does not keep the returned value; it relies only on the complex property
                // now being registered on declaringType.
                return zeitraum;
            }
        }
    }
}
