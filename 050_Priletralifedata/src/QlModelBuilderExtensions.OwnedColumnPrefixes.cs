/*
 * Maps the properties of several embedded value types onto columns of the owning table, naming
 * each column as a caller-given prefix followed by the property name, so one table can hold the
 * same type more than once under distinct names. Most types have two methods with the same name,
 * one for an owned-navigation builder and one for a complex-property builder, and the compiler
 * picks one by the builder passed in. Only the complex-property versions mark the embedded value
 * as required. Column names and lengths in the paired versions match, so changing one means
 * changing the other.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
 internal static partial class QlModelBuilderExtensions
 {
  /// <summary>
  /// The class constraint on TComplex matches EF Core's rule that the owner type of an owned
  /// navigation is a reference type.
  /// </summary>
  extension<TComplex>(OwnedNavigationBuilder<TComplex, KommunikationType> b) where TComplex : class
  {
   // Prefix "Kontakt" turns EMail1 into "KontaktEMail1", so two calls with different prefixes on
   // one owner give separate column sets. Being private, the method is callable only within
   // QlModelBuilderExtensions.
   private void ConfigureColumns(string columnNamePrefix)
   {
    // Bemerkungen gets no length cap, so its column size is the provider default, while the e-mail
    // and web fields are capped at 500 and the phone and fax fields at 255.
    b.Property(t => t.Bemerkungen)
     .HasColumnName($"{columnNamePrefix}Bemerkungen");
    b.Property(t => t.EMail1)
     .HasMaxLength(500)
     .HasColumnName($"{columnNamePrefix}EMail1");
    b.Property(t => t.EMail2)
     .HasMaxLength(500)
     .HasColumnName($"{columnNamePrefix}EMail2");
    b.Property(t => t.Homepage)
     .HasMaxLength(500)
     .HasColumnName($"{columnNamePrefix}Homepage");
    b.Property(t => t.Mobil1)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Mobil1");
    b.Property(t => t.Mobil2)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Mobil2");
    b.Property(t => t.Telefax)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Telefax");
    b.Property(t => t.Telefon1)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Telefon1");
    b.Property(t => t.Telefon2)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Telefon2");
   }
  }

  /// <summary>
  /// Column names and lengths match the owned version above, so both mappings give the same column
  /// layout for the same prefix.
  /// </summary>
  extension(ComplexPropertyBuilder<KommunikationType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Bemerkungen)
     .HasColumnName($"{columnNamePrefix}Bemerkungen");
    b.Property(t => t.EMail1)
     .HasMaxLength(500)
     .HasColumnName($"{columnNamePrefix}EMail1");
    b.Property(t => t.EMail2)
     .HasMaxLength(500)
     .HasColumnName($"{columnNamePrefix}EMail2");
    b.Property(t => t.Homepage)
     .HasMaxLength(500)
     .HasColumnName($"{columnNamePrefix}Homepage");
    b.Property(t => t.Mobil1)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Mobil1");
    b.Property(t => t.Mobil2)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Mobil2");
    b.Property(t => t.Telefax)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Telefax");
    b.Property(t => t.Telefon1)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Telefon1");
    b.Property(t => t.Telefon2)
     .HasMaxLength(255)
     .HasColumnName($"{columnNamePrefix}Telefon2");
    // Marking the complex property required means EF Core expects the embedded value to be present
    // on the owner. The owned version leaves out this call.
    b.IsRequired();
   }
  }

  extension<TComplex>(OwnedNavigationBuilder<TComplex, NameType> b) where TComplex : class
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    // Anrede and Titel are capped at 50 characters, Nachname and Vorname at 100.
    b.Property(t => t.Anrede).HasMaxLength(50).HasColumnName($"{columnNamePrefix}Anrede");
    b.Property(t => t.Nachname).HasMaxLength(100).HasColumnName($"{columnNamePrefix}Nachname");
    b.Property(t => t.Titel).HasMaxLength(50).HasColumnName($"{columnNamePrefix}Titel");
    b.Property(t => t.Vorname).HasMaxLength(100).HasColumnName($"{columnNamePrefix}Vorname");
   }
  }

  extension(ComplexPropertyBuilder<NameType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Anrede).HasMaxLength(50).HasColumnName($"{columnNamePrefix}Anrede");
    b.Property(t => t.Nachname).HasMaxLength(100).HasColumnName($"{columnNamePrefix}Nachname");
    b.Property(t => t.Titel).HasMaxLength(50).HasColumnName($"{columnNamePrefix}Titel");
    b.Property(t => t.Vorname).HasMaxLength(100).HasColumnName($"{columnNamePrefix}Vorname");
    // Same lengths as the owned version, plus the required mark on the embedded value.
    b.IsRequired();
   }
  }

  extension<TComplex>(OwnedNavigationBuilder<TComplex, FirmennameType> b) where TComplex : class
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    // Name1 and Name2 get only a column name and no length cap, in both versions.
    b.Property(t => t.Name1).HasColumnName($"{columnNamePrefix}Name1");
    b.Property(t => t.Name2).HasColumnName($"{columnNamePrefix}Name2");
   }
  }

  extension(ComplexPropertyBuilder<FirmennameType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Name1).HasColumnName($"{columnNamePrefix}Name1");
    b.Property(t => t.Name2).HasColumnName($"{columnNamePrefix}Name2");
    b.IsRequired();
   }
  }

  /// <summary>
  /// Written for complex-property builders only.
  /// </summary>
  extension(ComplexPropertyBuilder<UnterrichtszeitType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.IstBerechnet).HasColumnName($"{columnNamePrefix}IstBerechnet");
    b.Property(t => t.UE).HasColumnName($"{columnNamePrefix}UE");
    b.Property(t => t.UeBasis).HasColumnName($"{columnNamePrefix}UeBasis");
    // Zeitraum is handed on with the outer prefix plus "Zeit", so "Kurs" becomes "KursZeit", a
    // longer prefix than its sibling columns get.
    b.ComplexPropertyValueType(t => t.Zeitraum, $"{columnNamePrefix}Zeit");
    b.IsRequired();
   }
  }

  extension(ComplexPropertyBuilder<RelativerZeitraumType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    // Wert and Einheit are both nullable, so a period with neither part set can still be stored.
    b.Property(x => x.Wert)
     .HasColumnName($"{columnNamePrefix}Wert")
     .IsRequired(false);

    b.Property(x => x.Einheit)
     .HasColumnName($"{columnNamePrefix}Einheit")
     .IsRequired(false);
    // The value object itself stays required: EF Core expects an instance on the owner even when
    // both of its columns hold null.
    b.IsRequired();
   }
  }

  extension<TComplex>(OwnedNavigationBuilder<TComplex, TätigkeitType> b) where TComplex : class
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Bezeichnung).HasMaxLength(255).HasColumnName($"{columnNamePrefix}Bezeichnung");
    // Schlüssel is capped at 9 characters and Bezeichnung at 255; a longer Schlüssel will not fit
    // its column.
    b.Property(t => t.Schlüssel).HasMaxLength(9).HasColumnName($"{columnNamePrefix}Schlüssel");
   }
  }

  extension(ComplexPropertyBuilder<TätigkeitType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Bezeichnung).HasMaxLength(255).HasColumnName($"{columnNamePrefix}Bezeichnung");
    b.Property(t => t.Schlüssel).HasMaxLength(9).HasColumnName($"{columnNamePrefix}Schlüssel");
    b.IsRequired();
   }
  }

  extension(ComplexPropertyBuilder<ControllingType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    // L1 and L2 get prefixes ending in "L1" and "L2", so "Ctrl" gives "CtrlL1" and "CtrlL2", which
    // keeps the two nested values apart.
    b.ComplexPropertyValueType(t => t.L1, $"{columnNamePrefix}L1");
    b.ComplexPropertyValueType(t => t.L2, $"{columnNamePrefix}L2");
    b.IsRequired();
   }
  }

  /// <summary>
  /// Lengths are HausNr 16, Plz 15, Postfach 20, Ort 100, and Straße and Zustellzusatz 200.
  /// </summary>
  extension<TComplex>(OwnedNavigationBuilder<TComplex, AdressenType> b) where TComplex : class
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.HausNr).HasMaxLength(16).HasColumnName($"{columnNamePrefix}HausNr");
    b.Property(t => t.Ort).HasMaxLength(100).HasColumnName($"{columnNamePrefix}Ort");
    b.Property(t => t.Plz).HasMaxLength(15).HasColumnName($"{columnNamePrefix}Plz");
    b.Property(t => t.Postfach).HasMaxLength(20).HasColumnName($"{columnNamePrefix}Postfach");
    // The property Straße maps to a column spelled "Strasse", so raw SQL must use the column
    // spelling, not the property name.
    b.Property(t => t.Straße).HasMaxLength(200).HasColumnName($"{columnNamePrefix}Strasse");
    b.Property(t => t.Zustellzusatz).HasMaxLength(200).HasColumnName($"{columnNamePrefix}Zustellzusatz");
   }
  }

  extension(ComplexPropertyBuilder<AdressenType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.HausNr).HasMaxLength(16).HasColumnName($"{columnNamePrefix}HausNr");
    b.Property(t => t.Ort).HasMaxLength(100).HasColumnName($"{columnNamePrefix}Ort");
    b.Property(t => t.Plz).HasMaxLength(15).HasColumnName($"{columnNamePrefix}Plz");
    b.Property(t => t.Postfach).HasMaxLength(20).HasColumnName($"{columnNamePrefix}Postfach");
    b.Property(t => t.Straße).HasMaxLength(200).HasColumnName($"{columnNamePrefix}Strasse");
    b.Property(t => t.Zustellzusatz).HasMaxLength(200).HasColumnName($"{columnNamePrefix}Zustellzusatz");
    b.IsRequired();
   }
  }

  /// <summary>
  /// None of these three properties gets a length cap, in either version.
  /// </summary>
  extension<TComplex>(OwnedNavigationBuilder<TComplex, Ereignis> b) where TComplex : class
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Datum).HasColumnName($"{columnNamePrefix}Datum");
    b.Property(t => t.Erledigt).HasColumnName($"{columnNamePrefix}Erledigt");
    // ID takes the prefix like every other property, so prefix "Folge" yields "FolgeID".
    b.Property(t => t.ID).HasColumnName($"{columnNamePrefix}ID");
   }
  }

  extension(ComplexPropertyBuilder<Ereignis> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Datum).HasColumnName($"{columnNamePrefix}Datum");
    b.Property(t => t.Erledigt).HasColumnName($"{columnNamePrefix}Erledigt");
    b.Property(t => t.ID).HasColumnName($"{columnNamePrefix}ID");
    b.IsRequired();
   }
  }

  /// <summary>
  /// None of the five properties gets a length cap, in either version.
  /// </summary>
  extension<TComplex>(OwnedNavigationBuilder<TComplex, HandlungsbedarfType> b) where TComplex : class
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Bezeichnung).HasColumnName($"{columnNamePrefix}Bezeichnung");
    b.Property(t => t.Datum).HasColumnName($"{columnNamePrefix}Datum");
    b.Property(t => t.Status).HasColumnName($"{columnNamePrefix}Status");
    b.Property(t => t.ZustaendigkeitArt).HasColumnName($"{columnNamePrefix}ZustaendigkeitArt");
    b.Property(t => t.ZustaendigkeitUser).HasColumnName($"{columnNamePrefix}ZustaendigkeitUser");
   }
  }

  extension(ComplexPropertyBuilder<HandlungsbedarfType> b)
  {
   private void ConfigureColumns(string columnNamePrefix)
   {
    b.Property(t => t.Bezeichnung).HasColumnName($"{columnNamePrefix}Bezeichnung");
    b.Property(t => t.Datum).HasColumnName($"{columnNamePrefix}Datum");
    b.Property(t => t.Status).HasColumnName($"{columnNamePrefix}Status");
    b.Property(t => t.ZustaendigkeitArt).HasColumnName($"{columnNamePrefix}ZustaendigkeitArt");
    b.Property(t => t.ZustaendigkeitUser).HasColumnName($"{columnNamePrefix}ZustaendigkeitUser");
    // Same columns as the owned version; only this one requires the embedded value.
    b.IsRequired();
   }
  }

 }
}
