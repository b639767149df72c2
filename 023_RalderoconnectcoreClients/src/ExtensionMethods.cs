namespace Raldero.connect.core.Clients
{

    /// <summary>
    /// Extension methods class.
    /// </summary>
    public static partial class ExtensionMethods
    {

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AccessRights"/>.</returns>
        public static AccessRightsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AccessRights> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // This form is for callers that already hold the key as name/value pairs. The names
            // must match the entity's key properties exactly, including case, and every key
            // property must be present. Nothing here checks names, count or null values, so a
            // wrong key only shows up when the returned query runs.
            return new Raldero.connect.core.Clients.AccessRightsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AccessRights"/>.</returns>
        public static AccessRightsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AccessRights> _source, int iD)
        {
            // "ID" must match the key property of AccessRights. The int is boxed as Int32, and
            // that type decides how the value is written into the URI.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            // Only a path is built here, and no request is sent. For iD = 42, the key segment
            // added to the query path is (42), the bare value form used for a single key.
            return new Raldero.connect.core.Clients.AccessRightsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AdressenBase"/>.</returns>
        public static AdressenBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AdressenBase> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // AdressenBase lives in the BaseTypeConfiguredRelationship contracts and not in
            // DataServices. Key handling is the same: the caller's dictionary is serialized as
            // given.
            return new Raldero.connect.core.Clients.AdressenBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AdressenBase"/>.</returns>
        public static AdressenBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AdressenBase> _source, int iD)
        {
            // A single int "ID". Because the key has only one part, the segment carries the value
            // without its name.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            // The wrapper is bound to the source query's context, so it runs against the same
            // service as the query it came from.
            return new Raldero.connect.core.Clients.AdressenBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AdressenTelefonIndex"/>.</returns>
        public static AdressenTelefonIndexSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AdressenTelefonIndex> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary is not copied or validated here. It is read once while the key string
            // is built.
            return new Raldero.connect.core.Clients.AdressenTelefonIndexSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AdressenTelefonIndex"/>.</returns>
        public static AdressenTelefonIndexSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AdressenTelefonIndex> _source, int iD)
        {
            // AdressenTelefonIndex has its own int "ID", independent of the AdressenBase key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AdressenTelefonIndexSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AGH_Abrechnungen"/>.</returns>
        public static AghAbrechnungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghAbrechnungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The caller's names must match the key of AghAbrechnungen exactly. Extra or missing
            // entries are not detected until the query runs.
            return new Raldero.connect.core.Clients.AghAbrechnungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AGH_Abrechnungen"/>.</returns>
        public static AghAbrechnungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghAbrechnungen> _source, int iD)
        {
            // An int "ID". The event and participant tables below use the same int key shape.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AghAbrechnungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AGH_Abrechnungen_Ereignisse"/>.</returns>
        public static AghAbrechnungenEreignisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghAbrechnungenEreignisse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for AghAbrechnungenEreignisse. The key names depend on this
            // entity, not on the parent billing record.
            return new Raldero.connect.core.Clients.AghAbrechnungenEreignisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AGH_Abrechnungen_Ereignisse"/>.</returns>
        public static AghAbrechnungenEreignisseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghAbrechnungenEreignisse> _source, int iD)
        {
            // Events have their own int "ID". To look one up, its own ID is needed, not the
            // AghAbrechnungen ID.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AghAbrechnungenEreignisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AGH_Abrechnungen_TN"/>.</returns>
        public static AghAbrechnungenTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghAbrechnungenTn> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary is serialized as given. The order of its entries does not select the
            // record.
            return new Raldero.connect.core.Clients.AghAbrechnungenTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AGH_Abrechnungen_TN"/>.</returns>
        public static AghAbrechnungenTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghAbrechnungenTn> _source, int iD)
        {
            // Participant rows of the billing have a separate int "ID" and are not addressed
            // through the parent key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AghAbrechnungenTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AGH_Berichte"/>.</returns>
        public static AghBerichteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghBerichte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The caller must supply the exact key names of AghBerichte.
            return new Raldero.connect.core.Clients.AghBerichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AGH_Berichte"/>.</returns>
        public static AghBerichteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AghBerichte> _source, int iD)
        {
            // An int "ID". As in every overload here, a value of 0 or a negative value is passed
            // on without checks.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AghBerichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="Akquise"/>.</returns>
        public static AkquiseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Akquise> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // No validation is done before the key string is built. A null dictionary is not
            // caught here.
            return new Raldero.connect.core.Clients.AkquiseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="Akquise"/>.</returns>
        public static AkquiseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Akquise> _source, int iD)
        {
            // A single int "ID". The segment is the bare value, for example (15).
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AkquiseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="Aktivierung"/>.</returns>
        public static AktivierungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Aktivierung> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The key names have to follow the Aktivierung entity's declared key.
            return new Raldero.connect.core.Clients.AktivierungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="Aktivierung"/>.</returns>
        public static AktivierungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Aktivierung> _source, int iD)
        {
            // An int "ID". The returned wrapper only describes the request, and the record is
            // fetched when the query runs.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AktivierungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="Angebote"/>.</returns>
        public static AngeboteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Angebote> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary overload for Angebote. The names are case-sensitive, as with every
            // key name here.
            return new Raldero.connect.core.Clients.AngeboteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="Angebote"/>.</returns>
        public static AngeboteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Angebote> _source, int iD)
        {
            // A single int "ID", written without its name in the key segment.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AngeboteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="EntryBase"/>.</returns>
        public static EntryBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<EntryBase> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for the EntryBase base type. The value for "ID" must be boxed as
            // a long to match the long overload below.
            return new Raldero.connect.core.Clients.EntryBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="EntryBase"/>.</returns>
        public static EntryBaseSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<EntryBase> _source, long iD)
        {
            // EntryBase keys on a long, not an int. AnwesenheitAUB and Aufgaben are reached by
            // casting EntryBase queries, and their overloads also take a long. All three have to
            // keep the same key type.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.EntryBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitAUB"/>.</returns>
        public static AnwesenheitAUBSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitAUB> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // When the dictionary form is used for AnwesenheitAUB, the "ID" value should be a
            // long. An int would be written with a different type than the key.
            return new Raldero.connect.core.Clients.AnwesenheitAUBSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitAUB"/>.</returns>
        public static AnwesenheitAUBSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitAUB> _source, long iD)
        {
            // The key is a long "ID", the same type as the EntryBase key that AnwesenheitAUB is
            // cast from. Changing it to int would box an Int32 instead, and the value would no
            // longer have the key's type.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitAUBSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Converts the query to a single item query using the specified type in the query URI.
        /// </summary>
        /// <param name="_source">The source query used to create this single.</param>
        /// <returns>A new query wrapper.</returns>
        public static AnwesenheitAUBSingle CastToAnwesenheitAUB(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
        {
            // CastTo only adds a type segment for AnwesenheitAUB to the query URI, placed after
            // the key segment of the EntryBase query. The client never checks that the record at
            // that key really is an AnwesenheitAUB. The service decides that when the query runs.
            // AnwesenheitAUB has to be a derived type of EntryBase in the service model, or the
            // type segment cannot resolve.
            Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitAUB> _sourceQuery = _source.CastTo<AnwesenheitAUB>();
            // GetPath(null) returns the path of the cast query with no extra segment added. The
            // wrapper therefore addresses the same key as the source, followed by the qualified
            // type name. For example, a source key of (7) becomes (7) plus the AnwesenheitAUB type
            // segment. The wrapper takes _source.Context, and the cast query was built from
            // _source, so both run against the same context.
            return new Raldero.connect.core.Clients.AnwesenheitAUBSingle(_source.Context, _sourceQuery.GetPath(null));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsSchlüssel"/>.</returns>
        public static AnwesenheitsschluesselSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Anwesenheitsschluessel> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The key names must match the Anwesenheitsschluessel entity. Its Mandanten and
            // Massnahmen subtypes are reached through the casts further down.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsSchlüssel"/>.</returns>
        public static AnwesenheitsschluesselSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Anwesenheitsschluessel> _source, int iD)
        {
            // An int "ID". A single returned here is the source that
            // CastToAnwesenheitsschluesselMandanten and CastToAnwesenheitsschluesselMassnahmen
            // expect.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselMandanten"/>.</returns>
        public static AnwesenheitsschluesselMandantenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMandanten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // A direct lookup on AnwesenheitsschluesselMandanten. It avoids the cast, but
            // addresses the record by key in the same way.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselMandantenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselMandanten"/>.</returns>
        public static AnwesenheitsschluesselMandantenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMandanten> _source, int iD)
        {
            // An int "ID", the same key type as the Anwesenheitsschluessel base it is cast from.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselMandantenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Converts the query to a single item query using the specified type in the query URI.
        /// </summary>
        /// <param name="_source">The source query used to create this single.</param>
        /// <returns>A new query wrapper.</returns>
        public static AnwesenheitsschluesselMandantenSingle CastToAnwesenheitsschluesselMandanten(this Microsoft.OData.Client.DataServiceQuerySingle<Anwesenheitsschluessel> _source)
        {
            // The cast narrows an Anwesenheitsschluessel single to AnwesenheitsschluesselMandanten
            // by adding a type segment to the URI. The key of the source query stays as it was.
            // Nothing on the client checks the record's actual type, so a record of another type
            // is only detected by the service.
            Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselMandanten> _sourceQuery = _source.CastTo<AnwesenheitsschluesselMandanten>();
            // The path comes from the cast query, so it includes the type segment. The context
            // comes from the source, which keeps the wrapper on the same context as the query it
            // was derived from.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselMandantenSingle(_source.Context, _sourceQuery.GetPath(null));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselMassnahmen"/>.</returns>
        public static AnwesenheitsschluesselMassnahmenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMassnahmen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // A direct lookup on AnwesenheitsschluesselMassnahmen by the caller's key pairs.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselMassnahmenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselMassnahmen"/>.</returns>
        public static AnwesenheitsschluesselMassnahmenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMassnahmen> _source, int iD)
        {
            // An int "ID", matching the base type's key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselMassnahmenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Converts the query to a single item query using the specified type in the query URI.
        /// </summary>
        /// <param name="_source">The source query used to create this single.</param>
        /// <returns>A new query wrapper.</returns>
        public static AnwesenheitsschluesselMassnahmenSingle CastToAnwesenheitsschluesselMassnahmen(this Microsoft.OData.Client.DataServiceQuerySingle<Anwesenheitsschluessel> _source)
        {
            // The same cast pattern as for Mandanten, but targeting
            // AnwesenheitsschluesselMassnahmen. Both casts start from a DataServiceQuerySingle of
            // Anwesenheitsschluessel, so they only apply after a ByKey on that base type.
            Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselMassnahmen> _sourceQuery = _source.CastTo<AnwesenheitsschluesselMassnahmen>();
            // GetPath(null) adds no navigation segment, so the wrapper points at the cast entity
            // itself and not at a related set.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselMassnahmenSingle(_source.Context, _sourceQuery.GetPath(null));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselSummen"/>.</returns>
        public static AnwesenheitsschluesselSummenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselSummen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for AnwesenheitsschluesselSummen. The names must match exactly.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselSummenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselSummen"/>.</returns>
        public static AnwesenheitsschluesselSummenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselSummen> _source, int iD)
        {
            // An int "ID". No cast from Anwesenheitsschluessel to this type is defined here, so it
            // is only reached by key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselSummenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselVorlagen"/>.</returns>
        public static AnwesenheitsschluesselVorlagenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselVorlagen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for AnwesenheitsschluesselVorlagen.
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselVorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitsschluesselVorlagen"/>.</returns>
        public static AnwesenheitsschluesselVorlagenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselVorlagen> _source, int iD)
        {
            // An int "ID", written as a bare value.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitsschluesselVorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitTN"/>.</returns>
        public static AnwesenheitTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // For AnwesenheitTn, the dictionary must hold all three key parts: Datum, Herkunft and
            // TeilnahmeverlaufID. "ID" is not one of them.
            return new Raldero.connect.core.Clients.AnwesenheitTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="datum">The value for Datum.</param>
        /// <param name="herkunft">The value for Herkunft.</param>
        /// <param name="teilnahmeverlaufID">The value for TeilnahmeverlaufID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitTN"/>.</returns>
        public static AnwesenheitTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _source, System.DateTimeOffset datum, int herkunft, int teilnahmeverlaufID)
        {
            // Datum, Herkunft and TeilnahmeverlaufID form the key of AnwesenheitTn together. All
            // three must be given, and no single value addresses a record on its own. Datum is a
            // DateTimeOffset, so its offset is part of the value that is sent. The initializer
            // calls Add, so listing a name twice would throw ArgumentException when the method
            // runs. With more than one part, the key segment uses named pairs separated by commas
            // rather than a bare value.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "Datum", datum },
                        { "Herkunft", herkunft },
                        { "TeilnahmeverlaufID", teilnahmeverlaufID }
                };
            // The names, not their position in the dictionary, tie each value to its key property.
            // Reordering the entries above does not change which record is addressed.
            return new Raldero.connect.core.Clients.AnwesenheitTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitTN_Texte"/>.</returns>
        public static AnwesenheitTnTexteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitTnTexte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // AnwesenheitTnTexte has its own single key. It is not addressed by the composite key
            // of AnwesenheitTn.
            return new Raldero.connect.core.Clients.AnwesenheitTnTexteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AnwesenheitTN_Texte"/>.</returns>
        public static AnwesenheitTnTexteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AnwesenheitTnTexte> _source, int iD)
        {
            // An int "ID". The segment is the bare value.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AnwesenheitTnTexteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="Arbeitszeiten"/>.</returns>
        public static ArbeitszeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Arbeitszeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for Arbeitszeiten.
            return new Raldero.connect.core.Clients.ArbeitszeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="Arbeitszeiten"/>.</returns>
        public static ArbeitszeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Arbeitszeiten> _source, int iD)
        {
            // An int "ID".
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.ArbeitszeitenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="ArbeitszeitenTage"/>.</returns>
        public static ArbeitszeitenTageSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ArbeitszeitenTage> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // ArbeitszeitenTage has its own key. The dictionary names must be this entity's own
            // key names.
            return new Raldero.connect.core.Clients.ArbeitszeitenTageSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="ArbeitszeitenTage"/>.</returns>
        public static ArbeitszeitenTageSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ArbeitszeitenTage> _source, int iD)
        {
            // An int "ID", separate from the Arbeitszeiten ID.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.ArbeitszeitenTageSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="ASA_Abrechnungen"/>.</returns>
        public static AsaAbrechnungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AsaAbrechnungen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // For AsaAbrechnungen, the "Id" value must be a Guid, not its string form, or it is
            // written as a quoted string.
            return new Raldero.connect.core.Clients.AsaAbrechnungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="id">The value for Id.</param>
        /// <returns>An wrapper of <see cref="ASA_Abrechnungen"/>.</returns>
        public static AsaAbrechnungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AsaAbrechnungen> _source, global::System.Guid id)
        {
            // The key name is "Id" and its type is Guid. The CLR type decides the literal form in
            // the URI. If the Guid's string form is passed through the dictionary overload, it is
            // written as a quoted string and no longer matches a Guid key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "Id", id }
                };
            return new Raldero.connect.core.Clients.AsaAbrechnungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="ASA_Abrechnungen_tn"/>.</returns>
        public static AsaAbrechnungenTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AsaAbrechnungenTn> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The same Guid rule applies to AsaAbrechnungenTn.
            return new Raldero.connect.core.Clients.AsaAbrechnungenTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="id">The value for Id.</param>
        /// <returns>An wrapper of <see cref="ASA_Abrechnungen_tn"/>.</returns>
        public static AsaAbrechnungenTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AsaAbrechnungenTn> _source, global::System.Guid id)
        {
            // The same Guid "Id" key as AsaAbrechnungen. The participant table uses Guid keys as
            // well, unlike the int-keyed AGH tables.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "Id", id }
                };
            return new Raldero.connect.core.Clients.AsaAbrechnungenTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AspNetRoles"/>.</returns>
        public static AspNetRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetRoles> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The key name for AspNetRoles is "ID" in upper case, and the value is a string.
            return new Raldero.connect.core.Clients.AspNetRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AspNetRoles"/>.</returns>
        public static AspNetRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetRoles> _source, string iD)
        {
            // AspNetRoles keys on a string named "ID", in upper case, while AspNetUsers and
            // AspNetUserClaims use "Id". The name must match each entity exactly. A role ID of abc
            // is written in the key segment as ('abc'), with quotes added by the serializer.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AspNetRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AspNetUserClaims"/>.</returns>
        public static AspNetUserClaimsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUserClaims> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // AspNetUserClaims expects "Id" with an int value.
            return new Raldero.connect.core.Clients.AspNetUserClaimsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="id">The value for Id.</param>
        /// <returns>An wrapper of <see cref="AspNetUserClaims"/>.</returns>
        public static AspNetUserClaimsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUserClaims> _source, int id)
        {
            // AspNetUserClaims is the only AspNet entity here with an int key. Its name is "Id",
            // not "ID", so code reused from the int "ID" overloads must change the name as well.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "Id", id }
                };
            return new Raldero.connect.core.Clients.AspNetUserClaimsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AspNetUserLogins"/>.</returns>
        public static AspNetUserLoginsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUserLogins> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // All three login key parts must be present as strings.
            return new Raldero.connect.core.Clients.AspNetUserLoginsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="loginProvider">The value for LoginProvider.</param>
        /// <param name="providerKey">The value for ProviderKey.</param>
        /// <param name="userId">The value for UserId.</param>
        /// <returns>An wrapper of <see cref="AspNetUserLogins"/>.</returns>
        public static AspNetUserLoginsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUserLogins> _source, string loginProvider, string providerKey, string userId)
        {
            // LoginProvider, ProviderKey and UserId form the login key together. Values are passed
            // as raw strings. The serializer adds the quotes and escapes them, so callers must not
            // quote the values themselves, or the quotes would become part of the value.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "LoginProvider", loginProvider },
                        { "ProviderKey", providerKey },
                        { "UserId", userId }
                };
            return new Raldero.connect.core.Clients.AspNetUserLoginsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AspNetUserRoles"/>.</returns>
        public static AspNetUserRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUserRoles> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Both RoleId and UserId must be present.
            return new Raldero.connect.core.Clients.AspNetUserRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="roleId">The value for RoleId.</param>
        /// <param name="userId">The value for UserId.</param>
        /// <returns>An wrapper of <see cref="AspNetUserRoles"/>.</returns>
        public static AspNetUserRolesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUserRoles> _source, string roleId, string userId)
        {
            // RoleId and UserId together form the key of AspNetUserRoles. Each is a plain string
            // that the serializer quotes. Neither value on its own identifies a row, so both must
            // be supplied.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "RoleId", roleId },
                        { "UserId", userId }
                };
            return new Raldero.connect.core.Clients.AspNetUserRolesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AspNetUsers"/>.</returns>
        public static AspNetUsersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUsers> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // AspNetUsers expects "Id" with a string value.
            return new Raldero.connect.core.Clients.AspNetUsersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="id">The value for Id.</param>
        /// <returns>An wrapper of <see cref="AspNetUsers"/>.</returns>
        public static AspNetUsersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AspNetUsers> _source, string id)
        {
            // AspNetUsers uses "Id" in mixed case and a string value. A value taken from
            // AspNetUserRoles.UserId can be passed here unchanged, without adding quotes.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "Id", id }
                };
            return new Raldero.connect.core.Clients.AspNetUsersSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="Aufgaben"/>.</returns>
        public static AufgabenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Aufgaben> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for Aufgaben. The "ID" value should be a long, matching
            // EntryBase.
            return new Raldero.connect.core.Clients.AufgabenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="Aufgaben"/>.</returns>
        public static AufgabenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Aufgaben> _source, long iD)
        {
            // A long "ID", matching EntryBase, the type this entity is also reached from through
            // CastToAufgaben.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AufgabenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Converts the query to a single item query using the specified type in the query URI.
        /// </summary>
        /// <param name="_source">The source query used to create this single.</param>
        /// <returns>A new query wrapper.</returns>
        public static AufgabenSingle CastToAufgaben(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
        {
            // Aufgaben is reached from an EntryBase single in the same way as AnwesenheitAUB. Its
            // key is therefore the same long ID that EntryBase uses. The type segment only changes
            // how the result is typed. It does not change which key is addressed.
            Microsoft.OData.Client.DataServiceQuerySingle<Aufgaben> _sourceQuery = _source.CastTo<Aufgaben>();
            // The path includes the Aufgaben type segment. The context is the one the EntryBase
            // query belongs to.
            return new Raldero.connect.core.Clients.AufgabenSingle(_source.Context, _sourceQuery.GetPath(null));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="Auftraege"/>.</returns>
        public static AuftraegeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Auftraege> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for Auftraege. The key names must match exactly.
            return new Raldero.connect.core.Clients.AuftraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="Auftraege"/>.</returns>
        public static AuftraegeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Auftraege> _source, int iD)
        {
            // An int "ID". AuftraegeEmawDaten refers to an order through "AuftragID", but this
            // method addresses Auftraege by its own "ID".
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AuftraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AuftraegeDebitoren"/>.</returns>
        public static AuftraegeDebitorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeDebitoren> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for AuftraegeDebitoren.
            return new Raldero.connect.core.Clients.AuftraegeDebitorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AuftraegeDebitoren"/>.</returns>
        public static AuftraegeDebitorenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeDebitoren> _source, int iD)
        {
            // An int "ID", written as a bare value.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AuftraegeDebitorenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AuftraegeDurchfuehrungsorte"/>.</returns>
        public static AuftraegeDurchführungsorteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeDurchführungsorte> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // This type name contains a non-ASCII letter, while the cref above spells it with
            // "ue". Changes must use the declared type name.
            return new Raldero.connect.core.Clients.AuftraegeDurchführungsorteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AuftraegeDurchfuehrungsorte"/>.</returns>
        public static AuftraegeDurchführungsorteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeDurchführungsorte> _source, int iD)
        {
            // An int "ID".
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AuftraegeDurchführungsorteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AuftraegeEmawAWAutomatikLog"/>.</returns>
        public static AuftraegeEmawAwAutomatikLogSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawAwAutomatikLog> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for AuftraegeEmawAwAutomatikLog.
            return new Raldero.connect.core.Clients.AuftraegeEmawAwAutomatikLogSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AuftraegeEmawAWAutomatikLog"/>.</returns>
        public static AuftraegeEmawAwAutomatikLogSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawAwAutomatikLog> _source, int iD)
        {
            // An int "ID".
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AuftraegeEmawAwAutomatikLogSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AuftraegeEmawDaten"/>.</returns>
        public static AuftraegeEmawDatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawDaten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // For this entity the dictionary needs "AuftragID", not "ID".
            return new Raldero.connect.core.Clients.AuftraegeEmawDatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="auftragID">The value for AuftragID.</param>
        /// <returns>An wrapper of <see cref="AuftraegeEmawDaten"/>.</returns>
        public static AuftraegeEmawDatenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawDaten> _source, int auftragID)
        {
            // AuftraegeEmawDaten is keyed by "AuftragID" and not "ID". A dictionary built with
            // "ID" for this entity would name a property that is not its key.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "AuftragID", auftragID }
                };
            return new Raldero.connect.core.Clients.AuftraegeEmawDatenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }

        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="_keys">The entity keys.</param>
        /// <returns>An wrapper of <see cref="AuftraegeEmawNummern"/>.</returns>
        public static AuftraegeEmawNummernSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawNummern> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // The dictionary form for AuftraegeEmawNummern.
            return new Raldero.connect.core.Clients.AuftraegeEmawNummernSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Gets an entity identified by its key.
        /// </summary>
        /// <param name="_source">The source query.</param>
        /// <param name="iD">The value for ID.</param>
        /// <returns>An wrapper of <see cref="AuftraegeEmawNummern"/>.</returns>
        public static AuftraegeEmawNummernSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<AuftraegeEmawNummern> _source, int iD)
        {
            // An int "ID", written as a bare value.
            System.Collections.Generic.IDictionary<string, object> _keys = new System.Collections.Generic.Dictionary<string, object>
                {
                        { "ID", iD }
                };
            return new Raldero.connect.core.Clients.AuftraegeEmawNummernSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
}
