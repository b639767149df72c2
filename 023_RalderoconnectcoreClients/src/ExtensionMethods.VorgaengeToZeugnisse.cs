/*
 * Turns a query over an entity set into a query for one entity. It does this either by key value
 * or by narrowing a single query on a base type to a derived type. Each typed ByKey overload puts
 * its id into a one-entry dictionary and then repeats the body of the dictionary overload. That
 * body formats the keys with the OData serializer, appends them to the set's path, and wraps the
 * result in the matching Single class on the source's context. The CastTo methods instead wrap the
 * path of a CastTo query. These methods only build paths: nothing is sent to the service until the
 * returned query is executed.
 */
namespace Raldero.connect.core.Clients
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Accepts any number of key name and value pairs, so it also serves entities whose key
        /// spans more than one property. The names are expected to match the key property names the
        /// service declares for the entity.
        /// </summary>
        public static VorgängeStatusSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgängeStatus> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // GetKeyString turns the dictionary into an OData key literal using the context's
            // settings. GetKeyPath appends that literal to this set's path as a key segment. The
            // new VorgängeStatusSingle is built on _source.Context, so executing it and navigating
            // from it use the same context as the set query.
            return new VorgängeStatusSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Shortcut for entities keyed by one int property. Passing 7 yields the same path as
        /// calling the dictionary overload with the single pair ID mapped to 7.
        /// </summary>
        public static VorgängeStatusSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgängeStatus> _source, int iD)
        {
            // The literal "ID" has to be the entity's key property name. The int is boxed so it
            // fits the object-valued dictionary.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            // Repeats the dictionary overload's body inline instead of calling it. Any change to
            // how key paths are built must therefore be made in both overloads of every type in
            // this class.
            return new VorgängeStatusSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Same two-overload pattern for VorgängeStatuswechselGründe: an arbitrary key dictionary,
        /// or a single int ID.
        /// </summary>
        public static VorgängeStatuswechselGründeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgängeStatuswechselGründe> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new VorgängeStatuswechselGründeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        public static VorgängeStatuswechselGründeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgängeStatuswechselGründe> _source, int iD)
        {
            // One-entry dictionary keyed "ID", formatted and appended exactly as in the dictionary
            // overload above.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new VorgängeStatuswechselGründeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Dictionary key lookup for VorgängeWiedervorlage. The returned single query targets the
        /// set path plus the formatted key segment.
        /// </summary>
        public static VorgängeWiedervorlageSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgängeWiedervorlage> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new VorgängeWiedervorlageSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for VorgängeWiedervorlage, equivalent to passing a dictionary holding
        /// only the pair ID → iD.
        /// </summary>
        public static VorgängeWiedervorlageSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgängeWiedervorlage> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new VorgängeWiedervorlageSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Vorgangsfilter can be addressed in two ways here. One is by key from its own set through
        /// these ByKey overloads. The other is by casting a FilterCategoriesBase single query with
        /// CastToVorgangsfilter below.
        /// </summary>
        public static VorgangsfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Vorgangsfilter> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new VorgangsfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for Vorgangsfilter; the dictionary built below has exactly one entry.
        /// </summary>
        public static VorgangsfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Vorgangsfilter> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new VorgangsfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Narrows a single query typed as FilterCategoriesBase to the derived type Vorgangsfilter,
        /// so callers get VorgangsfilterSingle for an entity they addressed through the base type.
        /// The code here only builds a path; it does not fetch the entity.
        /// </summary>
        public static VorgangsfilterSingle CastToVorgangsfilter(this Microsoft.OData.Client.DataServiceQuerySingle<FilterCategoriesBase> _source)
        {
            // CastTo adds a type-cast step to the query path. The result is a plain
            // DataServiceQuerySingle, so it is wrapped again below to give callers the generated
            // VorgangsfilterSingle type.
            Microsoft.OData.Client.DataServiceQuerySingle<Vorgangsfilter> query = _source.CastTo<Vorgangsfilter>();
            // GetPath(null) returns the cast query's own path with no further segment added. That
            // path is paired with _source.Context.
            return new VorgangsfilterSingle(_source.Context, query.GetPath(null));
        }

        /// <summary>
        /// Key lookup for VorgangsfilterReg by a dictionary of key property names and values.
        /// </summary>
        public static VorgangsfilterRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgangsfilterReg> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new VorgangsfilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for VorgangsfilterReg, built the same way as the other int overloads in
        /// this class.
        /// </summary>
        public static VorgangsfilterRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<VorgangsfilterReg> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new VorgangsfilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Wirtschaftsjahre by dictionary key, wrapped as a WirtschaftsjahreSingle on the source
        /// context.
        /// </summary>
        public static WirtschaftsjahreSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Wirtschaftsjahre> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new WirtschaftsjahreSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for Wirtschaftsjahre. For example, iD = 3 becomes the pair ID → 3 before
        /// formatting.
        /// </summary>
        public static WirtschaftsjahreSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Wirtschaftsjahre> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new WirtschaftsjahreSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Zeiterfassungsarten by dictionary key.
        /// </summary>
        public static ZeiterfassungsartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zeiterfassungsarten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeiterfassungsartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for Zeiterfassungsarten.
        /// </summary>
        public static ZeiterfassungsartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zeiterfassungsarten> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeiterfassungsartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Zeiterfassungskonten by dictionary key.
        /// </summary>
        public static ZeiterfassungskontenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zeiterfassungskonten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeiterfassungskontenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for Zeiterfassungskonten.
        /// </summary>
        public static ZeiterfassungskontenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zeiterfassungskonten> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeiterfassungskontenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZeiterfassungskontoBuchungen by dictionary key.
        /// </summary>
        public static ZeiterfassungskontoBuchungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeiterfassungskontoBuchungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeiterfassungskontoBuchungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZeiterfassungskontoBuchungen.
        /// </summary>
        public static ZeiterfassungskontoBuchungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeiterfassungskontoBuchungen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeiterfassungskontoBuchungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Zeugnisse by dictionary key. A dictionary holding an int instead of a long is formatted
        /// from whatever value it holds.
        /// </summary>
        public static ZeugnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zeugnisse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeugnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Zeugnisse takes a long key, unlike the int keys above, so ids beyond int.MaxValue
        /// (2147483647) can be addressed. The value stays a long when boxed into the dictionary.
        /// </summary>
        public static ZeugnisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zeugnisse> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeugnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Narrows a single query typed as EntryBase to Zeugnisse. ZeugnisseEintraege has a
        /// matching cast from the same base below, so the caller picks the one that fits the entity
        /// addressed.
        /// </summary>
        public static ZeugnisseSingle CastToZeugnisse(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
        {
            Microsoft.OData.Client.DataServiceQuerySingle<Zeugnisse> query = _source.CastTo<Zeugnisse>();
            // Same wrapping as in CastToVorgangsfilter: the cast path from GetPath(null) plus the
            // original context.
            return new ZeugnisseSingle(_source.Context, query.GetPath(null));
        }

        /// <summary>
        /// ZeugnisseEintraege by dictionary key.
        /// </summary>
        public static ZeugnisseEintraegeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseEintraege> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeugnisseEintraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZeugnisseEintraege is also keyed by a long, like Zeugnisse.
        /// </summary>
        public static ZeugnisseEintraegeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseEintraege> _source, long iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeugnisseEintraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Cast from EntryBase to ZeugnisseEintraege, built the same way as CastToZeugnisse.
        /// </summary>
        public static ZeugnisseEintraegeSingle CastToZeugnisseEintraege(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
        {
            Microsoft.OData.Client.DataServiceQuerySingle<ZeugnisseEintraege> query = _source.CastTo<ZeugnisseEintraege>();
            return new ZeugnisseEintraegeSingle(_source.Context, query.GetPath(null));
        }

        /// <summary>
        /// ZeugnisseFaecher by dictionary key.
        /// </summary>
        public static ZeugnisseFaecherSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseFaecher> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeugnisseFaecherSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Back to an int key for ZeugnisseFaecher, unlike the two long-keyed types before it.
        /// </summary>
        public static ZeugnisseFaecherSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseFaecher> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeugnisseFaecherSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZeugnisseVorlagen by dictionary key.
        /// </summary>
        public static ZeugnisseVorlagenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseVorlagen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeugnisseVorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZeugnisseVorlagen.
        /// </summary>
        public static ZeugnisseVorlagenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseVorlagen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeugnisseVorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZeugnisseVorlagenEintraege by dictionary key.
        /// </summary>
        public static ZeugnisseVorlagenEintraegeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseVorlagenEintraege> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZeugnisseVorlagenEintraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZeugnisseVorlagenEintraege.
        /// </summary>
        public static ZeugnisseVorlagenEintraegeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZeugnisseVorlagenEintraege> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZeugnisseVorlagenEintraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Zielvereinbarungen by dictionary key.
        /// </summary>
        public static ZielvereinbarungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zielvereinbarungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZielvereinbarungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for Zielvereinbarungen.
        /// </summary>
        public static ZielvereinbarungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zielvereinbarungen> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZielvereinbarungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZielvereinbarungenAufgaben by dictionary key.
        /// </summary>
        public static ZielvereinbarungenAufgabenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenAufgaben> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZielvereinbarungenAufgabenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZielvereinbarungenAufgaben.
        /// </summary>
        public static ZielvereinbarungenAufgabenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenAufgaben> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZielvereinbarungenAufgabenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZielvereinbarungenFoerderbedarf by dictionary key.
        /// </summary>
        public static ZielvereinbarungenFoerderbedarfSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenFoerderbedarf> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZielvereinbarungenFoerderbedarfSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZielvereinbarungenFoerderbedarf.
        /// </summary>
        public static ZielvereinbarungenFoerderbedarfSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenFoerderbedarf> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZielvereinbarungenFoerderbedarfSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZielvereinbarungenInhalte by dictionary key.
        /// </summary>
        public static ZielvereinbarungenInhalteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenInhalte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZielvereinbarungenInhalteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZielvereinbarungenInhalte.
        /// </summary>
        public static ZielvereinbarungenInhalteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZielvereinbarungenInhalte> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZielvereinbarungenInhalteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// ZuschlagNichtErhaltenGruende by dictionary key.
        /// </summary>
        public static ZuschlagNichtErhaltenGruendeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZuschlagNichtErhaltenGruende> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZuschlagNichtErhaltenGruendeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for ZuschlagNichtErhaltenGruende.
        /// </summary>
        public static ZuschlagNichtErhaltenGruendeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZuschlagNichtErhaltenGruende> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZuschlagNichtErhaltenGruendeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Zustaendigkeiten by dictionary key.
        /// </summary>
        public static ZustaendigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zustaendigkeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ZustaendigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// int ID shortcut for Zustaendigkeiten.
        /// </summary>
        public static ZustaendigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Zustaendigkeiten> _source, int iD)
        {
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new ZustaendigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// GetLeistungenByGroupIdResultTypedViewRow gets the same ByKey pair, but its key property
        /// is named Id rather than ID.
        /// </summary>
        public static GetLeistungenByGroupIdResultTypedViewRowSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<GetLeistungenByGroupIdResultTypedViewRow> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new GetLeistungenByGroupIdResultTypedViewRowSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        public static GetLeistungenByGroupIdResultTypedViewRowSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<GetLeistungenByGroupIdResultTypedViewRow> _source, int id)
        {
            // The key name here is "Id" with a lowercase d. Copying "ID" from the overloads above
            // would name a key property this entity does not declare.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"Id", id}};
            return new GetLeistungenByGroupIdResultTypedViewRowSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Ereignis by dictionary key.
        /// </summary>
        public static EreignisSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Ereignis> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new EreignisSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Ereignis is keyed by a Guid. Callers pass the Guid value itself, and the serializer
        /// formats it, so no string conversion is done here.
        /// </summary>
        public static EreignisSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Ereignis> _source, System.Guid iD)
        {
            // Like every ByKey method here, this builds a new Single object on each call. Two
            // calls with the same Guid return distinct query objects with equal paths.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>{{"ID", iD}};
            return new EreignisSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
}
