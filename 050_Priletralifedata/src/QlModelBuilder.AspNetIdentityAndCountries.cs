/*
 * Maps the document category and document path entities, the ASP.NET Identity user, role, claim
 * and login tables, and the country table onto database tables with Entity Framework Core. Each
 * protected virtual method receives the builder for one entity type and sets its table name,
 * schema, primary key, column lengths, required flags and relationships. A subclass can override
 * any one of these methods to change a single mapping. Document tables go to the schema held in
 * LibSchemaName, and the identity and country tables go to the schema in VelnonixSchemaName.
 */
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    protected virtual void MapDokumentkategorien(EntityTypeBuilder<Dokumentkategorien> config)
    {
        // UseSqlOutputClause(false) makes EF Core save rows to this table without the SQL OUTPUT
        // clause, which SQL Server refuses on tables that have triggers.
        config.ToTable("Dokumentkategorien", LibSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        // The database generates the key on insert, so EF does not send an ID value and reads the
        // new one back after saving.
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        config.Property(t => t.Beschreibung);
        config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
        config.Property(t => t.MandantenId);
        config.Property(t => t.RibbonAnzeige);
        config.Property(t => t.KategorieArt);
        config.Property(t => t.Reihenfolge);

        config.ConfigureTechDatenProperty(true, false);

        // No OnDelete is given, so EF's convention picks the delete behaviour: cascade if
        // MandantenId is non-nullable, and setting the key to null if it is nullable.
        config.HasOne(t => t.Mandant).WithMany(t => t.Dokumentkategorien)
              .HasForeignKey(t => t.MandantenId);
    }

    protected virtual void MapDokumentPfade(EntityTypeBuilder<DokumentPfade> config)
    {
        config.ToTable("DokumentPfade", LibSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
        config.Property(t => t.LinkArt);
        config.Property(t => t.DokumentkategorienId);
        config.Property(t => t.L);
        config.Property(t => t.R);

        config.ConfigureTechDatenProperty(true, false);

        // Links each path to one category, and the category's DokumentPfade collection holds all
        // of its paths.
        config.HasOne(t => t.Dokumentkategorien).WithMany(t => t.DokumentPfade)
              .HasForeignKey(t => t.DokumentkategorienId);
    }

    protected virtual void MapAspNetRoles(EntityTypeBuilder<AspNetRoles> config)
    {
        config.ToTable("AspNetRoles", VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);

        // The string key has no value generation, so the role ID must be set before the row is
        // inserted.
        config.Property(t => t.ID).HasMaxLength(128);
        config.Property(t => t.Name).HasMaxLength(256).IsRequired();
    }

    protected virtual void MapAspNetUserClaims(EntityTypeBuilder<AspNetUserClaims> config)
    {
        config.ToTable("AspNetUserClaims", VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.Id);
        config.Property(t => t.Id).ValueGeneratedOnAdd();

        config.Property(t => t.UserId).HasMaxLength(128).IsRequired();
        config.Property(t => t.ClaimType);
        config.Property(t => t.ClaimValue);

        // Cascade delete removes all of a user's claims when the user is deleted.
        config.HasOne(t => t.AspNetUsers).WithMany(t => t.AspNetUserClaims)
              .HasForeignKey(t => t.UserId)
              .OnDelete(DeleteBehavior.Cascade);
    }

    protected virtual void MapAspNetUserLogins(EntityTypeBuilder<AspNetUserLogins> config)
    {
        config.ToTable("AspNetUserLogins", VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        // The composite key lets a user have many logins, but rejects a second row with the same
        // provider, provider key and user.
        config.HasKey(t => new { t.LoginProvider, t.ProviderKey, t.UserId });

        config.Property(t => t.LoginProvider).HasMaxLength(128);
        config.Property(t => t.ProviderKey).HasMaxLength(128);
        config.Property(t => t.UserId).HasMaxLength(128);

        config.HasOne(t => t.AspNetUsers).WithMany(t => t.AspNetUserLogins)
              .HasForeignKey(t => t.UserId)
              .OnDelete(DeleteBehavior.Cascade);
    }

    protected virtual void MapAspNetUserRoles(EntityTypeBuilder<AspNetUserRoles> config)
    {
        config.ToTable("AspNetUserRoles", VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        // The key pair makes this a join table, so assigning the same role to the same user twice
        // fails on insert.
        config.HasKey(t => new { t.UserId, t.RoleId });

        config.Property(t => t.UserId).HasMaxLength(128);
        config.Property(t => t.RoleId).HasMaxLength(128);

        // This cascade and the one on the user side together mean that deleting either a role or a
        // user removes the matching assignment rows.
        config.HasOne(t => t.AspNetRoles).WithMany(t => t.AspNetUserRoles)
              .HasForeignKey(t => t.RoleId)
              .OnDelete(DeleteBehavior.Cascade);
        config.HasOne(t => t.AspNetUsers).WithMany(t => t.AspNetUserRoles)
              .HasForeignKey(t => t.UserId)
              .OnDelete(DeleteBehavior.Cascade);
    }

    protected virtual void MapAspNetUsers(EntityTypeBuilder<AspNetUsers> config)
    {
        config.ToTable("AspNetUsers", VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.Id);

        // As with roles, the user key is a string of at most 128 characters that the application
        // must set.
        config.Property(t => t.Id).HasMaxLength(128);
        config.Property(t => t.Firstname);
        config.Property(t => t.Lastname);
        config.Property(t => t.Country);
        config.Property(t => t.State);
        config.Property(t => t.Street);
        config.Property(t => t.PostalCode).HasMaxLength(10);
        config.Property(t => t.City);
        config.Property(t => t.Mobilephone);
        config.Property(t => t.Phone);
        config.Property(t => t.Birthday);
        config.Property(t => t.Sex);
        config.Property(t => t.RecoveryQuestion);
        config.Property(t => t.RecoveryAnswer);
        config.Property(t => t.PrimaryCommunicationType);
        config.Property(t => t.SecondaryCommunicationType);
        config.Property(t => t.IBAN).HasMaxLength(40);
        config.Property(t => t.AccountLocked);
        config.Property(t => t.AccountLockDate);
        config.Property(t => t.AccountLockReason);
        config.Property(t => t.AccountDeleted);
        config.Property(t => t.AccountDeleteDate);
        config.Property(t => t.AccountDeleteDelayDays);
        config.Property(t => t.Email).HasMaxLength(256);
        config.Property(t => t.EmailConfirmed);
        config.Property(t => t.PasswordHash);
        config.Property(t => t.SecurityStamp);
        config.Property(t => t.PhoneNumber);
        config.Property(t => t.PhoneNumberConfirmed);
        config.Property(t => t.TwoFactorEnabled);
        config.Property(t => t.LockoutEndDateUtc);
        config.Property(t => t.LockoutEnabled);
        config.Property(t => t.AccessFailedCount);
        // UserName is the only user column here marked required, so an insert with a null user
        // name fails.
        config.Property(t => t.UserName).HasMaxLength(256).IsRequired();
        config.Property(t => t.Language);
    }

    protected virtual void MapCountries(EntityTypeBuilder<Countries> config)
    {
        config.ToTable("Countries", VelnonixSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        config.Property(t => t.ShortName).HasMaxLength(100);
        config.Property(t => t.Name).HasMaxLength(255);
        config.Property(t => t.Code2).HasMaxLength(3);
        config.Property(t => t.Code3).HasMaxLength(3);
        config.Property(t => t.HasState);
        config.Property(t => t.NameState);
        config.Property(t => t.IsRegisterAllowed);
        // These English variants map property names without an underscore to column names with
        // one, so ShortNameen is stored in ShortName_en. Every other property keeps its own name
        // as the column name.
        config.Property(t => t.ShortNameen).HasColumnName("ShortName_en").HasMaxLength(100);
        config.Property(t => t.Nameen).HasColumnName("Name_en").HasMaxLength(255);
        config.Property(t => t.NameStateen).HasColumnName("NameState_en");
    }
}
