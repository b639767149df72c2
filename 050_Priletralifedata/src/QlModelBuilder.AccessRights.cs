/*
 * Maps six entity types to SQL Server tables with the EF Core fluent API: VorgängeWiedervorlage in
 * the schema named by ValdelorSchemaName, and the five access-related types in SecSchemaName. Each
 * Map method receives the builder for one entity and sets its table, key, column constraints and
 * relationships. The relationships tie the types to each other and to entities mapped elsewhere
 * (Vorgang, Mitarbeiter, Person, Mandant). Because every method is protected virtual, a subclass
 * can replace a single mapping without touching the others.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapVorgängeWiedervorlage(EntityTypeBuilder<VorgängeWiedervorlage> config)
        {
            // Turning off the OUTPUT clause makes EF Core read back database-generated values on
            // insert and update by another means than OUTPUT; every table in this file is
            // configured this way.
            config.ToTable("VorgängeWiedervorlage", ValdelorSchemaName, tb => { tb.UseSqlOutputClause(false); });
            config.HasKey(t => t.ID);
            // The database assigns ID on insert, so new rows leave it unset.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.VorgangID);
            config.Property(t => t.Zeit);
            config.Property(t => t.MitarbeiterID);
            config.Property(t => t.Aktiv);
            config.Property(t => t.Aufgabe);
            config.Property(t => t.Eigenschaften);
            config.ConfigureTechDatenProperty(true);

            config.HasOne(t => t.Mitarbeiter).WithMany(t => t.VorgängeWiedervorlage).HasForeignKey(t => t.MitarbeiterID);
            // Only this relationship cascades: deleting a Vorgang also deletes its Wiedervorlagen,
            // while the Mitarbeiter relationship keeps EF Core's default delete behavior.
            config.HasOne(t => t.Vorgang).WithMany(t => t.Wiedervorlagen).HasForeignKey(t => t.VorgangID).OnDelete(DeleteBehavior.Cascade);
        }

        protected virtual void MapAccessRights(EntityTypeBuilder<AccessRights> config)
        {
            config.ToTable("AccessRights", SecSchemaName, tb => { tb.UseSqlOutputClause(false); });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.ObjectID);
            config.Property(t => t.Level);
            config.Property(t => t.TeilnehmerfilterID);
            config.Property(t => t.ZuständigkeitID);
            config.Property(t => t.AuftragstypID);
            config.Property(t => t.PersonID);
            config.Property(t => t.MandantID);
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
            config.ConfigureTechDatenProperty(true);

            // Each of the five foreign keys points at a different target, so one rights row can
            // refer to a Teilnehmerfilter, Auftragstyp, Mandant, Person and Objects entry at once.
            // Each relationship keeps the default delete behavior.
            config.HasOne(t => t.Teilnehmerfilter).WithMany(t => t.AccessRights).HasForeignKey(t => t.TeilnehmerfilterID);
            config.HasOne(t => t.Auftragstyp).WithMany(t => t.AccessRights).HasForeignKey(t => t.AuftragstypID);
            config.HasOne(t => t.Mandant).WithMany(t => t.AccessRights).HasForeignKey(t => t.MandantID);
            config.HasOne(t => t.Person).WithMany(t => t.AccessRights).HasForeignKey(t => t.PersonID);
            config.HasOne(t => t.Object).WithMany(t => t.AccessRights).HasForeignKey(t => t.ObjectID);
        }

        protected virtual void MapExternalProviders(EntityTypeBuilder<ExternalProviders> config)
        {
            config.ToTable("ExternalProviders", SecSchemaName, tb => { tb.UseSqlOutputClause(false); });
            // The composite key allows a given ProviderUserId only once per Provider. ID
            // generation is not configured because the key values come from the provider.
            config.HasKey(t => new { t.Provider, t.ProviderUserId });
            config.Property(t => t.Provider).HasMaxLength(50);
            config.Property(t => t.ProviderUserId).HasMaxLength(300);
            config.Property(t => t.UserID);
            config.Property(t => t.CreateDate);
            config.Property(t => t.CreatedBy).HasMaxLength(200).IsRequired();
            // The property is stored in a column named ExtendedProperties. The other entities
            // store Eigenschaften under its property name.
            config.Property(t => t.Eigenschaften).HasColumnName("ExtendedProperties");

            config.HasOne(t => t.User).WithMany(t => t.ExternalProviders).HasForeignKey(t => t.UserID);
        }

        protected virtual void MapMandantAccess(EntityTypeBuilder<MandantAccess> config)
        {
            config.ToTable("MandantAccess", SecSchemaName, tb => { tb.UseSqlOutputClause(false); });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.MandantID);
            config.Property(t => t.UserID);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.IsAdmin);
            config.Property(t => t.Eigenschaften);
            config.ComplexPropertyValueType(t => t.Gültigkeit, "Gültigkeit");
            config.ConfigureTechDatenProperty(true);

            // MandantAccess links one Mandant to one User through its own generated ID rather than
            // a composite key.
            config.HasOne(t => t.Mandant).WithMany(t => t.MandantAccess).HasForeignKey(t => t.MandantID);
            config.HasOne(t => t.User).WithMany(t => t.MandantAccess).HasForeignKey(t => t.UserID);
        }

        protected virtual void MapObjects(EntityTypeBuilder<Objects> config)
        {
            config.ToTable("Objects", SecSchemaName, tb => { tb.UseSqlOutputClause(false); });
            // No relationships are configured on this side. AccessRights reaches Objects through
            // ObjectID.
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Objecttype);
            config.Property(t => t.Objectname).HasMaxLength(100).IsRequired();
            config.Property(t => t.Displayname).HasMaxLength(200).IsRequired();
            config.Property(t => t.Description);
            config.Property(t => t.IsStandard);
        }

        protected virtual void MapUser(EntityTypeBuilder<User> config)
        {
            config.ToTable("User", SecSchemaName, tb => { tb.UseSqlOutputClause(false); });
            config.HasKey(t => t.ID);
            // ID is not marked as generated because it also serves as the foreign key to Person.
            config.Property(t => t.ID);
            config.Property(t => t.Username).HasMaxLength(256);
            config.Property(t => t.UserSec).HasMaxLength(128);
            config.Property(t => t.UserSecSalt).HasMaxLength(128);
            config.Property(t => t.CreateDate);
            config.Property(t => t.FaildPasswordAttempCount);
            config.Property(t => t.LastLoginDate);
            config.Property(t => t.LastPasswordChangeDate);
            config.Property(t => t.LockReason);
            config.Property(t => t.ExternalUserID);
            config.Property(t => t.ActiveDirectorySID).HasMaxLength(300);
            config.Property(t => t.IsGlobalAdmin);
            // Kürzel is required and holds at most four characters.
            config.Property(t => t.Kürzel).HasMaxLength(4).IsRequired();
            config.Property(t => t.PasswordMode);
            config.Property(t => t.PrivacyPermissionLevel);
            config.Property(t => t.LicenceInfo);
            config.Property(t => t.Eigenschaften);
            config.ComplexPropertyValueType(t => t.ActiveTimespan, "ActiveTimespan");

            // Shared primary key: User is the dependent side of a one-to-one with Person, so a
            // User row can exist only for an existing Person and takes that Person's key as its
            // own ID.
            config.HasOne(t => t.Person).WithOne(t => t.User).HasForeignKey<User>(t => t.ID);
        }
    }
}
