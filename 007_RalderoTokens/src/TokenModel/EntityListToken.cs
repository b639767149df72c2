/*
 * Loads the entities of one supported type that belong to a participation key and overlap the
 * tokenizer's reference period, wraps each in a TToken and keeps them in an internal list.
 * LoadData fills that list, either from the key-taking constructor or when called directly. The
 * list members, indexer and enumerators then pass their calls on to it. GetValue cuts a 1-based
 * slice, read from a range such as "2-max", and passes it to CreateInstance, so each subclass
 * decides what list the slice becomes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using DevExpress.XtraPrinting.Native;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Helpers;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;

namespace Raldero.Tokens.TokenModel
{
  /// <summary>
  /// Abstrakte Basisklasse für alle EntityTokens, die von einer gleichartigen Liste aus DB-Entitäten abgeleitet werden.
  /// </summary>
  [SupportedOSPlatform("windows")]
  [DataType("Inhalte der Dokumentation")]
  public abstract class EntityListToken<TToken, TEntity> : TokenBase, ITokenList<TToken> where TToken : EntityTokenBase<TEntity>, new()
    where TEntity : CommonEntityBase
  {
    #region private fields
    /// <summary>
    /// Used by GetValue when no delimiter is given or when the delimiter argument is read as a
    /// range.
    /// </summary>
    internal string DefaultDelimiter = ", ";
    /// <summary>
    /// Set only by the constructor that also loads data; the other constructor leaves it null.
    /// </summary>
    public int? TnId;
    #endregion

    #region ctors

    protected EntityListToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    /// <summary>
    /// Blocks until LoadData finishes, so the list is filled when construction returns and load
    /// errors surface here.
    /// </summary>
    protected EntityListToken(Tokenizer Tokenizer, int TnId) : this(Tokenizer)
    {
      this.TnId = TnId;
      AsyncHelper.RunSync(() => this.LoadData(TnId));
    }
    #endregion

    #region Token-Interface

    [DontShowInReport]
    public override bool SupportsLoadData
    {
      get { return true; }
    }

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType {
      get; set;
    } = ReferenceType.Teilnahme;

    [DontShowInReport]
    public override string PrimaryTokenname
    {
      get
      {
        return "EntryList";
      }
    }
    [DontShowInReport]
    public override bool IsRootToken
    {
      get { return false; }
    }
    
    [Description("Die Anzahl an Einträgen.")]
    public ZahlToken<int> Anzahl
    {
      get
      {
        // An unloaded list passes a null count.
        return new ZahlToken<int>(this.internalList?.Count);
      }
    }
    /// <summary>
    /// The filter token gets this list as its source.
    /// </summary>
    [Description("Hiermit können Sie die Einträge filtern. Dafür muss ein Filterausdruck als Parameter übergeben werden; z.B. .Filter(\"Status='Beendet'\").")]
    public FilterToken<EntityListToken<TToken, TEntity>, TToken> Filter { get { return new FilterToken<EntityListToken<TToken, TEntity>, TToken>(this.Tokenizer, this); } }
    #endregion

    public override async Task LoadData(object PrimaryKey)
    {
      // Stored first because the queries below read it back through PrimaryKeyInt.
      this.PrimaryKey = PrimaryKey;
      var ctx = Tokenizer.NewDataContext();
      Exception negative = null;
      try
      {

        var kat = await ctx.EntryCategories.Where(x => x.MandantID == Tokenizer.ClientId).ToArrayAsync();
        var kom = await ctx.Kompetenzen.Where(x=>x.MandantID==null || x.MandantID==Tokenizer.ClientId).ToArrayAsync();
        TEntity[] positive;
        // Only BausteineTn and Leistungen are supported; any other TEntity throws. A row matches
        // when it belongs to the key, is not deleted and its period overlaps the reference period,
        // with an open start or end counting as overlapping. For example, a row with no Von and a
        // Bis before ReferencePeriodBegin is left out. The as cast yields the typed array because
        // TEntity equals the queried type in that branch.
        if(typeof(TEntity) == typeof(BausteineTn))
        {
          positive = await ctx.BausteineTn.OfType<BausteineTn>().Include(c=>c.Abschnitte.Where(a=>!a.TechDaten.Geloescht))
                  .Where(x => x.TeilnahmeverlaufID == this.PrimaryKeyInt && x.TechDaten.Geloescht == false &&
                              (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis >= Tokenizer.ReferencePeriodBegin) &&
                              (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von <= Tokenizer.ReferencePeriodEnd))
                  .ToArrayAsync() as TEntity[];
        }
        else if(typeof(TEntity) == typeof(Leistungen))
        {
          positive = await ctx.Leistungen.AsNoTracking().Include(c=>c.Gruppe)
            .Where(x => x.TeilnahmeverlaufID == this.PrimaryKeyInt && x.TechDaten.Geloescht == false &&
                        (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis >= Tokenizer.ReferencePeriodBegin) &&
                        (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von <= Tokenizer.ReferencePeriodEnd))
            .ToArrayAsync() as TEntity[];
        }
        else 
        {
          throw new NotImplementedException($"Type {typeof(TEntity)} is not implemented!");
        }
        
        // Each entity gets its own token that shares this tokenizer.
        this.internalList =
          positive.Select(x => new TToken {Tokenizer = this.Tokenizer, Entry = x}).ToArray();
      } catch (Exception e) {
        // The exception is held so the context is disposed before it is rethrown.
        negative = e;
      }
      finally
      {
        if(ctx != null) await ctx.DisposeAsync();
        // Rethrowing through ExceptionDispatchInfo keeps the original stack trace.
        if(negative != null) ExceptionDispatchInfo.Capture(negative).Throw();
      }
    }
    #region ITokenList<EntitiyToken> implementation
    #region IEnumerable<EntitiyToken>

    public IEnumerator<TToken> GetEnumerator()
    {
      return this.internalList.GetEnumerator();
    }
    #endregion


    /// <summary>
    /// Without parameters the whole list is returned.
    /// </summary>
    object IStringParameter0.GetValue()
    {
      return this.GetValue(null, null);
    }

    /// <summary>
    /// Returns null for an empty or unloaded list. When Delimiter itself reads as a range with both
    /// ends and ListNumber is blank, Delimiter is taken as the range; otherwise ListNumber is. For
    /// example, GetValue("2-3", null) gives a start of 1 and a length of 2, so entries two and
    /// three. A blank Delimiter with a blank ListNumber also takes the first branch and yields the
    /// whole list.
    /// </summary>
    public ITokenList<TToken> GetValue(string Delimiter, string ListNumber)
    {
      if (this.internalList?.Any() != true)
      {
        return null;
      }

      var range = this.ParseListRange(Delimiter);
      if ((range.Start.HasValue || range.End.HasValue) && string.IsNullOrWhiteSpace(ListNumber) && range.Start.HasValue && range.End.HasValue)
      {
        Delimiter = DefaultDelimiter;
      }
      else
      {
        if (string.IsNullOrEmpty(Delimiter))
        {
          Delimiter = DefaultDelimiter;
        }

        Tokenizer.ReconfigureDelimiter(ref Delimiter);
        range = this.ParseListRange(ListNumber);
      }

      // Reached when neither end of the range parses, e.g. "abc". With SuppressExceptions set,
      // null is returned instead of throwing.
      if(!range.Start.HasValue && !range.End.HasValue)
      {
        if(Tokenizer?.SuppressExceptions ?? false) return null;
        throw new ArgumentOutOfRangeException("Index", ListNumber, "Der Listeneintrag existiert nicht.");
      }

      // Turns the 1-based start into a skip count, and a missing end means the last entry. If the
      // start lies past the end, length is negative and Take returns no entries.
      var start = range.Start.GetValueOrDefault(1) - 1;
      var length = range.End.GetValueOrDefault(this.internalList.Count)-start;
      var result = this.internalList.Skip(start).Take(length).ToArray();
      return CreateInstance(Tokenizer, result, PrimaryKey);
    }
    #endregion

    #region Object-Overrides
    public override string ToString()
    {
      return $"Anzahl: {this.internalList?.Count}";
    }
    #endregion

    /// <summary>
    /// A blank value means the whole list. Only the first and last pieces around '-' count, so "3"
    /// gives (3,3) and "-4" gives (null,4), whose missing start later becomes 1.
    /// </summary>
    internal (int? Start, int? End) ParseListRange(string listNumber)
    {
      if(string.IsNullOrWhiteSpace(listNumber))
        return (1, this.internalList.Count());
      
      var items = listNumber.Split('-');

      return (
        Start: this.ParseListValue(items.FirstOrDefault()),
        End: this.ParseListValue(items.LastOrDefault())
      );
    }

    /// <summary>
    /// "max" is matched case-sensitively after trimming and stands for the list's count. Numbers of
    /// zero or below become 1, and anything else that fails to parse gives null.
    /// </summary>
    private int? ParseListValue(string Value)
    {
      var max = string.CompareOrdinal("max", Value.Trim()) == 0;
      if(max == true)
        return this.internalList.Count();

      if(int.TryParse(Value, out int result))
        return result <= 0 ? 1 : result;

      return null;
    }

    #region EnumeratorImplementation
    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.internalList.GetEnumerator();
    }

    /// <summary>
    /// These members pass straight to the backing list. When it holds the array built by LoadData,
    /// size-changing calls such as Add, Remove, Insert, RemoveAt and Clear throw
    /// NotSupportedException.
    /// </summary>
    public void Add(TToken item)
    {
      this.internalList.Add(item);
    }

    public void Clear()
    {
      this.internalList.Clear();
    }

    public bool Contains(TToken item)
    {
      return this.internalList.Contains(item);
    }

    public void CopyTo(TToken[] array, int arrayIndex)
    {
      this.internalList.CopyTo(array, arrayIndex);
    }

    public bool Remove(TToken item)
    {
      return this.internalList.Remove(item);
    }

    [DirectoryVisibility(false,false)]
    public int Count
    {
      get { return this.internalList.Count; }
    }

    [DirectoryVisibility(false, false)]
    public bool IsReadOnly
    {
      get { return this.internalList.IsReadOnly; }
    }

    public int IndexOf(TToken item)
    {
      return this.internalList.IndexOf(item);
    }

    public void Insert(int index, TToken item)
    {
      this.internalList.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
      this.internalList.RemoveAt(index);
    }

    [Description("Liste der Einträge")]
    public TToken this[int index]
    {
      get { return this.internalList[index]; }
      set { this.internalList[index] = value; }
    }

    #endregion

    /// <summary>
    /// Null until LoadData runs or a subclass sets it. Anzahl and ToString tolerate null, while the
    /// list members expect it to be set.
    /// </summary>
    protected IList<TToken> internalList;

    /// <summary>
    /// GetValue wraps each slice with this and passes the current primary key along.
    /// </summary>
    public abstract ITokenList<TToken> CreateInstance(Tokenizer tokenizer, IList<TToken> data, object primaryKey=null);
  }
}
