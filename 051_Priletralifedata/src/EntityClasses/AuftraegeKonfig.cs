using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


namespace Priletra.life.data.EntityClasses
{
   /// <summary>
   /// Wird im automatischen Import von Projektdaten verwendet (Datei "Projekte")
   /// </summary>
   [Serializable]
   [DataContract(IsReference = true)]
   public class AuftraegeKonfig : CommonEntityBase, IImportable
   {
      /// <summary>
      /// Keeps an explicit parameterless constructor, so serializers and the data layer can create
      /// instances before filling the properties.
      /// </summary>
      public AuftraegeKonfig()
      {
      }

      /// <summary>
      /// im Import
      /// </summary>
      [NotMapped]
      public string ImportName => "Projekte (Konfiguration)";

      /// <summary>
      /// Not stored. It groups this import entry with the other "Organisation" imports.
      /// </summary>
      [NotMapped]
      public string ImportCategory => "Organisation";

      /// <summary>
      /// Nicht mit dem Import aus der Projektdatei veränderbar
      /// </summary>
      [Key]
      [DataMember]
      public int AuftragID { get; set; }

      /// <summary>
      /// Stored as a plain int, so any value is accepted here and is not checked against a set of
      /// list kinds.
      /// </summary>
      [DataMember]
      public int ArtAWListe { get; set; }

      /// <summary>
      /// Einfrieren der Liste bis zu einem bestimmten Datum
      /// </summary>
      [DataMember]
      public bool FreezeAWList { get; set; }

      /// <summary>
      /// Nullable and separate from FreezeAWList. Nothing here keeps the flag and the day
      /// consistent, so a set flag may have no day and a cleared flag may still hold one.
      /// </summary>
      [DataMember]
      public int? FreezeAWListDay { get; set; }

      /// <summary>
      /// Einfrieren der Anwesenheiten bis zu einem bestimmten Datum
      /// </summary>
      [DataMember]
      public bool FreezeLeistungen { get; set; }

      /// <summary>
      /// Nullable and separate from FreezeLeistungen, with the same lack of pairing as
      /// FreezeAWListDay.
      /// </summary>
      [DataMember]
      public int? FreezeLeistungenDay { get; set; }

      /// <summary>
      /// gibt an wie die Felder DocPathTN bzw. DocPath* behandelt werden
      /// Gsetzt, wenn das Projekt eigene Pfade verwendet und nicht die Pfade aus den Daten zu Dokumenten (=Vorlagen)
      /// </summary>
      [DataMember]
      public bool UseOwnDocPath { get; set; }

      /// <summary>
      /// entweder unvollständiger Pfad bzw wenn UseOwnDocPath true ist Pfad zu den TNlisten-Dokumenten
      /// </summary>
      [DataMember]
      public string DocPathTN { get; set; }

      /// <summary>
      /// entweder unvollständiger Pfad bzw wenn UseOwnDocPath true ist Pfad zu den Vorlagen-Dokumenten
      /// </summary>
      [DataMember]
      public string DocPathTemplates { get; set; }

      /// <summary>
      /// entweder unvollständiger Pfad bzw wenn UseOwnDocPath true ist Pfad zu den sonstigen-Dokumenten
      /// </summary>
      [DataMember]
      public string DocPathOther { get; set; }

      /// <summary>
      /// wenn true dann nicht mehr mit der Kompetenzwerden aus den Daten zu Dokumenten (=Vorlagen) sondern aus den projektinternen Kompetenzen
      /// </summary>
      [DataMember]
      public bool UseOwnKompetenzen { get; set; }

      /// <summary>
      /// Modus für die Kompetenzfeststellung
      /// </summary>
      [DataMember]
      public int? Nachbearbeitungsmodus { get; set; }

      /// <summary>
      /// Kompetenzübergreifende Tasks vorhanden?
      /// </summary>
      [DataMember]
      public bool? UseKompetenzübergreifendeTasks { get; set; }

      #region Module

      
      /// <summary>
      /// Modul Lernerfolgsreflexion aktiv?
      /// </summary>
      [DataMember]
      public bool IsLbrActive { get; set; }

      /// <summary>
      /// Modul KursNet aktiv?
      /// </summary>
      [DataMember]
      public bool IsKursNetActive { get; set; }

      /// <summary>
      /// Nullable, unlike IsLbrActive and IsKursNetActive, so null (not set) must be told apart
      /// from false.
      /// </summary>
      [DataMember]
      public bool? IsInGeActive { get; set; }

      /// <summary>
      /// Nullable like IsInGeActive, so readers need to decide how null is treated.
      /// </summary>
      [DataMember]
      public bool? IsEmawActive { get; set; }

      #endregion

      /// <summary>
      /// Wenn das Profil in der InGe-Datenbank angegeben ist, dann fixieren wir es für künftige Verwendungen
      /// </summary>
      [DataMember]
      public Guid? KursNetProfileId { get; set; }

      /// <summary>
      /// Konfigurierte möglichen Gründe., wird normalerweise von CrM-Datei bzw InGe-Datei aktualisiert
      /// </summary>
      [DataMember]
      public int BeendigungsgründeType { get; set; }

      /// <summary>
      /// Konfigurierte möglichen Verbleibe, wird normalerweise von CrM-Datei bzw InGe-Datei aktualisiert
      /// </summary>
      [DataMember]
      public int VerbleibsgründeType { get; set; }

      /// <summary>
      /// The key AuftragID carries the name of this navigation plus "ID", so by naming convention
      /// one configuration row belongs to exactly one Auftrag. It is hidden from property grids and
      /// virtual for lazy loading.
      /// </summary>
      [DataMember]
      [Browsable(false)]
      public virtual Auftraege Auftrag { get; set; }
   }
}
