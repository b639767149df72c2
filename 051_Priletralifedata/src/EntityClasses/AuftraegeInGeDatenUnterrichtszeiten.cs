using Priletra.life.data.ValueTypeClasses;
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
   public class AuftraegeInGeDatenUnterrichtszeiten : CommonEntityBase, IImportable
   {
      /// <summary>
      /// Keeps an explicit parameterless constructor, so serializers and the data layer can create
      /// instances before filling the properties.
      /// </summary>
      public AuftraegeInGeDatenUnterrichtszeiten()
      {
      }

      /// <summary>
      /// Not mapped to a column. It only supplies the label this entity shows under in the
      /// automatic import.
      /// </summary>
      [NotMapped]
      public string ImportName => "Projekte (InGe-Unterrichszeiten)";

      /// <summary>
      /// Not stored. It groups this import entry with the other "Organisation" imports.
      /// </summary>
      [NotMapped]
      public string ImportCategory => "Organisation";

      /// <summary>
      /// Nicht mit dem Import aus der Projektdatei veränderbar
      /// </summary>
      [DataMember]
      [Key]
      public int ID { get; set; }

      /// <summary>
      /// Nothing here ties this value to the InGeDaten navigation, so both must be set to the same
      /// record.
      /// </summary>
      [DataMember]
      public int InGeDatenAuftragID { get; set; }

      /// <summary>
      /// LT.Model.DayOfWeek
      /// </summary>
      [DataMember]
      public int Wochentag { get; set; }

      /// <summary>
      /// Zeitraum in Minuten als totale Minuten
      /// </summary>
      [DataMember]
      public ZeitraumType Unterrichtszeit { get; set; }

      /// <summary>
      /// Zeitraum in Minuten als totale Minuten
      /// </summary>
      [DataMember]
      public ZeitraumType Pausenzeit { get; set; }

      /// <summary>
      /// Nullable, so an imported row without an hour count keeps null rather than zero.
      /// </summary>
      [DataMember]
      public int? Stundenzahl { get; set; }

      /// <summary>
      /// InGeDatenTypeEnum
      /// </summary>
      [DataMember]
      public int Form { get; set; }

      /// <summary>
      /// Hidden from property grids. Virtual so the data layer can load it lazily. IsReference on
      /// the contract keeps this back reference from being serialized twice.
      /// </summary>
      [DataMember]
      [Browsable(false)]
      public virtual AuftraegeInGeDaten InGeDaten { get; set; }
   }
}
