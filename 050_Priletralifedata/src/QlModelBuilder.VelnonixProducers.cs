/*
 * Maps eight entity classes to tables in the schema named by VelnonixSchemaName, setting keys,
 * column sizes and types, renamed columns and foreign-key relationships. Each protected virtual
 * Map method configures one entity through the builder it receives, so a subclass can override a
 * single mapping. Every table here turns off the SQL OUTPUT clause for saves. The relationships
 * centre on LostFoundObjects, which links to users, codes, object classes and producers and owns
 * its state-change history.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;


namespace Priletra.life.data;

public partial class QlModelBuilder 
{
    protected virtual void MapCountryStates(EntityTypeBuilder<CountryStates> config)
    {
        // Without the OUTPUT clause, EF Core reads back generated values by other means, which is
        // what SQL Server tables with triggers require.
        config.ToTable("CountryStates", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.ID);
        // The database assigns ID on insert, so new rows are added with the default key value.
        config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.CountryId);
		config.Property(t => t.Name).HasMaxLength(255);
		config.Property(t => t.Sign).HasMaxLength(5);
		// The property name differs from the column, so the column name must be given explicitly.
		config.Property(t => t.Nameen).HasColumnName("Name_en").HasMaxLength(255);
	
		// Relationships 
		config.HasOne(t => t.Countries)
			.WithMany(t => t.CountryStates)
			.HasForeignKey(t => t.CountryId)
			.OnDelete(DeleteBehavior.Cascade);

    }

    protected virtual void MapGästeReg(EntityTypeBuilder<GästeReg> config)
    {
        config.ToTable("GästeReg", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.Id);
        config.Property(t => t.Id).ValueGeneratedOnAdd();
		config.Property(t => t.MandantID);
		config.Property(t => t.Date);
		// IsRequired makes Data non-nullable in the model, so saving a row without it fails.
		config.Property(t => t.Data).IsRequired();
		config.ConfigureTechDatenProperty( true, false );

		// Relationships 
		config.HasOne(t => t.Mandant)
			.WithMany(t => t.GästeReg)
			.HasForeignKey(t => t.MandantID);

    }

    protected virtual void MapLostFoundObjects(EntityTypeBuilder<LostFoundObjects> config)
    {
        config.ToTable("LostFoundObjects", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.Type);
		config.Property(t => t.ObjectClassId);
		config.Property(t => t.UnregisteredUserId);
		// This string column is the foreign key to AspNetUsers below, so its 128-character limit
		// also bounds the user key it can hold.
		config.Property(t => t.RegisteredUserName).HasMaxLength(128);
		config.Property(t => t.Color);
		config.Property(t => t.ProducerId);
		// Code is the foreign key to UserCodes, so its 12-character limit applies to those code
		// values.
		config.Property(t => t.Code).HasMaxLength(12);
		// decimal(18,2) keeps two places after the point and up to sixteen before it, so a value
		// like 12.345 cannot be stored exactly.
		config.Property(t => t.Value).HasColumnType("decimal(18,2)");
		config.Property(t => t.Reward).HasColumnType("decimal(18,2)");
		config.Property(t => t.Country).HasMaxLength(200);
		config.Property(t => t.State).HasMaxLength(200);
		config.Property(t => t.PostalCode).HasMaxLength(50);
		config.Property(t => t.City).HasMaxLength(200);
		config.Property(t => t.Street).HasMaxLength(200);
		config.Property(t => t.LocalityDescription);
		config.Property(t => t.ObjectDescription);
		config.Property(t => t.Geography).HasMaxLength(50);
		config.Property(t => t.Distance);
		config.Property(t => t.Area);
		config.Property(t => t.RegistrationDate);
		config.Property(t => t.LostFoundDate);
		// The property is ObjectStatus but the column is ObjectState.
		config.Property(t => t.ObjectStatus).HasColumnName("ObjectState");
		config.Property(t => t.LostFoundDateDeltaHours);
	
		// Relationships 
		config.HasOne(t => t.AspNetUsers)
			.WithMany(t => t.LostFoundObjects)
			.HasForeignKey(t => t.RegisteredUserName);

		// Deleting an object class also deletes its lost-and-found objects. The relationships
		// without OnDelete use EF Core's default, which depends on whether the foreign-key
		// property is nullable.
		config.HasOne(t => t.ObjectClass)
			.WithMany(t => t.LostFoundObjects)
			.HasForeignKey(t => t.ObjectClassId)
			.OnDelete(DeleteBehavior.Cascade);

		config.HasOne(t => t.Producers)
			.WithMany(t => t.LostFoundObjects)
			.HasForeignKey(t => t.ProducerId);

		config.HasOne(t => t.UnregisteredUsers)
			.WithMany(t => t.LostFoundObjects)
			.HasForeignKey(t => t.UnregisteredUserId);

		config.HasOne(t => t.UserCodes)
			.WithMany(t => t.LostFoundObjects)
			.HasForeignKey(t => t.Code);

    }

    protected virtual void MapMessages(EntityTypeBuilder<Messages> config)
    {
        config.ToTable("Messages", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.Id);
        // Unlike the other keys, Id is not marked as generated here, so its generation follows EF
        // Core's convention for its type.
        config.Property(t => t.Id);
		config.Property(t => t.CreateDate);
		config.Property(t => t.CreateMethode).IsRequired();
		config.Property(t => t.DeliveryMethode);
		config.Property(t => t.DeliveryDate);
		config.Property(t => t.State);
		config.Property(t => t.LastError);
		config.Property(t => t.ErrorCount);
		config.Property(t => t.MessageForm);
		config.Property(t => t.ConversationId);
		config.Property(t => t.Subject);
		config.Property(t => t.Body);
		config.Property(t => t.UserMessage);
		config.Property(t => t.FromUserID);
		config.Property(t => t.FromUserAddress);
		config.Property(t => t.ToUserID);
		config.Property(t => t.ToUserAddress);
    }

    protected virtual void MapObjectClasses(EntityTypeBuilder<ObjectClasses> config)
    {
        config.ToTable("ObjectClasses", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.Name).IsRequired();
		config.Property(t => t.ParentId);
		config.Property(t => t.HasColor);
		config.Property(t => t.Nameen).HasColumnName("Name_en");
	
		// Relationships 
		config.HasOne(t => t.ParentObjectClass)
			.WithMany(t => t.ParentObjectClasses)
			.HasForeignKey(t => t.ParentId);

    }

    protected virtual void MapObjectStateChanges(EntityTypeBuilder<ObjectStateChanges> config)
    {
        config.ToTable("ObjectStateChanges", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.ObjectId);
		config.Property(t => t.State);
		config.Property(t => t.CreationDate);
		config.Property(t => t.Message);
		config.Property(t => t.Username);
	
		// Relationships 
		config.HasOne(t => t.LostFoundObjects)
			.WithMany(t => t.ObjectStateChanges)
			.HasForeignKey(t => t.ObjectId)
			.OnDelete(DeleteBehavior.Cascade);

    }

    /// <summary>
    /// Each row links one object class to one producer, and both sides cascade. Deleting either the
    /// class or the producer removes its link rows.
    /// </summary>
    protected virtual void MapProducerObjectclassesReg(EntityTypeBuilder<ProducerObjectclassesReg> config)
    {
        config.ToTable("ProducerObjectclassesReg", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.ObjectclassId);
		config.Property(t => t.ProducerId);
	
		// Relationships 
		config.HasOne(t => t.ObjectClasses)
			.WithMany(t => t.ProducerObjectclassesReg)
			.HasForeignKey(t => t.ObjectclassId)
			.OnDelete(DeleteBehavior.Cascade);

		config.HasOne(t => t.Producers)
			.WithMany(t => t.ProducerObjectclassesReg)
			.HasForeignKey(t => t.ProducerId)
			.OnDelete(DeleteBehavior.Cascade);

    }

    protected virtual void MapProducers(EntityTypeBuilder<Producers> config)
    {
        config.ToTable("Producers", VelnonixSchemaName, tb => tb.UseSqlOutputClause( false ) );
		config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
		config.Property(t => t.Name).IsRequired();
		// Only Name is required here; the Name_en column is left optional.
		config.Property(t => t.Nameen).HasColumnName("Name_en");
    }
}
