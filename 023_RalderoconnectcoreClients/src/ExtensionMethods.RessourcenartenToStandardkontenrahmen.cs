/*
 * Turns an OData entity-set query into a typed handle for one entity addressed by its key, and
 * narrows a few single-entity queries to a named type. Each ByKey comes as a pair: one overload
 * takes a caller-built name/value dictionary, and the other takes one typed key value, wraps it in
 * a one-entry dictionary under a fixed property name and then does the same work. Both hand the
 * dictionary and the query's Context to Serializer.GetKeyString, pass the resulting key string to
 * the query's GetKeyPath, and build the matching Single type from that context and path. The
 * CastTo methods instead call the library's CastTo on a single-entity query and read its path back
 * with GetPath(null). The class holds no fields, so no state is kept between calls, and each
 * method works only from its arguments.
 */
using System.Collections.Generic;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Caller-built key form: the caller supplies both names and values, so this form also
        /// covers keys made of several properties. The dictionary reaches Serializer.GetKeyString
        /// as given. Nothing here checks that its names match the entity's key or that it has any
        /// entries. An IDictionary cannot hold the same name twice, so duplicate key names cannot
        /// arise.
        /// </summary>
        public static RessourcenartenSingle ByKey(this DataServiceQuery<Ressourcenarten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            // Arguments are evaluated left to right, so a null _source fails on _source.Context
            // with a NullReferenceException before any key is formatted. The key string is
            // formatted with the same context that owns the query. GetKeyPath then joins it to the
            // set's path, and the Single is built from that path together with the context.
            return new RessourcenartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Single-value form for an entity whose key is one property. Example: ByKey(7) builds the
        /// one-entry dictionary {"ID": 7} and then runs the same three steps as the dictionary
        /// overload, so both overloads give the same path for that value.
        /// </summary>
        public static RessourcenartenSingle ByKey(this DataServiceQuery<Ressourcenarten> _source, int iD)
        {
            // The key name is a fixed string literal and is not read from the entity type, so a
            // renamed key property is not picked up here.
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            // The int is boxed into the dictionary, and that boxed value, with its int type, is
            // what Serializer.GetKeyString receives when it writes the key.
            return new RessourcenartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// RessourcenVerfügbarkeiten follows the same two-overload pattern. C# picks the overload
        /// at compile time from the element type of _source, so a query over one set cannot reach
        /// another set's ByKey.
        /// </summary>
        public static RessourcenVerfügbarkeitenSingle ByKey(this DataServiceQuery<RessourcenVerfügbarkeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new RessourcenVerfügbarkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Example: ByKey(3) on a RessourcenVerfügbarkeiten query builds {"ID": 3}. The result is
        /// typed as RessourcenVerfügbarkeitenSingle rather than as a general single-entity query.
        /// </summary>
        public static RessourcenVerfügbarkeitenSingle ByKey(this DataServiceQuery<RessourcenVerfügbarkeiten> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new RessourcenVerfügbarkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static RessourcenZuweisungSingle ByKey(this DataServiceQuery<RessourcenZuweisung> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new RessourcenZuweisungSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The key property name and the parameter type are the only things that differ between
        /// these int overloads. The rest of each body is identical, so any change to how keys are
        /// built has to be repeated in every method of the class.
        /// </summary>
        public static RessourcenZuweisungSingle ByKey(this DataServiceQuery<RessourcenZuweisung> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new RessourcenZuweisungSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// RibbonConfiguration is also keyed by ID. For a one-property key, the dictionary form
        /// adds only the ability to choose the key name at run time instead of using the fixed
        /// literal.
        /// </summary>
        public static RibbonConfigurationSingle ByKey(this DataServiceQuery<RibbonConfiguration> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new RibbonConfigurationSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static RibbonConfigurationSingle ByKey(this DataServiceQuery<RibbonConfiguration> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new RibbonConfigurationSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Saisonzeiten keeps the same shape: the key string is built first, then the path, then
        /// the typed Single.
        /// </summary>
        public static SaisonzeitenSingle ByKey(this DataServiceQuery<Saisonzeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SaisonzeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SaisonzeitenSingle ByKey(this DataServiceQuery<Saisonzeiten> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SaisonzeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// SchedulerAppointmentParticipants is keyed by ID. The two Scheduler types that follow use
        /// UniqueID instead.
        /// </summary>
        public static SchedulerAppointmentParticipantsSingle ByKey(this DataServiceQuery<SchedulerAppointmentParticipants> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchedulerAppointmentParticipantsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SchedulerAppointmentParticipantsSingle ByKey(this DataServiceQuery<SchedulerAppointmentParticipants> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SchedulerAppointmentParticipantsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SchedulerAppointmentsSingle ByKey(this DataServiceQuery<SchedulerAppointments> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchedulerAppointmentsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The key name here is UniqueID, not ID. Example: ByKey(15) builds {"UniqueID": 15}. A
        /// caller who passes {"ID": 15} to the dictionary overload gets a different key string from
        /// the one this method builds.
        /// </summary>
        public static SchedulerAppointmentsSingle ByKey(this DataServiceQuery<SchedulerAppointments> _source, int uniqueID)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "UniqueID", uniqueID }
            };
            return new SchedulerAppointmentsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SchedulerResourcesSingle ByKey(this DataServiceQuery<SchedulerResources> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchedulerResourcesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// SchedulerResources shares the UniqueID key name with SchedulerAppointments, and its int
        /// argument is stored under that name in the same way.
        /// </summary>
        public static SchedulerResourcesSingle ByKey(this DataServiceQuery<SchedulerResources> _source, int uniqueID)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "UniqueID", uniqueID }
            };
            return new SchedulerResourcesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Schulabschluesse goes back to the ID key name used by most of the class.
        /// </summary>
        public static SchulabschluesseSingle ByKey(this DataServiceQuery<Schulabschluesse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchulabschluesseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SchulabschluesseSingle ByKey(this DataServiceQuery<Schulabschluesse> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SchulabschluesseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SchuldatenSingle ByKey(this DataServiceQuery<Schuldaten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchuldatenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Schuldaten is keyed by TeilnehmerID, while SchuldatenBase and the three types after it
        /// use ID. Example: ByKey(5) on a Schuldaten query gives {"TeilnehmerID": 5}, and ByKey(5)
        /// on a SchuldatenBase query gives {"ID": 5}, so the same number produces different key
        /// strings for the two sets.
        /// </summary>
        public static SchuldatenSingle ByKey(this DataServiceQuery<Schuldaten> _source, int teilnehmerID)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "TeilnehmerID", teilnehmerID }
            };
            return new SchuldatenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SchuldatenBaseSingle ByKey(this DataServiceQuery<SchuldatenBase> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchuldatenBaseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The CastTo methods below take a DataServiceQuerySingle over SchuldatenBase as their
        /// source and narrow it to one of three named types.
        /// </summary>
        public static SchuldatenBaseSingle ByKey(this DataServiceQuery<SchuldatenBase> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SchuldatenBaseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SchuldatenAkademischSingle ByKey(this DataServiceQuery<SchuldatenAkademisch> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchuldatenAkademischSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// SchuldatenAkademisch can also be addressed directly, through a query whose element type
        /// is already SchuldatenAkademisch, without a cast.
        /// </summary>
        public static SchuldatenAkademischSingle ByKey(this DataServiceQuery<SchuldatenAkademisch> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SchuldatenAkademischSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single SchuldatenBase query to SchuldatenAkademisch. CastTo builds a query
        /// over the source's path with a type-cast segment added. GetPath(null) reads that path
        /// back, and the typed Single is built from it.
        /// </summary>
        public static SchuldatenAkademischSingle CastToSchuldatenAkademisch(this DataServiceQuerySingle<SchuldatenBase> _source)
        {
            // The cast acts only on the query's path. This method does not look at the actual type
            // of the stored entity.
            DataServiceQuerySingle<SchuldatenAkademisch> single = _source.CastTo<SchuldatenAkademisch>();
            // Passing null to GetPath adds no further segment, so the path is exactly the cast
            // query's path. The new Single takes the context of _source and therefore shares that
            // DataServiceContext.
            return new SchuldatenAkademischSingle(_source.Context, single.GetPath(null));
        }
        
        public static SchuldatenAllgemeinSingle ByKey(this DataServiceQuery<SchuldatenAllgemein> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchuldatenAllgemeinSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SchuldatenAllgemeinSingle ByKey(this DataServiceQuery<SchuldatenAllgemein> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SchuldatenAllgemeinSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Same narrowing as the method above, this time to SchuldatenAllgemein. The three CastTo
        /// methods for SchuldatenBase differ only in the target type argument and the Single class
        /// they construct.
        /// </summary>
        public static SchuldatenAllgemeinSingle CastToSchuldatenAllgemein(this DataServiceQuerySingle<SchuldatenBase> _source)
        {
            DataServiceQuerySingle<SchuldatenAllgemein> single = _source.CastTo<SchuldatenAllgemein>();
            return new SchuldatenAllgemeinSingle(_source.Context, single.GetPath(null));
        }
        
        public static SchuldatenBeruflichSingle ByKey(this DataServiceQuery<SchuldatenBeruflich> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SchuldatenBeruflichSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SchuldatenBeruflichSingle ByKey(this DataServiceQuery<SchuldatenBeruflich> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SchuldatenBeruflichSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Example: a single SchuldatenBase query for ID 5, passed here, yields a
        /// SchuldatenBeruflichSingle whose path is that entity's path followed by the
        /// SchuldatenBeruflich type cast.
        /// </summary>
        public static SchuldatenBeruflichSingle CastToSchuldatenBeruflich(this DataServiceQuerySingle<SchuldatenBase> _source)
        {
            DataServiceQuerySingle<SchuldatenBeruflich> single = _source.CastTo<SchuldatenBeruflich>();
            return new SchuldatenBeruflichSingle(_source.Context, single.GetPath(null));
        }
        
        /// <summary>
        /// Sendeaufträge and SendeaufträgePositionen each take an int ID of their own. The key
        /// contains only that one value.
        /// </summary>
        public static SendeaufträgeSingle ByKey(this DataServiceQuery<Sendeaufträge> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SendeaufträgeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SendeaufträgeSingle ByKey(this DataServiceQuery<Sendeaufträge> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SendeaufträgeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SendeaufträgePositionenSingle ByKey(this DataServiceQuery<SendeaufträgePositionen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SendeaufträgePositionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SendeaufträgePositionenSingle ByKey(this DataServiceQuery<SendeaufträgePositionen> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SendeaufträgePositionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static ServerLogSingle ByKey(this DataServiceQuery<ServerLog> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ServerLogSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// ServerLog takes a long, and its key name is spelled Id rather than ID. The literal is
        /// passed through unchanged, so exactly this capitalisation reaches the key string. A value
        /// above the int range, such as 4000000000, can only be passed through an overload typed
        /// like this one.
        /// </summary>
        public static ServerLogSingle ByKey(this DataServiceQuery<ServerLog> _source, long id)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "Id", id }
            };
            return new ServerLogSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SessionsSingle ByKey(this DataServiceQuery<Sessions> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SessionsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Sessions uses the int ID form. Because the parameter is a value type, the int overload
        /// cannot receive null, so a null key value could only come in through a dictionary.
        /// </summary>
        public static SessionsSingle ByKey(this DataServiceQuery<Sessions> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SessionsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static ShopCartContentSingle ByKey(this DataServiceQuery<ShopCartContent> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ShopCartContentSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// The four Shop types from here on share the int ID pattern. Each is addressed by its own
        /// ID alone, and its key refers to no other entity.
        /// </summary>
        public static ShopCartContentSingle ByKey(this DataServiceQuery<ShopCartContent> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new ShopCartContentSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static ShopCartsSingle ByKey(this DataServiceQuery<ShopCarts> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ShopCartsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static ShopCartsSingle ByKey(this DataServiceQuery<ShopCarts> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new ShopCartsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static ShopOrderPositionsSingle ByKey(this DataServiceQuery<ShopOrderPositions> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ShopOrderPositionsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static ShopOrderPositionsSingle ByKey(this DataServiceQuery<ShopOrderPositions> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new ShopOrderPositionsSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static ShopOrdersSingle ByKey(this DataServiceQuery<ShopOrders> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new ShopOrdersSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static ShopOrdersSingle ByKey(this DataServiceQuery<ShopOrders> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new ShopOrdersSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Sozialanalyseprofile and its Bereiche and Indikatoren sets take int IDs, while the two
        /// SozialanalyseTn types further down take long.
        /// </summary>
        public static SozialanalyseprofileSingle ByKey(this DataServiceQuery<Sozialanalyseprofile> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SozialanalyseprofileSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SozialanalyseprofileSingle ByKey(this DataServiceQuery<Sozialanalyseprofile> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SozialanalyseprofileSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SozialanalyseprofileBereicheSingle ByKey(this DataServiceQuery<SozialanalyseprofileBereiche> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SozialanalyseprofileBereicheSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SozialanalyseprofileBereicheSingle ByKey(this DataServiceQuery<SozialanalyseprofileBereiche> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SozialanalyseprofileBereicheSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SozialanalyseprofileIndikatorenSingle ByKey(this DataServiceQuery<SozialanalyseprofileIndikatoren> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SozialanalyseprofileIndikatorenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SozialanalyseprofileIndikatorenSingle ByKey(this DataServiceQuery<SozialanalyseprofileIndikatoren> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SozialanalyseprofileIndikatorenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SozialanalyseTnProfileSingle ByKey(this DataServiceQuery<SozialanalyseTnProfile> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SozialanalyseTnProfileSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Long key. Example: ByKey(12) with an int argument still compiles, because C# widens int
        /// to long. It builds {"ID": 12L}, so the serializer receives a boxed long rather than an
        /// int.
        /// </summary>
        public static SozialanalyseTnProfileSingle ByKey(this DataServiceQuery<SozialanalyseTnProfile> _source, long iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SozialanalyseTnProfileSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Narrows a single-entity query over EntryBase, not SchuldatenBase, to
        /// SozialanalyseTnProfile. The steps match the casts above: CastTo, then GetPath(null),
        /// then the typed Single on the source's context.
        /// </summary>
        public static SozialanalyseTnProfileSingle CastToSozialanalyseTnProfile(this DataServiceQuerySingle<EntryBase> _source)
        {
            DataServiceQuerySingle<SozialanalyseTnProfile> single = _source.CastTo<SozialanalyseTnProfile>();
            return new SozialanalyseTnProfileSingle(_source.Context, single.GetPath(null));
        }
        
        public static SozialanalyseTnProfileAntwortenSingle ByKey(this DataServiceQuery<SozialanalyseTnProfileAntworten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SozialanalyseTnProfileAntwortenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// SozialanalyseTnProfileAntworten is also keyed by a long ID. An int argument widens in
        /// the same way as in the profile overload above.
        /// </summary>
        public static SozialanalyseTnProfileAntwortenSingle ByKey(this DataServiceQuery<SozialanalyseTnProfileAntworten> _source, long iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SozialanalyseTnProfileAntwortenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// A second cast from EntryBase. Both casts share that source type, so only the method name
        /// chooses the target. Calling the other one also compiles and puts the other type name
        /// into the path.
        /// </summary>
        public static SozialanalyseTnProfileAntwortenSingle CastToSozialanalyseTnProfileAntworten(this DataServiceQuerySingle<EntryBase> _source)
        {
            DataServiceQuerySingle<SozialanalyseTnProfileAntworten> single = _source.CastTo<SozialanalyseTnProfileAntworten>();
            return new SozialanalyseTnProfileAntwortenSingle(_source.Context, single.GetPath(null));
        }
        
        /// <summary>
        /// Sportarten goes back to the plain int ID pair.
        /// </summary>
        public static SportartenSingle ByKey(this DataServiceQuery<Sportarten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SportartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SportartenSingle ByKey(this DataServiceQuery<Sportarten> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SportartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// Sprachen and Sprachkenntnisse are separate sets, each keyed by its own int ID. The same
        /// number passed to both addresses two different entities, because each path starts from
        /// its own source query.
        /// </summary>
        public static SprachenSingle ByKey(this DataServiceQuery<Sprachen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SprachenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SprachenSingle ByKey(this DataServiceQuery<Sprachen> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SprachenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static SprachkenntnisseSingle ByKey(this DataServiceQuery<Sprachkenntnisse> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new SprachkenntnisseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static SprachkenntnisseSingle ByKey(this DataServiceQuery<Sprachkenntnisse> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new SprachkenntnisseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static StaatsangehörigkeitenSingle ByKey(this DataServiceQuery<Staatsangehörigkeiten> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new StaatsangehörigkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Staatsangehörigkeiten uses the same int ID form, with no cast method for this type.
        /// </summary>
        public static StaatsangehörigkeitenSingle ByKey(this DataServiceQuery<Staatsangehörigkeiten> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new StaatsangehörigkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        /// <summary>
        /// The four Standardkontenrahmen sets that close the class each take an int ID. None of
        /// them has a CastTo method, so each is reached only by key through its own query.
        /// </summary>
        public static StandardkontenrahmenSingle ByKey(this DataServiceQuery<Standardkontenrahmen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new StandardkontenrahmenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static StandardkontenrahmenSingle ByKey(this DataServiceQuery<Standardkontenrahmen> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new StandardkontenrahmenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static StandardkontenrahmenBWASingle ByKey(this DataServiceQuery<StandardkontenrahmenBWA> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new StandardkontenrahmenBWASingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// Example: ByKey(2) on a StandardkontenrahmenBWA query builds {"ID": 2}. The same 2 on a
        /// StandardkontenrahmenBWAEintraege query addresses a different set, because the path comes
        /// from the source query and not from the key.
        /// </summary>
        public static StandardkontenrahmenBWASingle ByKey(this DataServiceQuery<StandardkontenrahmenBWA> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new StandardkontenrahmenBWASingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static StandardkontenrahmenBWAEintraegeSingle ByKey(this DataServiceQuery<StandardkontenrahmenBWAEintraege> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new StandardkontenrahmenBWAEintraegeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        public static StandardkontenrahmenBWAEintraegeSingle ByKey(this DataServiceQuery<StandardkontenrahmenBWAEintraege> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new StandardkontenrahmenBWAEintraegeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
        
        public static StandardkontenrahmenFunktionenSingle ByKey(this DataServiceQuery<StandardkontenrahmenFunktionen> _source, System.Collections.Generic.IDictionary<string, object> _keys)
        {
            return new StandardkontenrahmenFunktionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        
        /// <summary>
        /// StandardkontenrahmenFunktionen is built the same way as the other sets. A further keyed
        /// type would need both overloads, its own key name literal and a parameter type that
        /// matches its key.
        /// </summary>
        public static StandardkontenrahmenFunktionenSingle ByKey(this DataServiceQuery<StandardkontenrahmenFunktionen> _source, int iD)
        {
            IDictionary<string, object> keys = new Dictionary<string, object>
            {
                { "ID", iD }
            };
            return new StandardkontenrahmenFunktionenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, keys)));
        }
    }
}
