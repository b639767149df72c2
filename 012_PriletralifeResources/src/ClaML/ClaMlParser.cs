/*
 * Reads a ClaML classification from an XML stream, validates it against two schema streams and
 * builds per-variant, per-language tables of classes, modifiers and modifier classes. Each variant
 * and each language is a ClaMlVariante layered over a less specific one through OverlayDictionary
 * and OverlayList, so reads fall back to the base while writes stay local. The constructor walks
 * the root element's children in document order. Header elements fill the public fields. Class,
 * Modifier and ModifierClass elements are registered through Add and then enriched through Get,
 * which creates layer-local entries on demand. References to codes not yet read are queued with
 * AddMissing and resolved when that element appears.
 */
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;

namespace Priletra.life.Resources.ClaML;

// -------------------------------------
// Parser for ClaML :
// -------------------------------------
[ SuppressMessage( "ReSharper", "PossibleNullReferenceException" ) ]
[ SuppressMessage( "ReSharper", "PossibleMultipleEnumeration" ) ]
class ClaMlParser
{
   /// <summary>
   /// Holds one rubric of an entry: its kind, optional id and usage, the label node in Inhalt and
   /// its history. The parser builds one template per Rubric element and stores a Clone per Label,
   /// so Inhalt is only set through Clone.
   /// </summary>
   public class ClaMlRubriken
   {
      public ClaMlRubriken( string Art, string? Id = null, string? Usage = null, ClaMlRubriken? Base = null )
      {
         this.Id = Id;
         this.Art = Art;
         this.Usage = Usage;
         // A rubric built from a template overlays the template's history, so entries added to the
         // template later still show up when the clone's history is enumerated.
         History = Base is null ? new List<(string, DateTime, string)>() : new OverlayList<(string Author, DateTime Date, string Comment)>( Base.History );
      }

      public string? Id { get; }
      public string Art { get; }
      public string? Usage { get; }
      public XmlNode Inhalt { get; private set; }
      public IList<(string Author, DateTime Date, string Comment)> History { get; }

      /// <summary>
      /// Returns a copy with the same kind, id and usage whose Inhalt is the given node; passing
      /// this as base links the copy's History to this one's.
      /// </summary>
      public ClaMlRubriken Clone( XmlNode Content )
      {
         return new ClaMlRubriken( Art, Id, Usage, this )
         {
            Inhalt = Content
         };
      }
   }

   /// <summary>
   /// Entry for a Class element, adding kind, usage, parent and the permitted modifiers to what
   /// ClaMlModifier stores; with a Base, reads of the inherited collections fall back to that
   /// entry.
   /// </summary>
   public class ClaMlClass( string Code, string Art, string? Usage, ClaMlClass? Base = null ) : ClaMlModifier( Code, Base )
   {
      /// <summary>
      /// Returns the parent set on this instance or else the parent of the captured constructor
      /// argument Base, so a clone reports its source's parent until it gets its own.
      /// </summary>
      public ClaMlClass? Parent { get => _Parent ?? Base?.Parent; internal set => _Parent = value; }

      private ClaMlClass? _Parent;

      /// <summary>
      /// Maps a modifier to the modifier classes allowed for this class, filled from ModifiedBy
      /// children. It is not layered, so a clone starts with an empty map. Items may be null until
      /// a queued action from the constructor replaces them.
      /// </summary>
      public IDictionary<ClaMlModifier, List<ClaMlModifierClass>> MöglicheModifier { get; } = new Dictionary<ClaMlModifier, List<ClaMlModifierClass>>();

      public string Art { get; } = Art;
      public string? Usage { get; } = Usage;

      /// <summary>
      /// Creates an entry layered over this one with the same code, kind and usage; Get uses this
      /// when a more specific layer needs its own entry.
      /// </summary>
      public override ClaMlClass Clone()
      {
         return new ClaMlClass( Code, Art, Usage, this );
      }
   }

   /// <summary>
   /// Base type of all three entry kinds, keyed by code. With a Base, Meta, SubClass, Rubriken and
   /// History read through to the base's collections and keep new items locally, so a language
   /// layer can add labels without changing the variant-neutral entry.
   /// </summary>
   public class ClaMlModifier
   {
      public ClaMlModifier( string Code, ClaMlModifier? Base = null )
      {
         this.Code = Code;
         Meta = Base is null ? new Dictionary<string, List<string>>() : new OverlayDictionary<string, List<string>>( Base.Meta );
         SubClass = Base is null ? new Dictionary<string, ClaMlModifier>() : new OverlayDictionary<string, ClaMlModifier>( Base.SubClass );
         Rubriken = Base is null ? new List<ClaMlRubriken>() : new OverlayList<ClaMlRubriken>( Base.Rubriken );
         History = Base is null ? new List<(string, DateTime, string)>() : new OverlayList<(string Author, DateTime Date, string Comment)>( Base.History );
      }

      public string Code { get; }
      public IDictionary<string, List<string>> Meta { get; }
      public IDictionary<string, ClaMlModifier> SubClass { get; }
      public IList<ClaMlRubriken> Rubriken { get; }
      public IList<(string Author, DateTime Date, string Comment)> History { get; }

      /// <summary>
      /// Yields a layer over this entry; subclasses override it to carry their extra fields into
      /// the copy.
      /// </summary>
      public virtual ClaMlModifier Clone()
      {
         return new ClaMlModifier( Code, this );
      }
   }

   /// <summary>
   /// Entry for a ModifierClass element, remembering the modifier it belongs to and its usage; it
   /// is registered under the modifier's code, a colon and its own code.
   /// </summary>
   public class ClaMlModifierClass( ClaMlModifier Modifier, string Code, string? Usage, ClaMlModifierClass? Base = null ) : ClaMlModifier( Code, Base )
   {
      /// <summary>
      /// Same fallback as ClaMlClass.Parent: the local value first, then the parent of the base
      /// passed to the constructor.
      /// </summary>
      public ClaMlModifier? Parent { get => _Parent ?? Base?.Parent; internal set => _Parent = value; }

      private ClaMlModifier? _Parent;

      public ClaMlModifier Modifier { get; } = Modifier;
      public string? Usage { get; } = Usage;

      public override ClaMlModifierClass Clone()
      {
         return new ClaMlModifierClass( Modifier, Code, Usage, this );
      }
   }

   /// <summary>
   /// One layer of the variant and language tree: a named variant without language, or a language
   /// layer over a variant. Modifier, ModifierClass and Class overlay the base layer's dictionaries
   /// when a base is given; ClassKinds and RubricKinds are fresh dictionaries in every layer.
   /// </summary>
   public class ClaMlVariante
   {
      public ClaMlVariante( string Name, string Lang, ClaMlVariante? Base = null )
      {
         Bezeichnung = Name;
         Sprache = Lang;
         ClassKinds = new Dictionary<string, string>();
         RubricKinds = new Dictionary<string, string>();
         Modifier = Base is null ? new Dictionary<string, ClaMlModifier>() : new OverlayDictionary<string, ClaMlModifier>( Base.Modifier );
         ModifierClass = Base is null ? new Dictionary<string, ClaMlModifierClass>() : new OverlayDictionary<string, ClaMlModifierClass>( Base.ModifierClass );
         Class = Base is null ? new Dictionary<string, ClaMlClass>() : new OverlayDictionary<string, ClaMlClass>( Base.Class );
      }

      public string Bezeichnung { get; }
      public string Sprache { get; }
      /// <summary>
      /// Class kind name to its label in this layer; the variant layers hold the kinds with empty
      /// labels, language layers the texts.
      /// </summary>
      public Dictionary<string, string> ClassKinds;
      public Dictionary<string, string> RubricKinds;
      public IDictionary<string, ClaMlModifier> Modifier { get; }
      public IDictionary<string, ClaMlModifierClass> ModifierClass { get; }
      public IDictionary<string, ClaMlClass> Class { get; }
   }

   /// <summary>
   /// Dictionary that reads through to a base dictionary and keeps every write in its own lazily
   /// created override dictionary, where a key hides the same key in the base. Writes through this
   /// class never change the base, and Remove and Clear act only on the override, so a key that
   /// lives in the base stays visible.
   /// </summary>
   public class OverlayDictionary<TKey, TValue> : IDictionary<TKey, TValue> where TValue : class
   {
      IDictionary<TKey, TValue>? Base;
      private Dictionary<TKey, TValue>? _OverrideItems;

      public OverlayDictionary( IDictionary<TKey, TValue> Base )
      {
         this.Base = Base;
      }

      public void Add( TKey Key, TValue Value )
      {
         (_OverrideItems ?? (_OverrideItems = new Dictionary<TKey, TValue>())).Add( Key, Value );
      }

      public bool ContainsKey( TKey Key )
      {
         // True if either layer has the key; a missing override dictionary counts as empty.
         return _OverrideItems?.ContainsKey( Key ) == true || Base?.ContainsKey( Key ) == true;
      }

      public bool Remove( TKey Key )
      {
         return _OverrideItems?.Remove( Key ) == true;
      }

      public bool TryGetValue( TKey Key, out TValue Value )
      {
         // Override first, then base; Value is default only when neither layer has the key.
         if ( _OverrideItems?.TryGetValue( Key, out Value! ) ?? false )
            return true;

         if ( Base?.TryGetValue( Key, out Value! ) ?? false )
            return true;

         Value = default!;
         return false;
      }

      public TValue this[ TKey Key ]
      {
         // GetValueOrDefault yields null for a key missing from the override, which works because
         // TValue is a reference type, and the lookup then falls to the base indexer.
         get => _OverrideItems?.GetValueOrDefault( Key ) ?? Base?[Key]!;
         // Assignment goes through Add, so assigning a key already in the override throws
         // ArgumentException, while a key only in the base becomes shadowed.
         set => (_OverrideItems ?? (_OverrideItems = new Dictionary<TKey, TValue>())).Add( Key, value );
      }

      /// <summary>
      /// Makes the key local to this layer: if the override lacks it and the base has it, the
      /// base's object itself, not a clone, is added to the override, and the override's value is
      /// returned. A key in neither layer yields null.
      /// </summary>
      public TValue GetVariant( TKey Key )
      {
         _OverrideItems ??= new Dictionary<TKey, TValue>();
         if ( _OverrideItems?.ContainsKey( Key ) != true )
            if ( Base?.TryGetValue( Key, out var Value ) == true )
               (_OverrideItems ?? (_OverrideItems = new Dictionary<TKey, TValue>())).Add( Key, Value );
         return _OverrideItems?.ContainsKey( Key ) == true ? _OverrideItems[Key]! : default!;
      }

      /// <summary>
      /// Base keys not overridden come first, then override keys; base {a, b} with override {b, c}
      /// gives a, then b and c, with b taken from the override.
      /// </summary>
      public ICollection<TKey> Keys => _OverrideItems != null ?  Base != null ? (Base.Keys.Except( _OverrideItems.Keys ).Concat( _OverrideItems.Keys )).ToArray() : _OverrideItems.Keys : Base?.Keys ?? new List<TKey>();

      /// <summary>
      /// Built like Keys, but the base part drops values equal to an override value rather than
      /// values whose key is overridden.
      /// </summary>
      public ICollection<TValue> Values => _OverrideItems != null ?  Base != null ? (Base.Values.Except( _OverrideItems.Values ).Concat( _OverrideItems.Values )).ToArray() : _OverrideItems.Values : Base?.Values ?? new List<TValue>();

      public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
      {
         // Enumerates base pairs whose key is not overridden, then the override pairs, in the same
         // order as Keys.
         return (IEnumerator<KeyValuePair<TKey, TValue>>) (_OverrideItems != null ? (Base != null? Base.Where( I => !_OverrideItems.ContainsKey( I.Key ) ).Concat( _OverrideItems ) : _OverrideItems).GetEnumerator() : (Base?.GetEnumerator() ?? new KeyValuePair<TKey, TValue>[0].GetEnumerator()));
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return _OverrideItems != null ? (Base != null? Base.Where( I => !_OverrideItems.ContainsKey( I.Key ) ).Concat( _OverrideItems ) : _OverrideItems).GetEnumerator() : (Base?.GetEnumerator() ?? new KeyValuePair<TKey, TValue>[0].GetEnumerator());
      }

      public void Add( KeyValuePair<TKey, TValue> Item )
      {
         (_OverrideItems ?? (_OverrideItems = new Dictionary<TKey, TValue>())).Add( Item.Key, Item.Value );
      }

      public void Clear()
      {
         _OverrideItems?.Clear();
      }

      public bool Contains( KeyValuePair<TKey, TValue> Item )
      {
         // With no override this defers to the base. Otherwise it is true if the override holds
         // the pair, or if the override lacks the key and the base holds the pair; a base pair
         // whose key is overridden does not count.
         return (_OverrideItems is null? Base?.Contains( Item ) : _OverrideItems.Contains( Item )) == true || _OverrideItems?.ContainsKey( Item.Key ) == false && Base?.Contains( Item ) == true;
      }

      public void CopyTo( KeyValuePair<TKey, TValue>[] Array, int ArrayIndex )
      {
         // Copies in enumeration order; the array must have room for Count items starting at
         // ArrayIndex.
         foreach (var Item in this)
            Array[ArrayIndex++] = Item;
      }

      public bool Remove( KeyValuePair<TKey, TValue> Item )
      {
         return _OverrideItems?.Remove( Item.Key ) == true;
      }

      /// <summary>
      /// Override entries plus base keys not in the override; base {a, b} with override {b, c}
      /// gives 2 + 1 = 3.
      /// </summary>
      public int Count => (_OverrideItems is null? Base?.Count ?? 0 : _OverrideItems.Count + (Base?.Keys.Count( K => !_OverrideItems.ContainsKey( K ) ) ?? 0));

      public bool IsReadOnly => false;
   }

   /// <summary>
   /// List whose positions 0 to Base.Count - 1 are the base list's items and whose later positions
   /// are local items in a lazily created override list. Appending, inserting and removing touch
   /// only the local part, so each overlay sharing a base keeps its own additions.
   /// </summary>
   public class OverlayList<T> : IList<T>
   {
      IList<T>? Base;
      private List<T>? _OverrideItems;

      public OverlayList( IList<T> Base )
      {
         this.Base = Base;
      }

      public IEnumerator<T> GetEnumerator()
      {
         // Base items first, then local ones, so enumeration order matches index order.
         return (IEnumerator<T>) (_OverrideItems != null ? (Base != null? Base.Concat( _OverrideItems ) : _OverrideItems).GetEnumerator() : (Base?.GetEnumerator() ?? new T[0].GetEnumerator()));
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return _OverrideItems != null ? (Base != null? Base.Concat( _OverrideItems ) : _OverrideItems).GetEnumerator() : (Base?.GetEnumerator() ?? new T[0].GetEnumerator());
      }

      public void Add( T Item )
      {
         (_OverrideItems ?? (_OverrideItems = new List<T>())).Add( Item );
      }

      public void Clear()
      {
         _OverrideItems?.Clear();
      }

      public bool Contains( T Item )
      {
         return _OverrideItems?.Contains( Item ) == true || Base?.Contains( Item ) == true;
      }

      public void CopyTo( T[] Array, int ArrayIndex )
      {
         foreach (var Item in this)
            Array[ArrayIndex++] = Item;
      }

      public bool Remove( T Item )
      {
         // Removes only a local item; an item present only in the base stays and false is
         // returned.
         return _OverrideItems?.Remove( Item ) == true;
      }

      /// <summary>
      /// Sum of both parts; 3 base items and 2 local items give 5.
      /// </summary>
      public int Count => (_OverrideItems?.Count ?? 0) + (Base?.Count ?? 0);

      public bool IsReadOnly => false;

      public int IndexOf( T Item )
      {
         return _OverrideItems is not null ? _OverrideItems.IndexOf( Item ) + (Base?.Count ?? 0) : Base?.IndexOf( Item ) ?? -1;
      }

      /// <summary>
      /// Positions inside the base part are rejected with IndexOutOfRangeException; others are
      /// shifted by the base count, so with 3 base items Insert(4, x) inserts at local position 1.
      /// </summary>
      public void Insert( int Index, T Item )
      {
         if (Index < (Base?.Count ?? 0))
            throw new IndexOutOfRangeException();

         (_OverrideItems ?? (_OverrideItems = new List<T>())).Insert( Index - (Base?.Count ?? 0), Item );
      }

      /// <summary>
      /// Same rule as Insert: only local items can be removed by position, and with no local list
      /// the call does nothing.
      /// </summary>
      public void RemoveAt( int Index )
      {
         if (Index < (Base?.Count ?? 0))
            throw new IndexOutOfRangeException();

         _OverrideItems?.RemoveAt( Index - (Base?.Count ?? 0) );
      }

      public T this[ int Index ]
      {
         // Indexes below Base.Count read from the base, others from the local list at Index -
         // Base.Count.
         get => Index < (Base?.Count ?? 0) ? Base![Index] : _OverrideItems![Index - (Base?.Count ?? 0)];
         set
         {
            // Setting a base position writes into the shared base list, so every overlay on that
            // base sees the change; later positions go to the local list, which must already reach
            // that position.
            if (Index < (Base?.Count ?? 0))
               Base![Index] = value;
            else
               (_OverrideItems ?? (_OverrideItems = new List<T>()))[Index - (Base?.Count ?? 0)] = value;
         }
      }
   }

   /// <summary>
   /// Header Meta values grouped by the variants attribute, empty when absent, and then by name; a
   /// name can collect several values.
   /// </summary>
   public Dictionary<string, Dictionary<string, List<string>>> Meta = new();
   public string? Titel;
   public string? Kurzname;
   /// <summary>
   /// From the Title date attribute; null when the attribute is absent.
   /// </summary>
   public DateTime? Stand;
   public string? Version;
   /// <summary>
   /// Authority attribute of each Identifier mapped to its uid; a repeated authority throws from
   /// Dictionary.Add.
   /// </summary>
   public Dictionary<string, string> Identifikationsnummern = new();
   public (string Name, string Property)[] Autoren = Array.Empty<(string, string)>();
   public Dictionary<string, string> UsageKinds = new();
   /// <summary>
   /// Lists the variant layers, whose keys end in a colon, with that colon cut off and their
   /// display name; language layers such as "A:de" are skipped and the standard layer appears with
   /// an empty code. With no layer yet, a single pair of empty strings is returned so callers still
   /// visit the standard variant.
   /// </summary>
   public IEnumerable<(string Code, string Bezeichnung)>? Varianten => _Varianten.Where( V => V.Key.EndsWith( ":" ) ).Select( V => (V.Key[..^1], V.Value.Bezeichnung) ).ToArray()?.Any() == true ? _Varianten.Where( V => V.Key.EndsWith( ":" ) ).Select( V => (V.Key[..^1], V.Value.Bezeichnung) ).ToArray() : new[] {(string.Empty, string.Empty)};

   /// <summary>
   /// Resolves a variant and optional language to its layer. The variant is trimmed and given a
   /// trailing colon, so null or empty become ":" for the standard layer. Unknown variants throw,
   /// but the standard layer is created on first use. With a language, a layer keyed variant plus
   /// language is created once over the variant layer; " A " and "de" give "A:" and then "A:de".
   /// </summary>
   public ClaMlVariante? this[ string? Variante, string? Lang ]
   {
      get
      {
         Variante = Variante?.Trim () + ":";
         Lang = Lang?.Trim();
         // TryAdd succeeds only when the key was missing. For ":" this creates the standard layer,
         // whose base lookup finds nothing at that moment; for any other missing variant the call
         // throws.
         if (_Varianten.TryAdd( Variante, new ClaMlVariante( "Standard", string.Empty, _Varianten.GetValueOrDefault( ":" ) ) ))
            if (Variante != ":")
               throw new Exception( $"Unbekannte Variante: {Variante}" );

         if (string.IsNullOrWhiteSpace( Lang ))
            return _Varianten[Variante];

         _Varianten.TryAdd( Variante + Lang, new ClaMlVariante( _Varianten[Variante].Bezeichnung, Lang!, _Varianten[Variante] ) );
         return _Varianten[Variante + Lang];
      }
   }

   /// <summary>
   /// All layers, keyed "variant:" for a variant and "variant:lang" for a language layer; replaced
   /// by the constructor when a Variants element is read.
   /// </summary>
   private readonly Dictionary<string, ClaMlVariante> _Varianten = new();

   /// <summary>
   /// Returns the entry for Code in the given variant and language, making sure that layer holds
   /// its own entry so later changes stay there. The dictionary is chosen by Base's runtime type,
   /// or by T when Base is null; Base serves only this choice. Overlay layers delegate to
   /// GetVariant; a plain-dictionary layer clones the first match from the same variant without
   /// language, then the standard variant with the language, then the standard layer. The result is
   /// null when no layer knows the code.
   /// </summary>
   public T? Get<T>( string? Variant, string? Lang, string Code, T? Base = null ) where T : ClaMlModifier
   {
      // A ClaMlModifierClass passed as Base wins over T, so Get<ClaMlModifier>(…, M) for a
      // modifier class still searches ModifierClass.
      if (Base is ClaMlModifierClass || Base is null && typeof( T ) == typeof( ClaMlModifierClass ))
      {
         if (this[Variant, Lang]!.ModifierClass is OverlayDictionary<string, ClaMlModifierClass> OverlayD)
            return (T) (object) OverlayD.GetVariant( Code );

         if (this[Variant, Lang]!.ModifierClass is { } D)
         {
            if (!D.ContainsKey( Code ))
            {
               // Fallback for plain dictionaries; the match is cloned so the new entry reads
               // through to the source instead of sharing its collections.
               if (this[Variant, string.Empty]!.ModifierClass.TryGetValue( Code, out var Tt ))
                  D.Add( Code, Tt.Clone() );
               else if (this[string.Empty, Lang]!.ModifierClass.TryGetValue( Code, out var Tt2 ))
                  D.Add( Code, Tt2.Clone() );
               else if (this[string.Empty, string.Empty]!.ModifierClass.TryGetValue( Code, out var Tt3 ))
                  D.Add( Code, Tt3.Clone() );
            }
            return D.TryGetValue( Code, out var TT ) ? (T) (object) TT : default;
         }
      }
      else if (Base is ClaMlClass || Base is null && typeof( T ) == typeof( ClaMlClass ))
      {
         // Same resolution as for modifier classes, applied to the Class dictionary.
         if (this[Variant, Lang]!.Class is OverlayDictionary<string, ClaMlClass> OverlayD)
            return (T) (object) OverlayD.GetVariant( Code );

         if (this[Variant, Lang]!.Class is { } D)
         {
            if (!D.ContainsKey( Code ))
            {
               if (this[Variant, string.Empty]!.Class.TryGetValue( Code, out var Tt ))
                  D.Add( Code, Tt.Clone() );
               else if (this[string.Empty, Lang]!.Class.TryGetValue( Code, out var Tt2 ))
                  D.Add( Code, Tt2.Clone() );
               else if (this[string.Empty, string.Empty]!.Class.TryGetValue( Code, out var Tt3 ))
                  D.Add( Code, Tt3.Clone() );
            }
            return D.TryGetValue( Code, out var TT ) ? (T) (object) TT : default;
         }
      }
      else
      {
         // Everything else, including Get<ClaMlModifier> without Base, resolves in the Modifier
         // dictionary.
         if (this[Variant, Lang]!.Modifier is OverlayDictionary<string, ClaMlModifier> OverlayD)
            return (T) (object) OverlayD.GetVariant( Code );

         if (this[Variant, Lang]!.Modifier is { } D)
         {
            if (!D.ContainsKey( Code ))
            {
               if (this[Variant, string.Empty]!.Modifier.TryGetValue( Code, out var Tt ))
                  D.Add( Code, Tt.Clone() );
               else if (this[string.Empty, Lang]!.Modifier.TryGetValue( Code, out var Tt2 ))
                  D.Add( Code, Tt2.Clone() );
               else if (this[string.Empty, string.Empty]!.Modifier.TryGetValue( Code, out var Tt3 ))
                  D.Add( Code, Tt3.Clone() );
            }
            return D.TryGetValue( Code, out var TT ) ? (T) (object) TT : default;
         }
      }
      throw new InvalidOperationException();
   }

   /// <summary>
   /// Stores a freshly read entry in the variant's layer without language, choosing the dictionary
   /// by the entry's runtime type; Add throws if that layer already holds the code locally.
   /// </summary>
   public void Add( string Variant, string Code, ClaMlModifier Base )
   {
      if (Base is ClaMlModifierClass MC)
         this[Variant, string.Empty]!.ModifierClass.Add( Code, MC );
      else if (Base is ClaMlClass C)
         this[Variant, string.Empty]!.Class.Add( Code, C );
      else
         this[Variant, string.Empty]!.Modifier.Add( Code, Base );
   }

   /// <summary>
   /// Queues an action to run once an entry of type T with the given code is read in the given
   /// variant. Actions are grouped by typeof(T) and the key variant, two colons and code, so
   /// variant "" and code "M1:0" give "::M1:0". The constructor runs and drops them when an element
   /// whose runtime type and key match is registered, so T must be the exact type that element will
   /// have.
   /// </summary>
   private void AddMissing<T>( Dictionary<Type, Dictionary<string, List<Action<ClaMlModifier>>>> List, string Variant, string Code, Action<T> Action ) where T : ClaMlModifier
   {
      var ModifierType = typeof( T );

      if (!List.ContainsKey( ModifierType ))
         List.Add( ModifierType, new Dictionary<string, List<Action<ClaMlModifier>>>() );

      if (!List[ModifierType].ContainsKey( Variant + "::" + Code ))
         List[ModifierType].Add( Variant + "::" + Code, new List<Action<ClaMlModifier>>() );

      List[ModifierType][Variant + "::" + Code].Add( I => Action.Invoke( (T) I ) );
   }

   /// <summary>
   /// Parses the document in one pass over the root's children, so each element sees only what
   /// earlier elements registered: kind tables cover the variants known when they are read, a
   /// ModifierClass needs its Modifier already registered, and forward references are queued in
   /// MissingBase. dataStream holds the document, schemaStream the schema for unqualified names,
   /// xmlSchemaStream the schema for the xml namespace used by attributes such as xml:lang.
   /// </summary>
   public ClaMlParser( Stream dataStream, Stream schemaStream, Stream xmlSchemaStream )
   {
      // Schema laden und vorbereiten:

      var Config = new XmlDocument { XmlResolver = null};
      Config.Schemas.XmlResolver = null;
      // None of the readers resolves external resources; the schema readers allow DTDs, the data
      // reader forbids them.
      Config.Schemas.Add( "http://www.w3.org/XML/1998/namespace", XmlReader.Create( xmlSchemaStream, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Parse } ) );
      Config.Schemas.Add( @"", XmlReader.Create( schemaStream, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Parse } ) );

      // Datei laden:
      using ( var Reader = XmlReader.Create( dataStream, new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit } ) )
      {
         Config.Load( Reader );
         // Validation runs on the loaded tree; any error ends the constructor with
         // XmlSchemaValidationException, warnings are only traced.
         Config.Validate( (_, ex) =>
                             {
                                var message = $"{ex.Severity} parsing ICD-10 data: {ex.Message}";
                                if (ex.Severity == XmlSeverityType.Error)
                                   throw new XmlSchemaValidationException( message, ex.Exception );
                                Trace.TraceWarning( message );
                             } );

         // eigentliches Einlesen:
         var MissingBase = new Dictionary<Type, Dictionary<string, List<Action<ClaMlModifier>>>>();

         // Stammdaten lesen:
         foreach (var Node in Config.DocumentElement!.ChildNodes)
            if (Node is XmlNode Details)
               switch (Details.Name)
               {
                  // Files the value under its trimmed variants attribute, empty when absent, and
                  // its name, creating the nested entries on first use.
                  case "Meta":
                  {
                     var Type = Details.Attributes!["name"]!.InnerText;
                     var Vars = Details.Attributes["variants"]?.InnerText.Trim() ?? string.Empty;
                     var Value = Details.Attributes["value"]!.InnerText.Trim();

                     if (!Meta.ContainsKey( Vars ))
                        Meta.Add( Vars, new Dictionary<string, List<string>>() );

                     if (!Meta[Vars].ContainsKey( Type ))
                        Meta[Vars].Add( Type, new List<string>() );

                     Meta[Vars][Type].Add( Value );
                     break;
                  }
                  case "Identifier":
                     Identifikationsnummern.Add( Details.Attributes!["authority"]!.InnerText, Details.Attributes["uid"]!.InnerText );
                     break;
                  case "Title":
                     // name, version and date are optional; the date goes through DateTime.Parse,
                     // so an unparsable date throws, and the element text becomes the title.
                     Kurzname = Details.Attributes!["name"]?.InnerText;
                     Version = Details.Attributes!["version"]?.InnerText;
                     Stand = Details.Attributes!["date"]?.InnerText is { } D ? DateTime.Parse( D ) : null;
                     Titel = Details.InnerText;
                     break;
                  case "Authors":
                     // Each child yields its name attribute and its text; the array replaces any
                     // earlier value.
                     Autoren = Details.ChildNodes.OfType<XmlNode>().Select( C => (C.Attributes!["name"]!.InnerText, C.InnerText) ).ToArray();
                     break;
                  case "Variants":
                  {
                     // Builds the layer table anew: one layer per child, keyed by trimmed name
                     // plus colon and named by the child's text, all over one shared standard
                     // layer stored as ":". Layers created earlier through the indexer are
                     // discarded, and a repeated name throws from ToDictionary.
                     var standard = new ClaMlVariante( "Standard", string.Empty );
                     _Varianten = Details.ChildNodes.OfType<XmlNode>().ToDictionary( C => C.Attributes!["name"]!.InnerText.Trim() + ":", C => new ClaMlVariante( C.InnerText, string.Empty, standard ) );
                     _Varianten.Add( ":", standard );
                     break;
                  }
                  case "ClassKinds":
                     foreach (var CK in Details.ChildNodes)
                        if (CK is XmlNode KD)
                        {
                           var Name = KD.Attributes!["name"]!.InnerText;
                           // Every known variant layer gets the kind with an empty label, then
                           // each child adds its text to the layer for its variants and lang. The
                           // kind tables are not layered, so a language layer holds only labels
                           // added to it, and a kind listed twice, or two labels for one layer,
                           // throw from Dictionary.Add.
                           foreach (var C in Varianten!)
                              this[C.Item1, string.Empty]!.ClassKinds.Add( Name, string.Empty );
                           foreach (var Bez in KD.ChildNodes)
                              if (Bez is XmlNode B)
                              {
                                 var Language = B.Attributes!["lang"]!.InnerText;
                                 var Vars = B.Attributes!["variants"]?.InnerText ?? string.Empty;
                                 this[Vars, Language]!.ClassKinds.Add( Name, B.InnerText );
                              }
                        }
                     break;
                  case "UsageKinds":
                     UsageKinds = Details.ChildNodes.OfType<XmlNode>().ToDictionary( C => C.Attributes!["name"]!.InnerText, C => C.Attributes!["mark"]!.InnerText );
                     break;
                  case "RubricKinds":
                     foreach (var RK in Details.ChildNodes)
                        if (RK is XmlNode RD)
                        {
                           var Name = RD.Attributes!["name"]!.InnerText;
                           // Same scheme as ClassKinds; the variant layers filled here are what
                           // the Rubric case checks each kind against.
                           foreach (var C in Varianten!)
                              this[C.Item1, string.Empty]!.RubricKinds.Add( Name, string.Empty );

                           foreach (var Bez in RD.ChildNodes)
                              if (Bez is XmlNode B)
                              {
                                 var Language = B.Attributes!["lang"]!.InnerText;
                                 var Vars = B.Attributes!["variants"]?.InnerText ?? string.Empty;
                                 this[Vars, Language]!.RubricKinds.Add( Name, B.InnerText );
                              }
                        }
                     break;
                  // Modifier lesen:
                  case "Class" or "Modifier" or "ModifierClass":
                  {
                     // Reads code, variants, owning modifier, usage and kind, builds the entry in
                     // its variant-neutral form and registers it before reading children, so child
                     // handling can find it through Get.
                     var Code = Details.Attributes!["code"]!.InnerText;
                     var Vars = Details.Attributes!["variants"]?.InnerText?.Trim() ?? string.Empty;
                     var Class = Details.Attributes!["modifier"]?.InnerText;
                     var Usage = Details.Attributes!["usage"]?.InnerText;
                     var Kind = Details.Attributes!["kind"]?.InnerText;

                     // A ModifierClass takes its Modifier object from the variant's layer, so that
                     // Modifier must already be registered there.
                     ClaMlModifier M = Details.Name switch
                                       {
                                          "Modifier" => new ClaMlModifier( Code ),
                                          "ModifierClass" => new ClaMlModifierClass( this[Vars, string.Empty]!.Modifier[Class!], Code, Usage ),
                                          "Class" => new ClaMlClass( Code, Kind!, Usage ),
                                          _ => throw new Exception( "Dieser Fall kann nicht eintreten!" )
                                       };

                     // A modifier class is registered under modifier code, colon and its own code;
                     // modifier "M1" and code "0" give "M1:0". From here on Code holds this
                     // combined key.
                     if (!string.IsNullOrEmpty( Class ))
                        Code = Class + ":" + Code;
                     Add( Vars, Code, M );
                     // Runs and removes the actions queued for this exact runtime type, variant
                     // and key, such as links from earlier SubClass, SuperClass or
                     // ValidModifierClass children.
                     if (MissingBase.ContainsKey( M.GetType() ) && MissingBase[M.GetType()].ContainsKey( Vars + "::" + Code ))
                     {
                        foreach (var A in MissingBase[M.GetType()][Vars + "::" + Code])
                           A( M );
                        MissingBase[M.GetType()].Remove( Vars + "::" + Code );
                     }

                     foreach (var XD in Details.ChildNodes)
                        if (XD is XmlNode X)
                            switch (X.Name)
                            {
                                // Metadaten lesen:
                                case "Meta":
                                {
                                    // Element and child variants must agree when both are set; the
                                    // non-empty one selects the layer, and the value is added
                                    // under its name in that layer's entry.
                                    var Type = X.Attributes!["name"]!.InnerText;
                                    var Value = X.Attributes!["value"]!.InnerText;
                                    var vars = X.Attributes!["variants"]?.InnerText.Trim() ?? string.Empty;
                                    string vars2;

                                    if (string.IsNullOrEmpty( Vars ) || string.IsNullOrEmpty( vars ) || Vars == vars)
                                        vars2 = !string.IsNullOrEmpty( Vars ) ? Vars : vars;
                                    else
                                        throw new Exception( $"Sich wiedersprechende Varianten: {Vars} != {vars}" );

                                    // Passing M as Base makes Get search the dictionary that
                                    // matches M's runtime type.
                                    if (Get<ClaMlModifier>( vars2, string.Empty, Code, M )!.Meta is { } md)
                                    {
                                        if (!md.ContainsKey( Type ))
                                            md.Add( Type, new() );
                                        md[Type].Add( Value );
                                    }

                                    break;
                                }

                                // Unterklassen lesen:
                                case "SuperClass":
                                {
                                    // Only Class and ModifierClass elements may name a parent.
                                    // Here the variants must match exactly, with both empty
                                    // counting as a match; a variants attribute on only one side
                                    // throws.
                                    if (Details.Name == "Modifier")
                                        throw new Exception( "Unerwartetes Unterelement für Modifier: SuperClass" );

                                    var vars2 = X.Attributes!["variants"]?.InnerText ?? string.Empty;

                                    if (string.IsNullOrEmpty( Vars ) && string.IsNullOrEmpty( vars2 ) || Vars == vars2)
                                    {
                                        var ParentCode = X.Attributes!["code"]?.InnerText ?? string.Empty;

                                        if (M is ClaMlClass C)
                                        {
                                            // A known parent is linked at once; otherwise the
                                            // child is looked up again and a link is queued under
                                            // the parent's code. A child that cannot be found
                                            // skips to the next child element.
                                            if ( Get<ClaMlClass>( Vars, string.Empty, ParentCode ) is { } P )
                                                Get<ClaMlClass>( Vars, string.Empty, Code )!.Parent = P;
                                            else
                                            {
                                                var NewChild = Get<ClaMlClass>( Vars, string.Empty, Code );
                                                if (NewChild is null) continue;
                                                AddMissing<ClaMlClass>( MissingBase, Vars, ParentCode, P => { NewChild.Parent = P; } );
                                            }
                                        }
                                        else if (M is ClaMlModifierClass MC)
                                        {
                                            // For a modifier class the parent is looked up as a
                                            // Modifier, so the queued action is keyed by
                                            // ClaMlModifier and fires when a Modifier element with
                                            // ParentCode is registered.
                                            if ( Get<ClaMlModifier>( Vars, string.Empty, ParentCode ) is { } P )
                                                Get<ClaMlModifierClass>( Vars, string.Empty, Code )!.Parent = P;
                                            else
                                            {
                                                var NewChild = Get<ClaMlModifierClass>( Vars, string.Empty, Code );
                                                if (NewChild is null) continue;
                                                AddMissing<ClaMlModifier>( MissingBase, Vars, ParentCode, P => { NewChild.Parent = P; } );
                                            }
                                        }
                                    }
                                    else
                                        throw new Exception( $"Sich wiedersprechende Varianten: {Vars} != {vars2}" );

                                    break;
                                }

                                case "SubClass":
                                {
                                    // Builds the registry key of the child: a class code stays as
                                    // is, a modifier class's child gets the owning modifier's code
                                    // as prefix, and a modifier's child gets the modifier's own
                                    // code. For Modifier "M1" and child code "0" this is "M1:0",
                                    // the key of ModifierClass "0" of "M1".
                                    var ClassCode = (M is ClaMlClass ? string.Empty : M is ClaMlModifierClass ? Class + ":" : Code + ":") + X.Attributes!["code"]!.InnerText.Trim();
                                    var vars2 = X.Attributes!["variants"]?.InnerText.Trim() ?? string.Empty;

                                    if (string.IsNullOrEmpty( Vars ) || string.IsNullOrEmpty( vars2 ) || Vars == vars2)
                                    {
                                        var Var = !string.IsNullOrEmpty( Vars ) ? Vars : vars2;

                                        // A Class child is looked up among classes, any other
                                        // among modifier classes; when the child is not read yet,
                                        // the link is queued by the parent's type and added to its
                                        // SubClass once the child is registered.
                                        if (M is ClaMlClass && Get<ClaMlClass>( Var, string.Empty, ClassCode ) is { } S1)
                                            Get<ClaMlModifier>( Var, string.Empty, Code, M )!.SubClass.Add( ClassCode, S1 );
                                        else if (M is not ClaMlClass && Get<ClaMlModifierClass>( Var, string.Empty, ClassCode ) is { } S2)
                                            Get<ClaMlModifier>( Var, string.Empty, Code, M )!.SubClass.Add( ClassCode, S2 );
                                        else if (Get<ClaMlModifier>( Var, string.Empty, Code, M ) is { } parent)
                                        {
                                            if (parent is ClaMlClass)
                                                AddMissing<ClaMlClass>( MissingBase, Var, ClassCode, C => { parent.SubClass.Add( ClassCode, C ); } );
                                            else
                                                AddMissing<ClaMlModifierClass>( MissingBase, Var, ClassCode, C => { parent.SubClass.Add( ClassCode, C ); } );
                                        }
                                    }
                                    else
                                        throw new Exception( $"Sich wiedersprechende Varianten: {Vars} != {vars2}" );
                                    break;
                                }

                                case "ModifiedBy":
                                {
                                    // Only classes may list permitted modifiers. When the element
                                    // and the child name different variants the child is ignored;
                                    // otherwise the non-empty one selects the variant.
                                    if ( M is not ClaMlClass ModClass )
                                        throw new Exception( $"Unerwartetes Unterelement für {Details.Name}: ModifiedBy" );

                                    var modCode = X.Attributes!["code"]!.InnerText.Trim();
                                    var all = X.Attributes!["all"]?.InnerText.ToLower().Trim() ?? "true";
                                    var vars2 = X.Attributes!["variants"]?.InnerText.Trim();

                                    if (!string.IsNullOrEmpty( Vars ) && !string.IsNullOrEmpty( vars2 ) && Vars != vars2)
                                        continue;
                                    var Var = !string.IsNullOrEmpty( Vars ) ? Vars : vars2;

                                    foreach ( var ZD in X.ChildNodes )
                                       if ( ZD is XmlNode Z && Z.Name != "Meta" )
                                          switch ( Z.Name )
                                          {
                                             case "ValidModifierClass":
                                                // Each ValidModifierClass names a class of modifier
                                                // modCode, so its key is modCode, colon and its
                                                // code. The found modifier class, or null if not
                                                // read yet, is appended to the class's list for that
                                                // modifier; for null, a queued action later replaces
                                                // the item at the remembered index.
                                                var subCode = modCode + ":" + Z.Attributes!["code"]!.InnerText.Trim();
                                                var var2 = Z.Attributes!["variants"]?.InnerText.Trim();

                                                if ( string.IsNullOrEmpty( Var ) || string.IsNullOrEmpty( var2 ) || Var == var2 )
                                                {
                                                   var Variant = !string.IsNullOrEmpty( Var ) ? Var : var2;
                                                   var Mod = Get <ClaMlModifier>( Variant, string.Empty, modCode )!;
                                                   var FoundClass = Get <ClaMlModifierClass>( Variant, string.Empty, subCode );
                                                   var TargetClass = Get <ClaMlClass>( Variant, string.Empty, Code )!;

                                                   if ( !TargetClass.MöglicheModifier.ContainsKey( Mod ) )
                                                      TargetClass.MöglicheModifier.Add( Mod, new List <ClaMlModifierClass>() );
                                                   var index = TargetClass.MöglicheModifier[Mod].Count;
                                                   TargetClass.MöglicheModifier[Mod].Add( FoundClass! );
                                                   if ( FoundClass is null )
                                                      AddMissing <ClaMlModifierClass>( MissingBase, Variant!, subCode, FoundClass => TargetClass.MöglicheModifier[Mod][index] = FoundClass );
                                                }

                                                break;
                                          }

                                          // After the children, all (default "true") fills the
                                          // list of a modifier that has no entry yet with every
                                          // modifier class then in its SubClass; an existing entry
                                          // is kept as it is.
                                          if ( all == "true" )
                                          {
                                             var Mod = Get <ClaMlModifier>( Var, string.Empty, modCode )!;
                                             if ( !ModClass.MöglicheModifier.TryGetValue( Mod, out var C ) )
                                             {
                                                ModClass.MöglicheModifier.Add( Mod, Mod.SubClass.Values.OfType <ClaMlModifierClass>().ToList() );
                                             }
                                             else if ( C.Count != Mod.SubClass.Values.OfType <ClaMlModifierClass>().Count() )
                                                continue;
                                          }

                                          break;
                                       }

                                case "ExcludeModifier":
                                    // An ExcludeModifier child ends parsing with
                                    // NotSupportedException.
                                    throw new NotSupportedException();

                                case "Rubric":
                                {
                                    // The kind must be declared for the element's variant. R
                                    // serves as template, and each Label is stored as a clone in
                                    // the entry of the layer for its xml:lang, so labels in
                                    // different languages land in different layers.
                                    var Art = X.Attributes!["kind"]!.InnerText;
                                    var Id = X.Attributes!["id"]?.InnerText;
                                    var RubricUsage = X.Attributes!["usage"]?.InnerText;

                                    if (!this[Vars, string.Empty]!.RubricKinds.ContainsKey( Art ))
                                        throw new Exception( $"Unbekannte Rubrik: {Art}" );

                                    var R = new ClaMlRubriken( Art, Id, RubricUsage );
                                    foreach (var ZD in X.ChildNodes)
                                        if (ZD is XmlNode Z)
                                        {
                                            if (Z.Name == "Label")
                                            {
                                                var Lang = Z.Attributes!["xml:lang"]!.InnerText;
                                                var Space = Z.Attributes!["xml:space"]!.InnerText;
                                                var vars2 = Z.Attributes!["variants"]?.InnerText.Trim() ?? string.Empty;

                                                if (string.IsNullOrEmpty( Vars ) || string.IsNullOrEmpty( vars2 ) || Vars == vars2)
                                                {
                                                    var Var = !string.IsNullOrEmpty( Vars ) ? Vars : vars2;
                                                    Get<ClaMlModifier>( Var, Lang, Code, M )!.Rubriken.Add( R.Clone( Z ) );
                                                }
                                                else
                                                    throw new Exception( $"Sich wiedersprechende Varianten: {Vars} != {vars2}" );
                                            }
                                            else if (Z.Name == "History")
                                            {
                                                var Author = Z.Attributes!["author"]!.InnerText;
                                                var Date = Z.Attributes!["date"]!.InnerText;
                                                var Comment = Z.InnerText;
                                                // History read after a Label still reaches that
                                                // label's clone, because the clone's History
                                                // overlays the template's list.
                                                R.History.Add( (Author, DateTime.Parse( Date ), Comment) );
                                            }
                                            else
                                                throw new Exception( $"Unbekanntes Unterobjekt einer Rubrik: {Z.Name}" );
                                        }

                                    break;
                                }

                                case "History":
                                {
                                    var Author = X.Attributes!["author"]!.InnerText;
                                    var Date = X.Attributes!["date"]!.InnerText;
                                    var Comment = X.InnerText;
                                    // History of the element itself goes to the registered entry
                                    // M; the date is parsed with DateTime.Parse.
                                    M.History.Add( (Author, DateTime.Parse( Date ), Comment) );
                                    break;
                                }
                            }
                     break;
                  }
               }
      }
   }
}
