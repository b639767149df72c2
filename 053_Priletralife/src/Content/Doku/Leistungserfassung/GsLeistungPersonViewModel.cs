/*
 * Entry view model that carries its own voucher id plus one inherited from an enclosing group. The
 * own id is loaded from and saved to the entry's EnhancedProperties in the read and write
 * overrides. Each id resolves by billing mode to an item from the participant's AVGS or BGS list.
 * Setting either id raises a change for its resolved item, because that item is computed on each
 * read.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using System;
using System.Linq;
using static Priletra.life.data.EnhancedProperties.TnEnhancedProperties;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class GsLeistungPersonViewModel : LeistungBaseViewModel
{
   public GsLeistungPersonViewModel()
   {

   }
   public GsLeistungPersonViewModel(Leistungen OriginalItem, LeistungParameters Parameters, TnEnhancedProperties TnProps) : base(OriginalItem, Parameters)
   {
      TnEnhancedProperties = TnProps;

   }

   public override void ReadAdditionalProperties(Leistungen OriginalItem)
   {
      base.ReadAdditionalProperties(OriginalItem);
      GutscheinId = EnhancedProperties.GutscheinId;
   }

   public override void WriteAdditionalProperties(Leistungen OriginalItem)
   {
      EnhancedProperties.GutscheinId = GutscheinId;
      base.WriteAdditionalProperties(OriginalItem);
   }

   public TnEnhancedProperties TnEnhancedProperties { get; set; }

   public Guid? GutscheinId { get => GetValue<Guid?>(); set => SetValue(value, OnGutscheinIdChanged); }
   public Guid? GutscheinIdInherited { get => GetValue<Guid?>(); set => SetValue(value, OnGutscheinIdInheritedChanged); }

   /// <summary>
   /// Null when no id is set or the mode is neither AVGS nor BGS. An id that is missing from the
   /// mode's list throws. Reading it needs TnEnhancedProperties to be set whenever GutscheinId is.
   /// </summary>
   public AbrechnungItemBase Gutschein => GutscheinId is null ? null : TnEnhancedProperties.Abrechnungsmodus switch
   {
      Raldero.Types.Enums.TnAbrechnungModus.AVGS => TnEnhancedProperties.AvgsItems.FirstOrDefault(x => x.Id == GutscheinId) ?? throw new Exception("Gutschein nicht gefunden."),
      Raldero.Types.Enums.TnAbrechnungModus.BGS => TnEnhancedProperties.BgsItems.FirstOrDefault(x => x.Id == GutscheinId) ?? throw new Exception("Gutschein nicht gefunden."),
      _ => null,
   };

   public AbrechnungItemBase GutscheinInherited => GutscheinIdInherited is null ? null : TnEnhancedProperties.Abrechnungsmodus switch
   {
      Raldero.Types.Enums.TnAbrechnungModus.AVGS => TnEnhancedProperties.AvgsItems.FirstOrDefault(x => x.Id == GutscheinIdInherited) ?? throw new Exception("Gutschein nicht gefunden."),
      Raldero.Types.Enums.TnAbrechnungModus.BGS => TnEnhancedProperties.BgsItems.FirstOrDefault(x => x.Id == GutscheinIdInherited) ?? throw new Exception("Gutschein nicht gefunden."),
      _ => null,
   };

   private void OnGutscheinIdChanged()
   {
      Changed(nameof(Gutschein));
   }

   private void OnGutscheinIdInheritedChanged()
   {
      Changed(nameof(GutscheinInherited));
   }

}
