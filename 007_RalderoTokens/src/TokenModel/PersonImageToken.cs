/*
 * Provides a person's stored photo as image data, either from bytes given directly or by reading
 * the person's TeilnehmerFotos row on demand.
 */
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Interfaces.Persistence;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.Resources;
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel;

[DataType("Foto", "Fotos", "Foto")]
[Description("Hiermit können Sie das in den Stammdaten einer Person hinterlegte Foto abrufen.")]
public class PersonImageToken : ImageTokenBase
{
   [DontShowInReport]
   public override bool SupportsLoadData => true;
   [DontShowInReport]
   public override string PrimaryTokenname => "PersImage";
   [DontShowInReport]
   public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;
   /// <summary>
   /// Zero means no id was given, so LoadData falls back to the primary key passed to it.
   /// </summary>
   private readonly int PersonId;

   public PersonImageToken(Tokenizer Tokenizer) : base(Tokenizer) { }

   public PersonImageToken(Tokenizer Tokenizer, int personId) : base(Tokenizer)
   {
      PersonId = personId;
   }

   public PersonImageToken(Tokenizer Tokenizer, byte[] imageBytes) : base(Tokenizer, imageBytes) { }

   public override async Task LoadData(object PrimaryKey)
   {
      //Es ist bereits versucht worden entsprechende Daten vorzuladen.  Dann wird hier nicht nochmal auf die Datenbank zugegriffen.
      if (Data != null)
         return;

      await using var db = Tokenizer.NewDataContext();
      // For example, a token built with personId 42 ignores PrimaryKey, while one built without an
      // id converts a PrimaryKey of "17" or 17 to 17.
      var personId = PersonId != 0 ? PersonId : Convert.ToInt32(PrimaryKey);
      // SingleOrDefaultAsync throws if a person has more than one photo row. With none, Data stays
      // null and a later call queries again.
      var data = await db.TeilnehmerFotos.SingleOrDefaultAsync(x => x.TeilnehmerID == personId);

      Data = data?.PictureData;
   }
}
