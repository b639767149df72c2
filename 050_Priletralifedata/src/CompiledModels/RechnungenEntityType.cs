/*
 * Builds part of the Entity Framework Core runtime model for the Rechnungen entity: eight
 * relationships from Rechnungen to other entity types, and the relational annotations that map it
 * to a table. Each CreateForeignKeyN takes the Rechnungen runtime type as the dependent and
 * another runtime type as the principal. It adds a foreign key from the named Rechnungen
 * properties to a key on the principal, then adds a reference navigation on Rechnungen and a
 * collection navigation back on the principal. Because every lookup is by name, the named
 * properties and principal keys must already exist on both runtime types before these methods run.
 * CreateAnnotations is independent of the relationships and ends by calling the Customize hook.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Generic;

#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class RechnungenEntityType
    {
        /// <summary>
        /// Links DebitorAdresseID on Rechnungen to the ID key of the principal, which the
        /// navigations type as AdressenBase. No deleteBehavior or required argument is passed, so
        /// AddForeignKey's defaults apply. Keys 3, 4 and 7 instead pass Cascade and required: true.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The key is created first because both navigations below take it as an argument.
            // FindKey needs a key on the principal made of exactly the ID property, and
            // FindProperty returns null for any name that is not defined.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorAdresseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // onDependent: true places this navigation on the Rechnungen side. GetProperty with
            // DeclaredOnly finds only members declared directly on Rechnungen, not inherited ones.
            // The field named "<DebitorAdresse>k__BackingField" is the backing field of the
            // DebitorAdresse auto-property, so renaming the property or turning it into a full
            // property changes this lookup.
            var debitorAdresse = declaringEntityType.AddNavigation("DebitorAdresse",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.AdressenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("DebitorAdresse", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<DebitorAdresse>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse navigation is a List<Rechnungen> collection on AdressenBase, so one
            // address can be the debtor address of many invoices. Its backing field is looked up
            // the same way on AdressenBase.
            var rechnungenAdr = principalEntityType.AddNavigation("RechnungenAdr",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AdressenBase).GetProperty("RechnungenAdr", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AdressenBase).GetField("<RechnungenAdr>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The same key instance that both navigations were attached to is returned to the
            // caller.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links FirmaID to the ID key of the principal, typed FirmenBase. As with key 1, delete
        /// behaviour and requiredness are left at the AddForeignKey defaults.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmaID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // The reference Rechnungen.Firma is the dependent-side view of this key.
            var firma = declaringEntityType.AddNavigation("Firma",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Firma", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Firma>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on FirmenBase is named Firmenrechnungen, not Rechnungen like
            // most other principals here. The name must match the property that exists on
            // FirmenBase.
            var firmenrechnungen = principalEntityType.AddNavigation("Firmenrechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("Firmenrechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<Firmenrechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The same key instance shared by Firma and Firmenrechnungen is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links KreditorAdresseID to the ID key of the principal, typed FirmenAdressen. This key
        /// is required and cascades, so every invoice must reference a creditor address. Deleting
        /// that address also deletes its invoices.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The deleteBehavior and required arguments make this relationship differ from keys 1,
            // 2, 5, 6 and 8.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KreditorAdresseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType, deleteBehavior: DeleteBehavior.Cascade, required: true);

            // The navigation type FirmenAdressen differs from the AdressenBase used by the debtor
            // address in key 1, so the two address navigations point at different principal types.
            var kreditorAdresse = declaringEntityType.AddNavigation("KreditorAdresse",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenAdressen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("KreditorAdresse", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<KreditorAdresse>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The collection on FirmenAdressen lists every invoice that uses that address as its
            // creditor address.
            var rechnungen = principalEntityType.AddNavigation("Rechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("Rechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<Rechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The key carrying the cascade and required settings is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links MandantID to the ID key of the principal, typed Mandanten. Like keys 3 and 7, it
        /// is required and cascades on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType, deleteBehavior: DeleteBehavior.Cascade, required: true);

            // Rechnungen.Mandant is the required reference for this key.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The collection on Mandanten is the principal side of this cascade. Removing a
            // Mandanten entry with this key configuration deletes the invoices in it.
            var rechnungen = principalEntityType.AddNavigation("Rechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Rechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Rechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The required, cascading key is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links PersonID to the ID key of the principal, typed PersonenBase, with default delete
        /// behaviour and requiredness.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // The reference property Person on Rechnungen is resolved against its own
            // auto-property backing field.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Person", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Person>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // PersonenBase exposes the inverse collection, named Rechnungen.
            var rechnungen = principalEntityType.AddNavigation("Rechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Rechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PersonenBase).GetField("<Rechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The key shared by Person and the PersonenBase collection is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links VorlageGruppeID to the ID key of the principal, typed RechnungsvorlageGruppen. It
        /// uses the default, non-cascading settings.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VorlageGruppeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Rechnungen.VorlageGruppe is the dependent-side navigation for this key.
            var vorlageGruppe = declaringEntityType.AddNavigation("VorlageGruppe",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.RechnungsvorlageGruppen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("VorlageGruppe", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<VorlageGruppe>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on RechnungsvorlageGruppen gathers every invoice that points
            // at that group.
            var rechnungen = principalEntityType.AddNavigation("Rechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.RechnungsvorlageGruppen).GetProperty("Rechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.RechnungsvorlageGruppen).GetField("<Rechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The key shared by VorlageGruppe and its inverse collection is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ZahlungsbedingungID to the ID key of the principal, typed
        /// RechnungenZahlungsbedingungen. The key is required and cascades, so an invoice cannot
        /// exist without its payment-condition row.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey7(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZahlungsbedingungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType, deleteBehavior: DeleteBehavior.Cascade, required: true);

            // Rechnungen.Zahlungsbedingung is the required reference for this key.
            var zahlungsbedingung = declaringEntityType.AddNavigation("Zahlungsbedingung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Zahlungsbedingung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Zahlungsbedingung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The collection on RechnungenZahlungsbedingungen is the principal side. With Cascade,
            // deleting that row also deletes the invoices listed here.
            var rechnungen = principalEntityType.AddNavigation("Rechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetProperty("Rechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen).GetField("<Rechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The required, cascading key is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// This is the only composite key in the set. It has two dependent properties, matched by
        /// position against a two-property principal key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey8(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The arrays pair up by position: VertragsNr with VertragsNr, and VertragVersion with
            // Version. For example, an invoice with VertragsNr "A" and VertragVersion 2 refers to
            // the Verträge row whose VertragsNr is "A" and whose Version is 2. FindKey needs a
            // principal key made of exactly these two properties in this order, and swapping
            // either array changes which columns are compared.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VertragsNr"), declaringEntityType.FindProperty("VertragVersion") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("VertragsNr"), principalEntityType.FindProperty("Version") }),
                principalEntityType);

            // Rechnungen.Vertrag resolves through both key columns together, so it only matches
            // when both values agree with one Verträge row.
            var vertrag = declaringEntityType.AddNavigation("Vertrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Verträge),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetProperty("Vertrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Rechnungen).GetField("<Vertrag>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The collection on Verträge holds the invoices of one specific contract version, not
            // of every version sharing the same VertragsNr.
            var rechnungen = principalEntityType.AddNavigation("Rechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Rechnungen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetProperty("Rechnungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verträge).GetField("<Rechnungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The composite key shared by Vertrag and its inverse collection is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps Rechnungen to the table Rechnungen in schema QCASH. The null values for
        /// FunctionName, SqlQuery, ViewName and ViewSchema mean the entity is not mapped to a
        /// function, raw SQL query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Rechnungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false here, SQL Server saves for this table do not use an OUTPUT clause, and
            // the provider reads back database-generated values another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

            // Customize runs after the annotations are set, so an implementation in another part
            // of this partial class can read or overwrite them.
            Customize(runtimeEntityType);
        }

        /// <summary>
        /// This is a partial method with no body here. If no other part of the class implements it,
        /// the call above is removed, and CreateAnnotations does nothing beyond adding the seven
        /// annotations.
        /// </summary>
        static partial void Customize(RuntimeEntityType runtimeEntityType);
    }
}
