/*
 * Maps value-type objects onto EF Core complex properties, flattening each value's members into
 * columns of the owning entity's table. Each column is named by a caller-supplied prefix plus the
 * member name, with some members also given a maximum length. The overloads are told apart by the
 * selector's result type. EntityTypeBuilder overloads handle values held directly by an entity,
 * and ComplexPropertyBuilder overloads handle values nested inside another complex property. Some
 * mappings call another overload for a nested value and pass on or extend the prefix. Each method
 * returns the builder it was given, so calls can be chained.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq.Expressions;

namespace Priletra.life.data;

internal static partial class QlModelBuilderExtensions
{
	/// <summary>
	/// Maps a customer value held directly on an entity. With prefix "Kunde" the columns become
	/// "KundeArbeitsamtsnummer" (max 3), "KundeCoSachID", "KundeGeschlecht", "KundeKundennummer"
	/// (max 10), "KundeName" and "KundeVorname" (max 64 each). The prefix is what keeps two
	/// customer values on the same entity from sharing column names.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, KundeTyp>> kundeSelector, string columnNamePrefix) where TEntity : class
	{
		// The discard drops the builder that ComplexProperty returns. The method returns entyBld
		// itself, so chaining continues on the entity rather than on the complex property.
		_ = entyBld.ComplexProperty(kundeSelector, kunde =>
		{
			kunde.Property(t => t.Arbeitsamtsnummer).HasColumnName(columnNamePrefix + nameof(KundeTyp.Arbeitsamtsnummer)).HasMaxLength(3);
			kunde.Property(t => t.CoSachID).HasColumnName(columnNamePrefix + nameof(KundeTyp.CoSachID));
			kunde.Property(t => t.Geschlecht).HasColumnName(columnNamePrefix + nameof(KundeTyp.Geschlecht));
			kunde.Property(t => t.Kundennummer).HasColumnName(columnNamePrefix + nameof(KundeTyp.Kundennummer)).HasMaxLength(10);
			kunde.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(KundeTyp.Name)).HasMaxLength(64);
			kunde.Property(t => t.Vorname).HasColumnName(columnNamePrefix + nameof(KundeTyp.Vorname)).HasMaxLength(64);
			// Marks the complex property as required, so the model expects every entity row to
			// carry a customer value instead of allowing it to be absent.
			kunde.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// Maps a measure value held directly on an entity, including one nested number value that is
	/// mapped through another overload.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, MassnahmeTyp>> massnSelector, string columnNamePrefix) where TEntity : class
	{
		_ = entyBld.ComplexProperty(massnSelector, massn =>
		{
			massn.Property(t => t.Bezeichnung).HasColumnName(columnNamePrefix + nameof(MassnahmeTyp.Bezeichnung)).HasMaxLength(64);
			massn.Property(t => t.CoSachID).HasColumnName(columnNamePrefix + nameof(MassnahmeTyp.CoSachID));
			massn.Property(t => t.LosLfdNr).HasColumnName(columnNamePrefix + nameof(MassnahmeTyp.LosLfdNr));
			massn.Property(t => t.LosNr).HasColumnName(columnNamePrefix + nameof(MassnahmeTyp.LosNr));
			massn.Property(t => t.VergabeNr).HasColumnName(columnNamePrefix + nameof(MassnahmeTyp.VergabeNr)).HasMaxLength(30);
			// The nested number is mapped with the same prefix, not extended by the member name.
			// Its columns therefore sit beside the measure's own columns as prefix plus member
			// name. Any member name it shares with MassnahmeTyp would give two properties the same
			// column name.
			massn.ComplexPropertyValueType(t => t.Massnahmenummer, columnNamePrefix);
			massn.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// Maps a provider value whose name part and number part are themselves nested values. Both
	/// nested parts get a longer prefix, so their columns stay distinct from CoSachID.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, TraegerTyp>> traegerSelector, string columnNamePrefix) where TEntity : class
	{
		_ = entyBld.ComplexProperty(traegerSelector, traeger =>
		{
			// Here the nested name is configured inline rather than through an overload. The
			// explicit type argument fixes the builder type for bz. With prefix "Traeger" the
			// columns are "TraegerBezeichnungName" and "TraegerBezeichnungZusatz", each limited to
			// 64.
			traeger.ComplexProperty<BezeichnungTyp>(t => t.Bezeichnung, bz =>
			{
				bz.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(TraegerTyp.Bezeichnung) + nameof(BezeichnungTyp.Name)).HasMaxLength(64);
				bz.Property(t => t.Zusatz).HasColumnName(columnNamePrefix + nameof(TraegerTyp.Bezeichnung) + nameof(BezeichnungTyp.Zusatz)).HasMaxLength(64);
				bz.IsRequired(true);
			});
			traeger.Property(t => t.CoSachID).HasColumnName(columnNamePrefix + nameof(TraegerTyp.CoSachID));
			// Unlike the measure mapping, this call appends "Traegernummer" to the prefix. With
			// prefix "Traeger", every column of the nested number starts with
			// "TraegerTraegernummer".
			traeger.ComplexPropertyValueType(t => t.Traegernummer, columnNamePrefix + nameof(TraegerTyp.Traegernummer));
			traeger.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// Maps a four-part version value into four columns. With prefix "Schema" they are
	/// "SchemaBuild", "SchemaMajor", "SchemaMinor" and "SchemaRevision". No length limits are set,
	/// so the column types follow the property types.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, VersionType>> versionSelector, string columnNamePrefix) where TEntity : class
	{
		_ = entyBld.ComplexProperty(versionSelector, version =>
		{
			version.Property(t => t.Build).HasColumnName(columnNamePrefix + nameof(VersionType.Build));
			version.Property(t => t.Major).HasColumnName(columnNamePrefix + nameof(VersionType.Major));
			version.Property(t => t.Minor).HasColumnName(columnNamePrefix + nameof(VersionType.Minor));
			version.Property(t => t.Revision).HasColumnName(columnNamePrefix + nameof(VersionType.Revision));
			version.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// This overload and the other ComplexPropertyBuilder overloads serve values nested inside
	/// another complex property. They are called on the parent's builder inside its configuration
	/// lambda and return that same parent builder.
	/// </summary>
	private static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> ctpb, Expression<Func<TComplex, MRF>> mrfSelector, string columnNamePrefix) where TComplex : class
	{
		_ = ctpb.ComplexProperty(mrfSelector, mrf =>
		{
			mrf.Property(t => t.AANr).HasColumnName(columnNamePrefix + nameof(MRF.AANr));
			// Jahr is the one member that this mapping has and the TRF mapping lacks. Otherwise
			// both map AANr, LfdNr and Quelle under the given prefix.
			mrf.Property(t => t.Jahr).HasColumnName(columnNamePrefix + nameof(MRF.Jahr));
			mrf.Property(t => t.LfdNr).HasColumnName(columnNamePrefix + nameof(MRF.LfdNr));
			mrf.Property(t => t.Quelle).HasColumnName(columnNamePrefix + nameof(MRF.Quelle));
			mrf.IsRequired(true);
		});
		return ctpb;
	}

	/// <summary>
	/// Maps a nested TRF value into three columns: prefix plus AANr, LfdNr and Quelle. It is
	/// required like its parent.
	/// </summary>
	private static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> ctpb, Expression<Func<TComplex, TRF>> trfSelector, string columnNamePrefix) where TComplex : class
	{
		_ = ctpb.ComplexProperty(trfSelector, trf =>
		{
			trf.Property(t => t.AANr).HasColumnName(columnNamePrefix + nameof(TRF.AANr));
			trf.Property(t => t.LfdNr).HasColumnName(columnNamePrefix + nameof(TRF.LfdNr));
			trf.Property(t => t.Quelle).HasColumnName(columnNamePrefix + nameof(TRF.Quelle));
			trf.IsRequired(true);
		});
		return ctpb;
	}

	/// <summary>
	/// Maps an amount and its currency into two columns. With prefix "Betrag" these are
	/// "BetragAmount" and "BetragCurrency". Precision and length are left to conventions, because
	/// only the column names are set.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, AmountType>> amtTypeSelector, string columnNamePrefix) where TEntity : class
	{
		_ = entyBld.ComplexProperty(amtTypeSelector, amttyp =>
		{
			amttyp.Property(t => t.Amount).HasColumnName(columnNamePrefix + nameof(AmountType.Amount));
			amttyp.Property(t => t.Currency).HasColumnName(columnNamePrefix + nameof(AmountType.Currency));
			amttyp.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// Maps a SEPA party identification nested in another complex property. The EntityTypeBuilder
	/// overload below sets the same nine columns and lengths, so a change to one body only reaches
	/// its own kind of owner unless it is repeated in the other.
	/// </summary>
	private static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> ctpb, Expression<Func<TComplex, SepaPartyIdentification>> sepaSelector, string columnNamePrefix) where TComplex : class
	{
		_ = ctpb.ComplexProperty(sepaSelector, spty =>
		{
			spty.Property(t => t.BankPartyIdentification).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BankPartyIdentification)).HasMaxLength(50);
			// BIC codes are 8 or 11 characters under ISO 9362, so 11 is the longest valid value.
			spty.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BIC)).HasMaxLength(11);
			spty.Property(t => t.CreditorSchemeIdentification).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.CreditorSchemeIdentification)).HasMaxLength(30);
			spty.Property(t => t.EBICSPartnerId).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.EBICSPartnerId)).HasMaxLength(50);
			spty.Property(t => t.Issuer).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Issuer)).HasMaxLength(70);
			spty.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Name)).HasMaxLength(70);
			spty.Property(t => t.OtherIdentification).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.OtherIdentification)).HasMaxLength(70);
			spty.Property(t => t.SchemeNameCode).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.SchemeNameCode)).HasMaxLength(50);
			spty.Property(t => t.SchemeNameProprietary).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.SchemeNameProprietary)).HasMaxLength(50);
			spty.IsRequired(true);
		});
		return ctpb;
	}

	/// <summary>
	/// Entity-level twin of the nested SEPA party mapping. Column names and lengths match it member
	/// for member.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, SepaPartyIdentification>> sepaSelector, string columnNamePrefix) where TEntity : class
	{
		_ = entyBld.ComplexProperty(sepaSelector, spty =>
		{
			spty.Property(t => t.BankPartyIdentification).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BankPartyIdentification)).HasMaxLength(50);
			spty.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.BIC)).HasMaxLength(11);
			spty.Property(t => t.CreditorSchemeIdentification).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.CreditorSchemeIdentification)).HasMaxLength(30);
			spty.Property(t => t.EBICSPartnerId).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.EBICSPartnerId)).HasMaxLength(50);
			spty.Property(t => t.Issuer).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Issuer)).HasMaxLength(70);
			spty.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.Name)).HasMaxLength(70);
			spty.Property(t => t.OtherIdentification).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.OtherIdentification)).HasMaxLength(70);
			spty.Property(t => t.SchemeNameCode).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.SchemeNameCode)).HasMaxLength(50);
			spty.Property(t => t.SchemeNameProprietary).HasColumnName(columnNamePrefix + nameof(SepaPartyIdentification.SchemeNameProprietary)).HasMaxLength(50);
			spty.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// Maps a SEPA financial institution identification nested in another complex property into six
	/// columns. The EntityTypeBuilder overload below holds an identical copy for values placed
	/// directly on an entity.
	/// </summary>
	private static ComplexPropertyBuilder<TComplex> ComplexPropertyValueType<TComplex>(this ComplexPropertyBuilder<TComplex> ctpb, Expression<Func<TComplex, SepaFinancialInstitutionIdentification>> sepaSelector, string columnNamePrefix) where TComplex : class
	{
		_ = ctpb.ComplexProperty(sepaSelector, inst =>
		{
			inst.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.BIC)).HasMaxLength(11);
			inst.Property(t => t.ClearingSystemMemberIdentification).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.ClearingSystemMemberIdentification)).HasMaxLength(50);
			inst.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.Name)).HasMaxLength(70);
			inst.Property(t => t.OtherId).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.OtherId)).HasMaxLength(50);
			inst.Property(t => t.OtherIssuer).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.OtherIssuer)).HasMaxLength(50);
			// VatID is limited to 30, while OtherId and OtherIssuer are limited to 50 and Name to
			// 70.
			inst.Property(t => t.VatID).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.VatID)).HasMaxLength(30);
			inst.IsRequired(true);
		});
		return ctpb;
	}

	/// <summary>
	/// Entity-level twin of the nested financial institution mapping, with the same columns and
	/// length limits.
	/// </summary>
	private static EntityTypeBuilder<TEntity> ComplexPropertyValueType<TEntity>(this EntityTypeBuilder<TEntity> entyBld, Expression<Func<TEntity, SepaFinancialInstitutionIdentification>> sepaSelector, string columnNamePrefix) where TEntity : class
	{
		_ = entyBld.ComplexProperty(sepaSelector, inst =>
		{
			inst.Property(t => t.BIC).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.BIC)).HasMaxLength(11);
			inst.Property(t => t.ClearingSystemMemberIdentification).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.ClearingSystemMemberIdentification)).HasMaxLength(50);
			inst.Property(t => t.Name).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.Name)).HasMaxLength(70);
			inst.Property(t => t.OtherId).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.OtherId)).HasMaxLength(50);
			inst.Property(t => t.OtherIssuer).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.OtherIssuer)).HasMaxLength(50);
			inst.Property(t => t.VatID).HasColumnName(columnNamePrefix + nameof(SepaFinancialInstitutionIdentification.VatID)).HasMaxLength(30);
			inst.IsRequired(true);
		});
		return entyBld;
	}

	/// <summary>
	/// Unlike the other methods, this one has its own name, so callers must use it explicitly
	/// instead of reaching it through overload resolution. It maps a controlling level nested in
	/// another complex property into six columns under the prefix, with no length limits.
	/// </summary>
	private static ComplexPropertyBuilder<TComplex> BuildControingLevelMapping<TComplex>(this ComplexPropertyBuilder<TComplex> ctpb, Expression<Func<TComplex, ControllingLevelType>> statusSelector, string columnNamePrefix) where TComplex : class
	{
		_ = ctpb.ComplexProperty(statusSelector, cl =>
		{
			cl.Property(t => t.Benutzer).HasColumnName(columnNamePrefix + nameof(ControllingLevelType.Benutzer));
			cl.Property(t => t.StatusDatum).HasColumnName(columnNamePrefix + nameof(ControllingLevelType.StatusDatum));
			cl.Property(t => t.StatusProzent).HasColumnName(columnNamePrefix + nameof(ControllingLevelType.StatusProzent));
			cl.Property(t => t.StatusText).HasColumnName(columnNamePrefix + nameof(ControllingLevelType.StatusText));
			cl.Property(t => t.StatusWert).HasColumnName(columnNamePrefix + nameof(ControllingLevelType.StatusWert));
			cl.Property(t => t.Termin).HasColumnName(columnNamePrefix + nameof(ControllingLevelType.Termin));
			cl.IsRequired(true);
		});
		return ctpb;
	}
}
