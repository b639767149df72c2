#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnErgebnisse1 in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The caller's dictionary is used unchanged, so its names and value types alone decide the
        /// key predicate, and nothing here compares them with ProfilingTnErgebnisse1's key. Since
        /// the other overload takes a long, a null argument can bind only to this one.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnErgebnisse1Single ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnErgebnisse1> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The steps run inside out. GetKeyString formats the keys with the source's context,
            // GetKeyPath attaches that string to this query's path, and the Single constructor
            // gets the finished path plus the very same context object.
            return new Raldero.connect.core.Clients.ProfilingTnErgebnisse1Single(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnErgebnisse1 in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Typed lookup on the long key ID. An int argument such as 7 widens to 7L at the call, so
        /// the dictionary below always holds a boxed long, whatever integral type the caller used.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnErgebnisse1Single ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnErgebnisse1> _source, long iD)
        {
            // Example: iD = 1500 yields the one-entry dictionary ID → 1500L. From here on it takes
            // exactly the route of the dictionary overload above, so both calls produce the same
            // path for the same key.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // From here the typed call is identical to the dictionary overload: same context, same
            // formatter, same path join, same wrapper type.
            return new Raldero.connect.core.Clients.ProfilingTnErgebnisse1Single(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnErgebnisse1 in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Extension on a single-entity query typed as EntryBase, so it can follow any lookup that
        /// yields DataServiceQuerySingle&lt;EntryBase&gt;. The returned wrapper is typed for
        /// ProfilingTnErgebnisse1 instead.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnErgebnisse1Single CastToProfilingTnErgebnisse1(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.EntryBase> _source)
        {
            // The narrowed query is held separately from _source. Afterwards _source contributes
            // only its context, while whatever CastTo added lives in query.
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.ProfilingTnErgebnisse1> query = _source.CastTo<Raldero.connect.core.Clients.ProfilingTnErgebnisse1>();
            // GetPath is called with null, so no segment beyond the cast is requested. The wrapper
            // receives the cast query's path together with _source's context.
            return new Raldero.connect.core.Clients.ProfilingTnErgebnisse1Single(_source.Context, query.GetPath(null));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnErgebnisse2 in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// A misspelt key name in _keys is not caught here. It reaches GetKeyString unchanged, and
        /// any complaint can only come from there or later.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnErgebnisse2Single ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnErgebnisse2> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingTnErgebnisse2Single(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnErgebnisse2 in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Long key named ID, as for the other ProfilingTn sets; for example iD = 42 becomes the
        /// entry ID → 42L.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnErgebnisse2Single ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnErgebnisse2> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // The context passed to the new wrapper is _source.Context itself, so the key lookup
            // stays bound to the same client context as the query it was derived from.
            return new Raldero.connect.core.Clients.ProfilingTnErgebnisse2Single(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnErgebnisse2 in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Narrows an EntryBase single query to ProfilingTnErgebnisse2. The input is used only for
        /// CastTo and for its context, never for its own path.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnErgebnisse2Single CastToProfilingTnErgebnisse2(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.EntryBase> _source)
        {
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.ProfilingTnErgebnisse2> query = _source.CastTo<Raldero.connect.core.Clients.ProfilingTnErgebnisse2>();
            // GetPath(null) asks for the path with no extra segment, so the returned wrapper
            // addresses exactly the cast entity.
            return new Raldero.connect.core.Clients.ProfilingTnErgebnisse2Single(_source.Context, query.GetPath(null));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnFormulare in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Dictionary overload for ProfilingTnFormulare. The call is a single line with no
        /// validation, so an empty dictionary or unexpected value types are handed on as they are.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnFormulareSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnFormulare> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingTnFormulareSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnFormulare in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The long parameter matches the ID key type used by the other ProfilingTn sets. A call
        /// with a literal like 300 compiles here, and the value is stored as 300L.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnFormulareSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnFormulare> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // Nothing is cached between calls. Each call builds a fresh dictionary, key string and
            // wrapper, so repeated lookups with the same ID yield separate wrapper objects.
            return new Raldero.connect.core.Clients.ProfilingTnFormulareSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnFormulare in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Only five entity types in this file get such a cast helper: the two
        /// ProfilingTnErgebnisse types, ProfilingTnFormulare, ProfilingTnWerte and
        /// Pruefungsergebnisse.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnFormulareSingle CastToProfilingTnFormulare(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.EntryBase> _source)
        {
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.ProfilingTnFormulare> query = _source.CastTo<Raldero.connect.core.Clients.ProfilingTnFormulare>();
            // As in the other cast helpers, the context comes from _source and the path from the
            // cast query. The two pieces come from different objects, linked only through the
            // CastTo call above.
            return new Raldero.connect.core.Clients.ProfilingTnFormulareSingle(_source.Context, query.GetPath(null));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnWerte in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Use this overload when the key values are already held by name, for example copied from
        /// another entity. The typed overload below covers the plain ID case.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnWerteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnWerte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingTnWerteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnWerte in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Example: iD = 9000000000 exceeds the int range but fits the long parameter, so large IDs
        /// of this set are passed without truncation.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnWerteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingTnWerte> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // Same formatting and path-joining steps as every other typed ByKey in this file; only
            // the wrapper type differs.
            return new Raldero.connect.core.Clients.ProfilingTnWerteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingTnWerte in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Cast helper for ProfilingTnWerte. Nothing in this method checks the runtime type, so any
        /// EntryBase single query is narrowed regardless of what it addresses.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingTnWerteSingle CastToProfilingTnWerte(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.EntryBase> _source)
        {
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.ProfilingTnWerte> query = _source.CastTo<Raldero.connect.core.Clients.ProfilingTnWerte>();
            // The new ProfilingTnWerteSingle receives _source.Context, so it is tied to the same
            // client context as the query it came from.
            return new Raldero.connect.core.Clients.ProfilingTnWerteSingle(_source.Context, query.GetPath(null));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// ProfilingVorlagen has no cast helper in this file, only the two key lookups. The
        /// dictionary form is the one to use when key values are held under names.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingVorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// From here on most sets take an int ID rather than a long. Passing a long variable needs
        /// an explicit cast to int, because C# has no implicit long-to-int conversion and the
        /// dictionary overload cannot accept a long either.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagen> _source, int iD)
        {
            // Example: iD = 12 gives ID → 12, stored as a boxed int rather than a long, since the
            // dictionary value keeps the parameter's type.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ProfilingVorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenFormulare in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Dictionary lookup for ProfilingVorlagenFormulare, with the same unchecked pass-through
        /// of names and values to GetKeyString.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenFormulareSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenFormulare> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingVorlagenFormulareSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenFormulare in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID. For a call ByKey(0) the dictionary holds ID → 0, and nothing here rejects
        /// zero or negative values, so any such value is formatted into the path.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenFormulareSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenFormulare> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ProfilingVorlagenFormulareSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenFormulareIndikatoren in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// For this composite-key set, a dictionary caller has to supply both FormularID and
        /// IndikatorID, because nothing here adds a missing part or checks the entry count.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenFormulareIndikatorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenFormulareIndikatoren> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingVorlagenFormulareIndikatorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenFormulareIndikatoren in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Typed form of the only composite key in this file. Both parts are int and passed by
        /// position, so swapping the arguments compiles without warning and addresses the other
        /// pair.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenFormulareIndikatorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenFormulareIndikatoren> _source, int formularID, int indikatorID)
        {
            // Example: formularID = 3 and indikatorID = 12 give FormularID → 3 and IndikatorID →
            // 12, both boxed ints, and GetKeyString receives the two together.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "FormularID", formularID }, { "IndikatorID", indikatorID } } ;
            // The composite key string is joined to the path as a whole, so the wrapper addresses
            // the entity identified by the pair, not by either ID alone.
            return new Raldero.connect.core.Clients.ProfilingVorlagenFormulareIndikatorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenIndikatoren in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// ProfilingVorlagenIndikatoren is keyed by a single ID, unlike the composite set above. A
        /// dictionary holding FormularID and IndikatorID would still pass through here unchecked.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenIndikatorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenIndikatoren> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingVorlagenIndikatorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenIndikatoren in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Example: iD = 5 yields ID → 5 as a boxed int. The rest matches the dictionary overload
        /// line for line.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenIndikatorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenIndikatoren> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ProfilingVorlagenIndikatorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenKompetenzen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Pass-through lookup for ProfilingVorlagenKompetenzen. _keys reaches GetKeyString
        /// untouched, including any extra entries beyond the key.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenKompetenzenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenKompetenzen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingVorlagenKompetenzenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenKompetenzen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID key. A short or byte argument widens implicitly to int, but a long or uint needs
        /// an explicit cast.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenKompetenzenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenKompetenzen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ProfilingVorlagenKompetenzenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenPunkte in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Same dictionary route for ProfilingVorlagenPunkte; this set also has no cast helper in
        /// this file.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenPunkteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenPunkte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ProfilingVorlagenPunkteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ProfilingVorlagenPunkte in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Example: iD = 250 becomes ID → 250 as an int, which is then formatted and joined to the
        /// set's path.
        /// </summary>
        public static Raldero.connect.core.Clients.ProfilingVorlagenPunkteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ProfilingVorlagenPunkte> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ProfilingVorlagenPunkteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Pruefungsergebnisse in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Pruefungsergebnisse is the last set in this file with a cast helper. Its dictionary
        /// overload works like all the others.
        /// </summary>
        public static Raldero.connect.core.Clients.PruefungsergebnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Pruefungsergebnisse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.PruefungsergebnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Pruefungsergebnisse in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Long ID, like the ProfilingTn sets, even though the int-keyed Vorlagen sets sit between
        /// them. An int variable passed here widens silently; for example, 77 becomes 77L.
        /// </summary>
        public static Raldero.connect.core.Clients.PruefungsergebnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Pruefungsergebnisse> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PruefungsergebnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Pruefungsergebnisse in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Narrows an EntryBase single query to Pruefungsergebnisse. The wrapper's path comes from
        /// the cast query and its context from _source.
        /// </summary>
        public static Raldero.connect.core.Clients.PruefungsergebnisseSingle CastToPruefungsergebnisse(this Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.EntryBase> _source)
        {
            Microsoft.OData.Client.DataServiceQuerySingle<Raldero.connect.core.Clients.Pruefungsergebnisse> query = _source.CastTo<Raldero.connect.core.Clients.Pruefungsergebnisse>();
            // Passing null to GetPath requests no trailing segment, so the wrapper addresses
            // exactly the cast entity.
            return new Raldero.connect.core.Clients.PruefungsergebnisseSingle(_source.Context, query.GetPath(null));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraAktivierungsnummern in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraAktivierungsnummern's key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraAktivierungsnummernSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummern> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Whatever dictionary arrives is formatted as is. A dictionary built by hand as ID → 5
            // and the typed call with 5 below both reach GetKeyString with the same entry.
            return new Raldero.connect.core.Clients.PriletraAktivierungsnummernSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraAktivierungsnummern in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID for PriletraAktivierungsnummern. Because the overloads differ only by int
        /// versus IDictionary, ByKey(null) resolves to the dictionary overload above.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraAktivierungsnummernSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummern> _source, int iD)
        {
            // Example: iD = 31 yields ID → 31 as a boxed int before the key string is formatted.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PriletraAktivierungsnummernSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraAktivierungsnummernDbReg in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraAktivierungsnummernDbReg's key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraAktivierungsnummernDbRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummernDbReg> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // DbReg lookup by dictionary. No default name is filled in, so an empty dictionary
            // reaches GetKeyString empty.
            return new Raldero.connect.core.Clients.PriletraAktivierungsnummernDbRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraAktivierungsnummernDbReg in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Takes an int key, like PriletraAktivierungsnummern.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraAktivierungsnummernDbRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraAktivierungsnummernDbReg> _source, int iD)
        {
            // Example: iD = 8 becomes ID → 8 as a boxed int.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PriletraAktivierungsnummernDbRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraInstallations in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraInstallations' key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraInstallationsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraInstallations> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Installations lookup by name-value pairs. Value types in _keys are kept as given, so
            // an ID supplied here as a long is passed on as a long, even though the typed overload
            // below uses int.
            return new Raldero.connect.core.Clients.PriletraInstallationsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraInstallations in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID; for example, iD = 2048 gives ID → 2048.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraInstallationsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraInstallations> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PriletraInstallationsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraRechnungenTn in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraRechnungenTn's key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraRechnungenTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraRechnungenTn> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // PriletraRechnungenTn lookup by dictionary. The key string is computed during this
            // call, so changing _keys afterwards has no effect on the returned wrapper's path.
            return new Raldero.connect.core.Clients.PriletraRechnungenTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraRechnungenTn in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID; for example, iD = 64 yields ID → 64.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraRechnungenTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraRechnungenTn> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // Built fresh on each call: a new dictionary, a new key string and a new
            // PriletraRechnungenTnSingle, with nothing shared except the context.
            return new Raldero.connect.core.Clients.PriletraRechnungenTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraSupportReports in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraSupportReports' key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraSupportReportsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraSupportReports> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // PriletraSupportReports lookup by dictionary. The keys are formatted with
            // _source.Context, the same context the new wrapper receives.
            return new Raldero.connect.core.Clients.PriletraSupportReportsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraSupportReports in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID. A negative value like -1 is boxed and formatted as given, since nothing here
        /// checks the range.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraSupportReportsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraSupportReports> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PriletraSupportReportsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraTnStatistik in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraTnStatistik's key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraTnStatistikSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraTnStatistik> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // PriletraTnStatistik lookup by dictionary, with the same unchecked pass-through as
            // every dictionary overload in this file.
            return new Raldero.connect.core.Clients.PriletraTnStatistikSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraTnStatistik in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID; for example, iD = 19 gives ID → 19.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraTnStatistikSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraTnStatistik> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // The format, join and wrap order is fixed. The key string must exist before
            // GetKeyPath can join it, and the path must exist before the wrapper is constructed.
            return new Raldero.connect.core.Clients.PriletraTnStatistikSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraVerträgeBedingungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraVerträgeBedingungen's key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraVerträgeBedingungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraVerträgeBedingungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The type names contain the letter ä, which C# accepts in identifiers. The key itself
            // still goes through the same unchecked dictionary pass-through.
            return new Raldero.connect.core.Clients.PriletraVerträgeBedingungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraVerträgeBedingungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID; for example, iD = 4 yields ID → 4 before formatting.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraVerträgeBedingungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraVerträgeBedingungen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PriletraVerträgeBedingungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraVerträgeDatenbanken in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The dictionary's names must match PriletraVerträgeDatenbanken's key property.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraVerträgeDatenbanken> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // PriletraVerträgeDatenbanken lookup by dictionary. Caller-supplied names reach
            // GetKeyString unchanged.
            return new Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.PriletraVerträgeDatenbanken in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID, like its neighbour PriletraVerträgeBedingungen; for example, iD = 11 gives
        /// ID → 11.
        /// </summary>
        public static Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.PriletraVerträgeDatenbanken> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.PriletraVerträgeDatenbankenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Rechnungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Rechnungen lookup by dictionary. Because the extension targets
        /// DataServiceQuery&lt;Rechnungen&gt;, it is offered only on queries of that element type,
        /// not on the related Rechnungen sets below.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RechnungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Rechnungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID; for example, iD = 1001 gives ID → 1001 as a boxed int.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.RechnungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RechnungenZahlungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// RechnungenZahlungen lookup by dictionary, forwarded to GetKeyString without checks on
        /// names, count or value types.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungenZahlungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RechnungenZahlungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RechnungenZahlungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RechnungenZahlungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID. Zero is accepted and formatted like any other value; for example, iD = 0 gives
        /// ID → 0.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungenZahlungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RechnungenZahlungen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.RechnungenZahlungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RechnungenZahlungsbedingungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// RechnungenZahlungsbedingungen lookup by dictionary. Both overloads for this set reach
        /// the same three calls, so they can differ only in the dictionary they pass.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungenZahlungsbedingungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RechnungenZahlungsbedingungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RechnungenZahlungsbedingungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RechnungenZahlungsbedingungen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID; for example, iD = 3 gives ID → 3.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungenZahlungsbedingungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RechnungenZahlungsbedingungen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.RechnungenZahlungsbedingungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Rechnungskonfig in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Rechnungskonfig lookup by dictionary. The extension is static and keeps nothing between
        /// calls, so separate calls have only the context object in common.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungskonfigSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungskonfig> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RechnungskonfigSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Rechnungskonfig in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID; for example, iD = 1 gives ID → 1.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungskonfigSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungskonfig> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.RechnungskonfigSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Rechnungspositionen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Rechnungspositionen lookup by dictionary, using the same pass-through as the other sets.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungspositionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungspositionen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RechnungspositionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Rechnungspositionen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID. A uint or long position number must be cast to int first, since neither
        /// converts implicitly.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungspositionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Rechnungspositionen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.RechnungspositionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RechnungsvorlageGruppen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// RechnungsvorlageGruppen lookup by dictionary. An extra entry besides ID is not stripped
        /// and reaches GetKeyString along with the rest.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungsvorlageGruppenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RechnungsvorlageGruppen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RechnungsvorlageGruppenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RechnungsvorlageGruppen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int ID; for example, iD = 14 gives ID → 14.
        /// </summary>
        public static Raldero.connect.core.Clients.RechnungsvorlageGruppenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RechnungsvorlageGruppen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.RechnungsvorlageGruppenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Referenznummerarten in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Referenznummerarten lookup by dictionary. Names are not normalised, so ID and Id count
        /// as different entries here.
        /// </summary>
        public static Raldero.connect.core.Clients.ReferenznummerartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Referenznummerarten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ReferenznummerartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Referenznummerarten in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID, unlike Referenznummern below, which takes a long; for example, iD = 6 gives
        /// ID → 6.
        /// </summary>
        public static Raldero.connect.core.Clients.ReferenznummerartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Referenznummerarten> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ReferenznummerartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Referenznummern in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Referenznummern lookup by dictionary. Unlike the typed overload, nothing widens an int
        /// value here, so GetKeyString sees whatever boxed type the caller supplied.
        /// </summary>
        public static Raldero.connect.core.Clients.ReferenznummernSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Referenznummern> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ReferenznummernSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Referenznummern in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Long key ID, with no cast helper for this set. For example, iD = 5000000000 is accepted
        /// only because the parameter is a long.
        /// </summary>
        public static Raldero.connect.core.Clients.ReferenznummernSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Referenznummern> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ReferenznummernSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RegisteredCodes in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// RegisteredCodes is keyed by the string property Code. Its dictionary form accepts any
        /// names, just like the rest.
        /// </summary>
        public static Raldero.connect.core.Clients.RegisteredCodesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RegisteredCodes> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RegisteredCodesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.RegisteredCodes in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Both overloads here take reference types, so a bare null literal matches both and the
        /// call fails to compile as ambiguous. A string variable holding null binds to this
        /// overload.
        /// </summary>
        public static Raldero.connect.core.Clients.RegisteredCodesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.RegisteredCodes> _source, string code)
        {
            // The code text is stored as given; for example, code = "ABC" gives Code → "ABC".
            // Nothing here trims, quotes or escapes it.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "Code", code } } ;
            return new Raldero.connect.core.Clients.RegisteredCodesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Reisen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Reisen lookup by dictionary. For this set the key entry is named Id, so a dictionary
        /// keyed ID, as elsewhere in this file, would carry a different name.
        /// </summary>
        public static Raldero.connect.core.Clients.ReisenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Reisen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ReisenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Reisen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// The key name is Id with a lowercase d, as for Reisende and Reiseziele. Copying the ID
        /// spelling used by most other sets here would change the name handed to GetKeyString.
        /// </summary>
        public static Raldero.connect.core.Clients.ReisenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Reisen> _source, int id)
        {
            // Example: id = 27 gives Id → 27 as a boxed int.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "Id", id } } ;
            return new Raldero.connect.core.Clients.ReisenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Reisende in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Reisende lookup by dictionary. The typed overload below shows the entry name it uses,
        /// Id.
        /// </summary>
        public static Raldero.connect.core.Clients.ReisendeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Reisende> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ReisendeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Reisende in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key Id; for example, id = 2 gives Id → 2.
        /// </summary>
        public static Raldero.connect.core.Clients.ReisendeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Reisende> _source, int id)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "Id", id } } ;
            return new Raldero.connect.core.Clients.ReisendeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Reiseziele in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Reiseziele lookup by dictionary, passed on to GetKeyString without checks.
        /// </summary>
        public static Raldero.connect.core.Clients.ReisezieleSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Reiseziele> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ReisezieleSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Reiseziele in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key Id, the last of the three sets spelt this way; for example, id = 40 gives Id →
        /// 40.
        /// </summary>
        public static Raldero.connect.core.Clients.ReisezieleSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Reiseziele> _source, int id)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "Id", id } } ;
            return new Raldero.connect.core.Clients.ReisezieleSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Resources in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Resources lookup by dictionary. The typed overload stores its ID as a string, while a
        /// number placed in the dictionary here reaches GetKeyString as a number.
        /// </summary>
        public static Raldero.connect.core.Clients.ResourcesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Resources> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ResourcesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Resources in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// ID is a string for Resources, ResourcesActivities and ResourcesCalendar, while
        /// Ressourcen below uses an int. With two reference-type overloads, a call with a literal
        /// null is ambiguous at compile time.
        /// </summary>
        public static Raldero.connect.core.Clients.ResourcesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Resources> _source, string iD)
        {
            // Example: iD = "R-1" gives ID → "R-1", stored without any change to the text.
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ResourcesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ResourcesActivities in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// ResourcesActivities lookup by dictionary, forwarded unchanged.
        /// </summary>
        public static Raldero.connect.core.Clients.ResourcesActivitiesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ResourcesActivities> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ResourcesActivitiesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ResourcesActivities in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// String ID, like Resources. A numeric ID must be turned into text first, for example 15
        /// as "15", since no number converts implicitly to string.
        /// </summary>
        public static Raldero.connect.core.Clients.ResourcesActivitiesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ResourcesActivities> _source, string iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ResourcesActivitiesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ResourcesCalendar in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// ResourcesCalendar lookup by dictionary, with the same pass-through.
        /// </summary>
        public static Raldero.connect.core.Clients.ResourcesCalendarSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ResourcesCalendar> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.ResourcesCalendarSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.ResourcesCalendar in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// String ID. A string variable holding null binds here and is stored as ID → null; what
        /// happens next is left to GetKeyString.
        /// </summary>
        public static Raldero.connect.core.Clients.ResourcesCalendarSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.ResourcesCalendar> _source, string iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            return new Raldero.connect.core.Clients.ResourcesCalendarSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Ressourcen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Ressourcen lookup by dictionary. Despite the similar name, its key value is an int, not
        /// the string used by the Resources sets above.
        /// </summary>
        public static Raldero.connect.core.Clients.RessourcenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Ressourcen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new Raldero.connect.core.Clients.RessourcenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
    #endregion
    
    #region Entities
    
    /// <summary>
    /// There are no comments for Raldero.connect.DataClient.Ressourcen in the schema.
    /// </summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Int key ID; for example, iD = 9 gives ID → 9 as a boxed int, so a string ID from the
        /// Resources sets cannot be passed here without conversion.
        /// </summary>
        public static Raldero.connect.core.Clients.RessourcenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Raldero.connect.core.Clients.Ressourcen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> keys = new System.Collections.Generic.Dictionary<string, object>() { { "ID", iD } } ;
            // Like every typed ByKey here, this ends in a new wrapper built from the joined path
            // and _source's context.
            return new Raldero.connect.core.Clients.RessourcenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
    }
    #endregion
}
