namespace Raldero.connect.core.Clients
{
	public static partial class ExtensionMethods
	{
		/// <summary>
		/// Get an entity from the 'AuftraegeInGeDaten' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeInGeDatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeInGeDaten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property of the entity type, spelled exactly as
			// in the model. GetKeyString formats the values into a key segment, for example {
			// "AuftragID": 5 } gives (5). GetKeyPath appends that segment to the set's path.
			// Nothing is sent to the service here; the request happens only when the returned
			// single query is executed.
			return new AuftraegeInGeDatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeInGeDaten' EntitySet by its key
		/// </summary>
		/// <param name="auftragID">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeInGeDatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeInGeDaten> _source, global::System.Int32 auftragID)
		{
			// A fresh dictionary is built on each call, so concurrent calls never share key data.
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// This set is keyed by AuftragID, the order's own key, rather than a separate ID. That
			// makes it at most one record per order.
			_keydata["AuftragID"] = auftragID;
			// The key must fit in an Int32 because of the parameter type. A value that matches no
			// record is reported only when the query executes, not when this path is built.
			return new AuftraegeInGeDatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeInGeDatenUnterrichtszeiten' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeInGeDatenUnterrichtszeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeInGeDatenUnterrichtszeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here; no request is sent.
			return new AuftraegeInGeDatenUnterrichtszeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeInGeDatenUnterrichtszeiten' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeInGeDatenUnterrichtszeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeInGeDatenUnterrichtszeiten> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The entry name must equal the model's key property name, "ID" in upper case.
			_keydata["ID"] = iD;
			return new AuftraegeInGeDatenUnterrichtszeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeKonfig' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeKonfigSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeKonfig> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here; no request is sent.
			return new AuftraegeKonfigSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeKonfig' EntitySet by its key
		/// </summary>
		/// <param name="auftragID">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeKonfigSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeKonfig> _source, global::System.Int32 auftragID)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// This set is keyed by AuftragID, so it holds at most one configuration record per
			// order.
			_keydata["AuftragID"] = auftragID;
			return new AuftraegeKonfigSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeKursNet' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeKursNetSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeKursNet> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here; no request is sent.
			return new AuftraegeKursNetSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeKursNet' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeKursNetSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeKursNet> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The entry name must equal the model's key property name, "ID" in upper case.
			_keydata["ID"] = iD;
			return new AuftraegeKursNetSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeKursNetVeranstaltungen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeKursNetVeranstaltungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeKursNetVeranstaltungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeKursNetVeranstaltungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeKursNetVeranstaltungen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeKursNetVeranstaltungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeKursNetVeranstaltungen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeKursNetVeranstaltungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeLehrmittel' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeLehrmittelSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeLehrmittel> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeLehrmittelSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeLehrmittel' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeLehrmittelSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeLehrmittel> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeLehrmittelSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeStufen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeStufenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeStufen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeStufenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeStufen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeStufenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeStufen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeStufenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeTypen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeTypenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeTypen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeTypenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeTypen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeTypenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeTypen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeTypenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeTypenStandardstufen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeTypenStandardstufenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeTypenStandardstufen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeTypenStandardstufenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeTypenStandardstufen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeTypenStandardstufenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeTypenStandardstufen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeTypenStandardstufenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeUnterbrechungen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeUnterbrechungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeUnterbrechungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeUnterbrechungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeUnterbrechungen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeUnterbrechungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeUnterbrechungen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeUnterbrechungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'ZustaendigkeitenBase' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static ZustaendigkeitenBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// This looks up the base set. A record found this way may be of a derived type such as
			// AuftraegeZustaendigkeiten; use CastToAuftraegeZustaendigkeiten to address it as that
			// type.
			return new ZustaendigkeitenBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'ZustaendigkeitenBase' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static ZustaendigkeitenBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The entry name must equal the model's key property name, "ID" in upper case.
			_keydata["ID"] = iD;
			return new ZustaendigkeitenBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftraegeZustaendigkeiten' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeZustaendigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeZustaendigkeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new AuftraegeZustaendigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftraegeZustaendigkeiten' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftraegeZustaendigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeZustaendigkeiten> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AuftraegeZustaendigkeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Converts the current query to use the type 'AuftraegeZustaendigkeiten'.
		/// </summary>
		/// <returns>A new singleton query with the target type.</returns>
		public static AuftraegeZustaendigkeitenSingle CastToAuftraegeZustaendigkeiten(this Microsoft.OData.Client.DataServiceQuerySingle<ZustaendigkeitenBase> _source)
		{
			// CastTo only rewrites the query path to address the derived type; the record on the
			// server must actually be of type AuftraegeZustaendigkeiten, or the cast fails when
			// the query runs.
			Microsoft.OData.Client.DataServiceQuerySingle<AuftraegeZustaendigkeiten> _Query = _source.CastTo<AuftraegeZustaendigkeiten>();
			// GetPath is passed a null string so nothing is appended to the cast path. The new
			// single query shares the source context, so it tracks entities in the same context as
			// the query it came from.
			return new AuftraegeZustaendigkeitenSingle(_source.Context, _Query.GetPath(default(string)));
		}
		/// <summary>
		/// Get an entity from the 'AufträgeKompetenzen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AufträgeKompetenzenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AufträgeKompetenzen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The set name contains a non-ASCII character. The key segment is formatted by the
			// library, and the path is built from the set name the query already holds.
			return new AufträgeKompetenzenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AufträgeKompetenzen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AufträgeKompetenzenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AufträgeKompetenzen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AufträgeKompetenzenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AufträgeLeistungen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AufträgeLeistungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The set name contains a non-ASCII character. Only the path is built here; no request
			// is sent.
			return new AufträgeLeistungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AufträgeLeistungen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AufträgeLeistungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AufträgeLeistungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AufträgeLeistungsfaktoren' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AufträgeLeistungsfaktorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungsfaktoren> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The set name contains a non-ASCII character. Only the path is built here; no request
			// is sent.
			return new AufträgeLeistungsfaktorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AufträgeLeistungsfaktoren' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AufträgeLeistungsfaktorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungsfaktoren> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AufträgeLeistungsfaktorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Auftragschecklisten' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftragschecklistenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Auftragschecklisten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// Every key name in the dictionary must match the model, which for this set uses "Id".
			return new AuftragschecklistenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Auftragschecklisten' EntitySet by its key
		/// </summary>
		/// <param name="id">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftragschecklistenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Auftragschecklisten> _source, global::System.Int32 id)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The key name here is "Id", not "ID" as in most sets. The dictionary entry must match
			// the model's key property name exactly, including case, so do not align it with the
			// other sets.
			_keydata["Id"] = id;
			return new AuftragschecklistenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AuftragschecklistenTN' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftragschecklistenTNSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftragschecklistenTN> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// Every key name in the dictionary must match the model, which for this set uses "Id".
			return new AuftragschecklistenTNSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AuftragschecklistenTN' EntitySet by its key
		/// </summary>
		/// <param name="id">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AuftragschecklistenTNSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftragschecklistenTN> _source, global::System.Int32 id)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The key name here is "Id", not "ID", to match this set's key property exactly.
			// Changing the case would produce a key the service does not recognise.
			_keydata["Id"] = id;
			return new AuftragschecklistenTNSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Ausschreibungen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AusschreibungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Ausschreibungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new AusschreibungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Ausschreibungen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AusschreibungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Ausschreibungen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AusschreibungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'AusschreibungenVergabearten' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AusschreibungenVergabeartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AusschreibungenVergabearten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new AusschreibungenVergabeartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'AusschreibungenVergabearten' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static AusschreibungenVergabeartenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AusschreibungenVergabearten> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new AusschreibungenVergabeartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Bankleitzahlen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BankleitzahlenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Bankleitzahlen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// Every key name in the dictionary must match the model, which for this set uses "Id".
			return new BankleitzahlenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Bankleitzahlen' EntitySet by its key
		/// </summary>
		/// <param name="id">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BankleitzahlenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Bankleitzahlen> _source, global::System.Int32 id)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The key name here is "Id", not "ID", to match this set's key property exactly.
			_keydata["Id"] = id;
			return new BankleitzahlenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Banktransaktionen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BanktransaktionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Banktransaktionen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BanktransaktionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Banktransaktionen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BanktransaktionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Banktransaktionen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BanktransaktionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Bankverbindungen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BankverbindungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Bankverbindungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BankverbindungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Bankverbindungen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BankverbindungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Bankverbindungen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BankverbindungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'BankverbindungenUmsätze' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BankverbindungenUmsätzeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BankverbindungenUmsätze> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BankverbindungenUmsätzeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'BankverbindungenUmsätze' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BankverbindungenUmsätzeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BankverbindungenUmsätze> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BankverbindungenUmsätzeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'BausteineTn' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BausteineTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BausteineTn> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BausteineTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'BausteineTn' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BausteineTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BausteineTn> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BausteineTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'BausteineTnAbschnitte' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BausteineTnAbschnitteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BausteineTnAbschnitte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BausteineTnAbschnitteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'BausteineTnAbschnitte' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BausteineTnAbschnitteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BausteineTnAbschnitte> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BausteineTnAbschnitteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'FilterCategoriesBase' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static FilterCategoriesBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FilterCategoriesBase> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// This looks up the base set. A record found this way may be of a derived type such as
			// Bausteinfilter; use CastToBausteinfilter to address it as that type.
			return new FilterCategoriesBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'FilterCategoriesBase' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static FilterCategoriesBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<FilterCategoriesBase> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// The entry name must equal the model's key property name, "ID" in upper case.
			_keydata["ID"] = iD;
			return new FilterCategoriesBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Bausteinfilter' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BausteinfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Bausteinfilter> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BausteinfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Bausteinfilter' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BausteinfilterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Bausteinfilter> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BausteinfilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Converts the current query to use the type 'Bausteinfilter'.
		/// </summary>
		/// <returns>A new singleton query with the target type.</returns>
		public static BausteinfilterSingle CastToBausteinfilter(this Microsoft.OData.Client.DataServiceQuerySingle<FilterCategoriesBase> _source)
		{
			// CastTo only rewrites the query path to address the derived type; the record on the
			// server must actually be of type Bausteinfilter, or the cast fails when the query
			// runs.
			Microsoft.OData.Client.DataServiceQuerySingle<Bausteinfilter> _Query = _source.CastTo<Bausteinfilter>();
			// GetPath is passed a null string so nothing is appended to the cast path. The new
			// single query shares the source context as its tracking context.
			return new BausteinfilterSingle(_source.Context, _Query.GetPath(default(string)));
		}
		/// <summary>
		/// Get an entity from the 'Beendigungsgruende' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BeendigungsgruendeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Beendigungsgruende> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BeendigungsgruendeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Beendigungsgruende' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BeendigungsgruendeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Beendigungsgruende> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BeendigungsgruendeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Beiträge' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BeiträgeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Beiträge> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BeiträgeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Beiträge' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BeiträgeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Beiträge> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BeiträgeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Berichte' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berichte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BerichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Berichte' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berichte> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BerichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Berichtshefte' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtshefteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berichtshefte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BerichtshefteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Berichtshefte' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtshefteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berichtshefte> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BerichtshefteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'BerichtshefteEinträge' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtshefteEinträgeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BerichtshefteEinträge> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BerichtshefteEinträgeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'BerichtshefteEinträge' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtshefteEinträgeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BerichtshefteEinträge> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BerichtshefteEinträgeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'BerichtshefteEinträgeTexte' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtshefteEinträgeTexteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BerichtshefteEinträgeTexte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BerichtshefteEinträgeTexteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'BerichtshefteEinträgeTexte' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtshefteEinträgeTexteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BerichtshefteEinträgeTexte> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BerichtshefteEinträgeTexteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Berichtsprofile' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtsprofileSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berichtsprofile> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			return new BerichtsprofileSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Berichtsprofile' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerichtsprofileSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berichtsprofile> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BerichtsprofileSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'Berufsdaten' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerufsdatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berufsdaten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// Every key name in the dictionary must match the model, which for this set uses
			// "TeilnehmerID".
			return new BerufsdatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'Berufsdaten' EntitySet by its key
		/// </summary>
		/// <param name="teilnehmerID">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerufsdatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Berufsdaten> _source, global::System.Int32 teilnehmerID)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			// This set is keyed by TeilnehmerID rather than a surrogate ID. A lookup therefore
			// addresses the occupational data of one participant, so at most one record exists per
			// participant.
			_keydata["TeilnehmerID"] = teilnehmerID;
			return new BerufsdatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
		/// <summary>
		/// Get an entity from the 'BerufsdatenAusbildungen' EntitySet by its key
		/// </summary>
		/// <param name="_keys">
		/// A dictionary of the names and values of the keys identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerufsdatenAusbildungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BerufsdatenAusbildungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
		{
			// The dictionary must name every key property, spelled exactly as in the model. Only
			// the path is built here.
			return new BerufsdatenAusbildungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
		}
		
		/// <summary>
		/// Get an entity from the 'BerufsdatenAusbildungen' EntitySet by its key
		/// </summary>
		/// <param name="iD">
		/// The value of the key identifying the desired item
		/// </param>
		/// <returns>The requested entity</returns>
		public static BerufsdatenAusbildungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<BerufsdatenAusbildungen> _source, global::System.Int32 iD)
		{
			System.Collections.Generic.IDictionary<string, object> _keydata = new System.Collections.Generic.Dictionary<string, object>();
			_keydata["ID"] = iD;
			return new BerufsdatenAusbildungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keydata)));
		}	
	}
}
