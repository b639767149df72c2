/*
 * Exposes the user-defined additional fields (Merkmale) of an entity as dynamic sub-properties of
 * a token, with TToken choosing which kind of entity is meant. Field definitions come from a
 * per-tokenizer cache that is read from the database once and then filtered by the flags that fit
 * TToken. Each remaining definition with a field name becomes a DynamicPropertyToken that wraps a
 * typed token for the stored entry or the default value. The property list is built lazily on the
 * first call to any of the three lookup methods and then reused for the life of the instance.
 */
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Extensions;
using Raldero.Tokens.Interfaces.Persistence;
using Raldero.Types.Abstract;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Tokens.Interfaces;
using Raldero.Tokens.TokenModel.Forum;
using Priletra.Resources;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// CreateToken and GetMerkmale map TToken to an entity kind with if-chains tested in the same
/// order, and the first listed token type that can be assigned to TToken wins. A TToken that
/// matches none of them makes both methods throw ArgumentOutOfRangeException.
/// </summary>
[DataType("Merkmal", "Merkmale")]
[Description("Hiermit erhalten Sie Zugriff auf definierte Merkmale, also Zusatzfelder. Der Namen des Merkmals wird als Parameter angegeben.")]
[DirectoryVisibility(false, false, typeof(MerkmalToken<>), typeof(MerkmalToken))]
public class MerkmalToken<TToken> : MerkmalToken, IDynamicTokenProperties where TToken : TokenBase
{
   //   Oft steht dies in einer gemeinsamen Felderdefinition. Oft kommt es aber auch vor, dass ein und derselbe Feldname mehrfach mit unterschiedlicher Bedeutung vergeben ist.

   public MerkmalToken(Tokenizer tokenizer) : base(tokenizer) { }

   public MerkmalToken(Tokenizer tokenizer, ReferenceType ReferenceType) : this(tokenizer)
   {
      PrimaryKeyType = ReferenceType;
   }

   /// <summary>
   /// Field definitions filtered for TToken, filled once by GetTokenPropertiesCore.
   /// </summary>
   private Filterfelder[] merkmale = null;

   /// <summary>
   /// Pairs of field name and property token, built lazily. Once set, it is never rebuilt, so later
   /// changes to Data are not reflected in the values.
   /// </summary>
   private (string, DynamicPropertyToken)[] propsCache;

   public bool HasTokenProperty(string name)
   {
      // Names are matched ignoring case, so "Hobby" and "HOBBY" find the same field.
      propsCache ??= GetTokenPropertiesCore();
      return propsCache.Any(x => string.Compare(x.Item1, name, StringComparison.OrdinalIgnoreCase) == 0);
   }

   public DynamicPropertyToken GetTokenProperty(string name)
   {
      propsCache ??= GetTokenPropertiesCore();
      // SingleOrDefault throws when two fields share a name ignoring case. With no match it
      // returns the default tuple, so the result is null.
      return propsCache.SingleOrDefault(x => string.Compare(x.Item1, name, StringComparison.OrdinalIgnoreCase) == 0).Item2;
   }

   public (string, DynamicPropertyToken)[] GetTokenProperties()
   {
      return propsCache ??= GetTokenPropertiesCore();
   }

   private (string, DynamicPropertyToken)[] GetTokenPropertiesCore()
   {
      merkmale ??= GetMerkmale();

      // Only definitions with a Feldname become properties. An empty filter result yields an empty
      // array, not null.
      return merkmale?
         .Where(x => x.Feldname != null)
         .Select(CreateToken).ToArray();
   }

   private (string, DynamicPropertyToken) CreateToken(Filterfelder CurrentMerkmal)
   {
      TokenBase tokenForMerkmal;

      // The first entry in Data of the matching entity type whose field ID equals this
      // definition's ID supplies Eintrag. When Data is null, no entry matches or Eintrag is null,
      // Standardwert is used instead. Persons read the same participant entry type as
      // participations.
      if (typeof(TToken).IsAssignableFrom(typeof(TeilnahmeToken)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderTn>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(PersonenTokenBase)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderTn>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(MitgliedToken)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderMitgliedschaften>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(FirmenTokenBase)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderKontakte>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(AufträgeToken)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderAufträge>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(AdresseToken)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderAdressen>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(RessourceToken)))
      {
         // Resource entries link to the definition through RessourcenartEintragFilterfeldID
         // instead of FilterfeldID.
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderRessourcenEinträge>().FirstOrDefault(x => x.RessourcenartEintragFilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(VertragToken)))
      {
         tokenForMerkmal = GetMerkmalTypedToken(CurrentMerkmal, Data?.OfType<FilterfelderVerträge>().FirstOrDefault(x => x.FilterfeldID == CurrentMerkmal.ID)?.Eintrag ?? CurrentMerkmal.Standardwert);
      }
      else
      {
         throw new ArgumentOutOfRangeException();
      }

      // The generic wrapper is closed over the runtime type of the created token, so it carries
      // the concrete token type rather than TokenBase.
      var newType = typeof(DynamicPropertyToken<>).MakeGenericType(tokenForMerkmal.GetType());
      // Activator picks the constructor that takes the token and the caption. The caption is the
      // grouping, an arrow and the label, plus the internal remark in parentheses when that remark
      // is not blank. For example, Gruppierung "Kontakt", Bezeichnung "Hobby" and remark "alt"
      // give "Kontakt→Hobby (alt)".
      var dynamicToken = (DynamicPropertyToken)Activator.CreateInstance(newType,
         tokenForMerkmal,
         $"{CurrentMerkmal.Gruppierung}{'\u2192'}{CurrentMerkmal.Bezeichnung}" + (string.IsNullOrWhiteSpace(CurrentMerkmal.InterneBemerkungen) ? string.Empty : " (" + CurrentMerkmal.InterneBemerkungen + ")"));

      // Feldname, not the caption, is the key that HasTokenProperty and GetTokenProperty search.
      return (CurrentMerkmal.Feldname, dynamicToken);
   }

   private Filterfelder[] GetMerkmale()
   {
      // MerkmaleCache lives on the Tokenizer, so all Merkmal tokens sharing a tokenizer reuse one
      // database read. It holds the definitions for every entity kind and is filtered per call
      // below.
      if (Tokenizer.MerkmaleCache == null)
      {
         using var db = Tokenizer.NewDataContext();
         // ToArray materialises the query before the using-scoped context is disposed.
         // AsNoTracking keeps the cached entities detached.
         Tokenizer.MerkmaleCache = db.Filterfelder.AsNoTracking().WhereNotDeleted().WhereOptionalClientOrGlobal(Tokenizer.ClientId).ToArray();
      }

      IEnumerable<Filterfelder> merkmaleCollection;
      // Participations also see person fields, and addresses see both company and person address
      // fields.
      if (typeof(TToken).IsAssignableFrom(typeof(TeilnahmeToken)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstTeilnehmerfilter || x.IstPersonenfilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(PersonenTokenBase)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstPersonenfilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(MitgliedToken)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstMitgliederfilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(FirmenTokenBase)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstKontaktefilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(AufträgeToken)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstAuftragsfilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(AdresseToken)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstFirmenAdressfilter || x.IstPersonenAdressfilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(RessourceToken)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstRessourcenartFilter);
      }
      else if (typeof(TToken).IsAssignableFrom(typeof(VertragToken)))
      {
         merkmaleCollection = Tokenizer.MerkmaleCache.Where(x => x.IstVerträgefilter);
      }
      else
      {
         throw new ArgumentOutOfRangeException();
      }

      return merkmaleCollection.ToArray();
   }
}
