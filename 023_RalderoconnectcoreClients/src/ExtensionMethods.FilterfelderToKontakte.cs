/*
 * Turns an entity set query into a query aimed at one entity. Key values are serialized into a key
 * string, that string is appended to the set's path, and the result is wrapped in the matching
 * Single type bound to the source's DataServiceContext. Each entity type here gets an overload
 * taking a caller-built key dictionary, an overload taking typed key values, or both; the typed
 * ones fill a dictionary under fixed property names and then follow the dictionary path. The
 * CastTo methods start from a single-entity query of a base type and readdress the same entity as
 * a derived type. Apart from the context carried by the source, no state is shared and no call
 * order is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Client;
namespace Raldero.connect.core.Clients
{
    /// <summary>Provides a set of static methods for querying data from OData services.</summary>
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Single-key lookup: the id is boxed into a one-entry dictionary under the name ID,
        /// GetKeyString turns it into a key string, and GetKeyPath appends that string to the set's
        /// path; ByKey(7), for example, yields a FilterfelderTnSingle addressing the row whose ID
        /// is 7. FilterfelderTn has only this typed overload in this file.
        /// </summary>
        public static FilterfelderTnSingle ByKey(this DataServiceQuery<FilterfelderTn> _source, int iD)
        {
            // A fresh dictionary per call keeps calls independent; it exists only to feed the
            // serializer and is not kept after the call returns.
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            // The serializer and the new wrapper both receive _source.Context, so the key string
            // is built against that context and the result belongs to the same context as the
            // source; calling this on a null _source throws a NullReferenceException at the first
            // member access.
            return new FilterfelderTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// General form for FilterfelderUnterrichte: the caller's dictionary goes to the serializer
        /// as is, so its entry names and value types decide the key string, and nothing here checks
        /// them.
        /// </summary>
        public static FilterfelderUnterrichteSingle ByKey(this DataServiceQuery<FilterfelderUnterrichte> _source, IDictionary<String, Object> _keys)
        {
            return new FilterfelderUnterrichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Composite key: the entity is addressed by the pair of values; for instance (3, 9) stores
        /// FilterfeldID=3 and UnterrichtID=9 before serialization, and the same dictionary passed
        /// to the overload above gives the same path.
        /// </summary>
        public static FilterfelderUnterrichteSingle ByKey(this DataServiceQuery<FilterfelderUnterrichte> _source, int filterfeldID, int unterrichtID)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            // Both entries are written before serializing; a dictionary holding only one of them
            // would produce a key string naming just part of the composite key.
            _keys["FilterfeldID"] = filterfeldID;
            _keys["UnterrichtID"] = unterrichtID;
            return new FilterfelderUnterrichteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for FilterfelderVerträge; it and the int overload below end in the
        /// same GetKeyPath call, so ByKey(id) matches passing a dictionary that maps only ID to id.
        /// </summary>
        public static FilterfelderVerträgeSingle ByKey(this DataServiceQuery<FilterfelderVerträge> _source, IDictionary<String, Object> _keys)
        {
            return new FilterfelderVerträgeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for FilterfelderVerträge; the int is stored under ID, the same name used by
        /// the other single-key overloads in this file except GästeReg.
        /// </summary>
        public static FilterfelderVerträgeSingle ByKey(this DataServiceQuery<FilterfelderVerträge> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FilterfelderVerträgeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// For FilterfelderVorgänge, the typed overload below fills FilterfeldID and VorgangID, so
        /// a dictionary holding those two entries reproduces its result.
        /// </summary>
        public static FilterfelderVorgängeSingle ByKey(this DataServiceQuery<FilterfelderVorgänge> _source, IDictionary<String, Object> _keys)
        {
            return new FilterfelderVorgängeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Composite lookup by filter field and process ids; for example (1, 4) puts FilterfeldID=1
        /// and VorgangID=4 into the dictionary, which is then serialized and appended like the
        /// single-key case.
        /// </summary>
        public static FilterfelderVorgängeSingle ByKey(this DataServiceQuery<FilterfelderVorgänge> _source, int filterfeldID, int vorgangID)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["FilterfeldID"] = filterfeldID;
            _keys["VorgangID"] = vorgangID;
            return new FilterfelderVorgängeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// General form for FilterfelderVorgängeArbeitsschritte; the caller decides which key
        /// entries are present, and the dictionary reaches GetKeyString unchanged.
        /// </summary>
        public static FilterfelderVorgängeArbeitsschritteSingle ByKey(this DataServiceQuery<FilterfelderVorgängeArbeitsschritte> _source, IDictionary<String, Object> _keys)
        {
            return new FilterfelderVorgängeArbeitsschritteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Parameter order here is arbeitsschrittID first, then filterfeldID, unlike
        /// FilterfelderVorgänge above where the filter field comes first; because both parameters
        /// are int, swapped arguments still compile but name a different pair.
        /// </summary>
        public static FilterfelderVorgängeArbeitsschritteSingle ByKey(this DataServiceQuery<FilterfelderVorgängeArbeitsschritte> _source, int arbeitsschrittID, int filterfeldID)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ArbeitsschrittID"] = arbeitsschrittID;
            _keys["FilterfeldID"] = filterfeldID;
            return new FilterfelderVorgängeArbeitsschritteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for FirmenAbteilungen; useful when key values are already held by
        /// name, for example taken from another entity.
        /// </summary>
        public static FirmenAbteilungenSingle ByKey(this DataServiceQuery<FirmenAbteilungen> _source, IDictionary<String, Object> _keys)
        {
            return new FirmenAbteilungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for FirmenAbteilungen: the id becomes the single ID entry, and the result is
        /// built exactly as in the dictionary overload above.
        /// </summary>
        public static FirmenAbteilungenSingle ByKey(this DataServiceQuery<FirmenAbteilungen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FirmenAbteilungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for FirmenAdressen; the Single it returns is the same type that
        /// CastToFirmenAdressen below produces, so both paths lead to the same kind of wrapper.
        /// </summary>
        public static FirmenAdressenSingle ByKey(this DataServiceQuery<FirmenAdressen> _source, IDictionary<String, Object> _keys)
        {
            return new FirmenAdressenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for FirmenAdressen: it addresses the entity directly through this set by its
        /// ID, with no type cast segment.
        /// </summary>
        public static FirmenAdressenSingle ByKey(this DataServiceQuery<FirmenAdressen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FirmenAdressenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Starts from a single AdressenBase entity query and readdresses that same entity as
        /// FirmenAdressen; unlike ByKey, it uses no key, and the entity stays the one the source
        /// path already names.
        /// </summary>
        public static FirmenAdressenSingle CastToFirmenAdressen(this DataServiceQuerySingle<AdressenBase> _source)
        {
            // CastTo<FirmenAdressen> extends the source's single-entity path with a segment for
            // the derived type; the entity named by the source path stays the same.
            var query = _source.CastTo<FirmenAdressen>();
            // GetPath(null) reads the cast query's path with nothing further appended, and that
            // path becomes the new wrapper's path under the source's context.
            return new FirmenAdressenSingle(_source.Context, query.GetPath(null));
        }
        /// <summary>
        /// Dictionary overload for FirmenBase; a FirmenBaseSingle obtained here can be passed on to
        /// CastToInstitutionen or CastToKontakte, which both take a single-entity FirmenBase query.
        /// </summary>
        public static FirmenBaseSingle ByKey(this DataServiceQuery<FirmenBase> _source, IDictionary<String, Object> _keys)
        {
            return new FirmenBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for FirmenBase, keyed by ID; the returned wrapper is typed as the base type
        /// even when the addressed row belongs to a derived type.
        /// </summary>
        public static FirmenBaseSingle ByKey(this DataServiceQuery<FirmenBase> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FirmenBaseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Formulare; the entries are serialized by the source's context
        /// without any change by this method.
        /// </summary>
        public static FormulareSingle ByKey(this DataServiceQuery<Formulare> _source, IDictionary<String, Object> _keys)
        {
            return new FormulareSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Formulare: ByKey(12) stores ID=12 and addresses that form through the set
        /// the source query points at.
        /// </summary>
        public static FormulareSingle ByKey(this DataServiceQuery<Formulare> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FormulareSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Formularvorlagen, following the same key-string-and-path steps
        /// as the other dictionary overloads.
        /// </summary>
        public static FormularvorlagenSingle ByKey(this DataServiceQuery<Formularvorlagen> _source, IDictionary<String, Object> _keys)
        {
            return new FormularvorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Formularvorlagen, keyed by the int ID.
        /// </summary>
        public static FormularvorlagenSingle ByKey(this DataServiceQuery<Formularvorlagen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FormularvorlagenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Funktionen; the key string it yields depends only on the entries
        /// passed and on the source's context.
        /// </summary>
        public static FunktionenSingle ByKey(this DataServiceQuery<Funktionen> _source, IDictionary<String, Object> _keys)
        {
            return new FunktionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Funktionen; the single int goes into the ID entry before serialization.
        /// </summary>
        public static FunktionenSingle ByKey(this DataServiceQuery<Funktionen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new FunktionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for GästeReg; to match the typed overload below, the entry must be
        /// named Id in that casing.
        /// </summary>
        public static GästeRegSingle ByKey(this DataServiceQuery<GästeReg> _source, IDictionary<String, Object> _keys)
        {
            return new GästeRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// The key entry is written as Id, with a different casing from the ID used by the other
        /// single-key overloads here; the name is passed to the serializer exactly as written.
        /// </summary>
        public static GästeRegSingle ByKey(this DataServiceQuery<GästeReg> _source, int id)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["Id"] = id;
            return new GästeRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Geldtransferlisten; the related Buchungen, Felder, Profile,
        /// Spalteneinstellungen and Werte sets below follow the same pattern, each keyed by its own
        /// ID.
        /// </summary>
        public static GeldtransferlistenSingle ByKey(this DataServiceQuery<Geldtransferlisten> _source, IDictionary<String, Object> _keys)
        {
            return new GeldtransferlistenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Geldtransferlisten; ByKey(5) addresses the list whose ID is 5 in the set
        /// the source query points at.
        /// </summary>
        public static GeldtransferlistenSingle ByKey(this DataServiceQuery<Geldtransferlisten> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeldtransferlistenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for GeldtransferlistenBuchungen; it addresses a row of its own set
        /// by key, independent of any Geldtransferlisten entity.
        /// </summary>
        public static GeldtransferlistenBuchungenSingle ByKey(this DataServiceQuery<GeldtransferlistenBuchungen> _source, IDictionary<String, Object> _keys)
        {
            return new GeldtransferlistenBuchungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for GeldtransferlistenBuchungen, keyed by its own int ID rather than a
        /// composite with the list id.
        /// </summary>
        public static GeldtransferlistenBuchungenSingle ByKey(this DataServiceQuery<GeldtransferlistenBuchungen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeldtransferlistenBuchungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for GeldtransferlistenFelder.
        /// </summary>
        public static GeldtransferlistenFelderSingle ByKey(this DataServiceQuery<GeldtransferlistenFelder> _source, IDictionary<String, Object> _keys)
        {
            return new GeldtransferlistenFelderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for GeldtransferlistenFelder; the id goes into the ID entry, then the path is
        /// built the same way.
        /// </summary>
        public static GeldtransferlistenFelderSingle ByKey(this DataServiceQuery<GeldtransferlistenFelder> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeldtransferlistenFelderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for GeldtransferlistenProfile.
        /// </summary>
        public static GeldtransferlistenProfileSingle ByKey(this DataServiceQuery<GeldtransferlistenProfile> _source, IDictionary<String, Object> _keys)
        {
            return new GeldtransferlistenProfileSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for GeldtransferlistenProfile, keyed by ID.
        /// </summary>
        public static GeldtransferlistenProfileSingle ByKey(this DataServiceQuery<GeldtransferlistenProfile> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeldtransferlistenProfileSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for GeldtransferlistenSpalteneinstellungen; the wrapper type name
        /// follows the set name with the Single suffix, as throughout this file.
        /// </summary>
        public static GeldtransferlistenSpalteneinstellungenSingle ByKey(this DataServiceQuery<GeldtransferlistenSpalteneinstellungen> _source, IDictionary<String, Object> _keys)
        {
            return new GeldtransferlistenSpalteneinstellungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for GeldtransferlistenSpalteneinstellungen, keyed by the int ID.
        /// </summary>
        public static GeldtransferlistenSpalteneinstellungenSingle ByKey(this DataServiceQuery<GeldtransferlistenSpalteneinstellungen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeldtransferlistenSpalteneinstellungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for GeldtransferlistenWerte.
        /// </summary>
        public static GeldtransferlistenWerteSingle ByKey(this DataServiceQuery<GeldtransferlistenWerte> _source, IDictionary<String, Object> _keys)
        {
            return new GeldtransferlistenWerteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for GeldtransferlistenWerte; the result is tied to the same context as the
        /// source query.
        /// </summary>
        public static GeldtransferlistenWerteSingle ByKey(this DataServiceQuery<GeldtransferlistenWerte> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeldtransferlistenWerteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Geräte; the umlaut in the type name is only part of the C#
        /// identifier, and the key names in the dictionary are whatever the caller supplies.
        /// </summary>
        public static GeräteSingle ByKey(this DataServiceQuery<Geräte> _source, IDictionary<String, Object> _keys)
        {
            return new GeräteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Geräte, keyed by ID.
        /// </summary>
        public static GeräteSingle ByKey(this DataServiceQuery<Geräte> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new GeräteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Haushalt.
        /// </summary>
        public static HaushaltSingle ByKey(this DataServiceQuery<Haushalt> _source, IDictionary<String, Object> _keys)
        {
            return new HaushaltSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Haushalt; ByKey(2024) would store ID=2024 and address that row, the
        /// number being only an example.
        /// </summary>
        public static HaushaltSingle ByKey(this DataServiceQuery<Haushalt> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new HaushaltSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for HaushaltPositionen, which has its own single ID key rather than
        /// a composite with the Haushalt id.
        /// </summary>
        public static HaushaltPositionenSingle ByKey(this DataServiceQuery<HaushaltPositionen> _source, IDictionary<String, Object> _keys)
        {
            return new HaushaltPositionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for HaushaltPositionen, keyed by ID.
        /// </summary>
        public static HaushaltPositionenSingle ByKey(this DataServiceQuery<HaushaltPositionen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new HaushaltPositionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Institutionen; addressing through this set is an alternative to
        /// starting from FirmenBase and calling CastToInstitutionen.
        /// </summary>
        public static InstitutionenSingle ByKey(this DataServiceQuery<Institutionen> _source, IDictionary<String, Object> _keys)
        {
            return new InstitutionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Institutionen, keyed by ID.
        /// </summary>
        public static InstitutionenSingle ByKey(this DataServiceQuery<Institutionen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new InstitutionenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Narrows a single FirmenBase entity query to Institutionen by extending its path with a
        /// type segment; the key already in the source path is kept, so no id is passed here.
        /// </summary>
        public static InstitutionenSingle CastToInstitutionen(this DataServiceQuerySingle<FirmenBase> _source)
        {
            // The cast query is only used to read its path; the wrapper below is built from that
            // path and the source's context.
            var query = _source.CastTo<Institutionen>();
            return new InstitutionenSingle(_source.Context, query.GetPath(null));
        }
        /// <summary>
        /// Dictionary overload for InstitutionenAnsprechpartner.
        /// </summary>
        public static InstitutionenAnsprechpartnerSingle ByKey(this DataServiceQuery<InstitutionenAnsprechpartner> _source, IDictionary<String, Object> _keys)
        {
            return new InstitutionenAnsprechpartnerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for InstitutionenAnsprechpartner, keyed by ID.
        /// </summary>
        public static InstitutionenAnsprechpartnerSingle ByKey(this DataServiceQuery<InstitutionenAnsprechpartner> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new InstitutionenAnsprechpartnerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Narrows a single PersonenBase entity query to InstitutionenAnsprechpartner;
        /// CastToKontakteAnsprechpartner below starts from the same base type and differs only in
        /// the target type.
        /// </summary>
        public static InstitutionenAnsprechpartnerSingle CastToInstitutionenAnsprechpartner(this DataServiceQuerySingle<PersonenBase> _source)
        {
            // CastTo extends the source path with a segment for InstitutionenAnsprechpartner, and
            // GetPath(null) on the next line returns it unchanged for the new wrapper.
            var query = _source.CastTo<InstitutionenAnsprechpartner>();
            return new InstitutionenAnsprechpartnerSingle(_source.Context, query.GetPath(null));
        }
        /// <summary>
        /// Dictionary overload for Institutionsarten.
        /// </summary>
        public static InstitutionsartenSingle ByKey(this DataServiceQuery<Institutionsarten> _source, IDictionary<String, Object> _keys)
        {
            return new InstitutionsartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Institutionsarten, keyed by ID.
        /// </summary>
        public static InstitutionsartenSingle ByKey(this DataServiceQuery<Institutionsarten> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new InstitutionsartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Jobnetzwerk.
        /// </summary>
        public static JobnetzwerkSingle ByKey(this DataServiceQuery<Jobnetzwerk> _source, IDictionary<String, Object> _keys)
        {
            return new JobnetzwerkSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Jobnetzwerk, keyed by ID.
        /// </summary>
        public static JobnetzwerkSingle ByKey(this DataServiceQuery<Jobnetzwerk> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new JobnetzwerkSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for JobnetzwerkLog, addressed by its own key like the other sets
        /// here.
        /// </summary>
        public static JobnetzwerkLogSingle ByKey(this DataServiceQuery<JobnetzwerkLog> _source, IDictionary<String, Object> _keys)
        {
            return new JobnetzwerkLogSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for JobnetzwerkLog, keyed by ID.
        /// </summary>
        public static JobnetzwerkLogSingle ByKey(this DataServiceQuery<JobnetzwerkLog> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new JobnetzwerkLogSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for KbDokumente.
        /// </summary>
        public static KbDokumenteSingle ByKey(this DataServiceQuery<KbDokumente> _source, IDictionary<String, Object> _keys)
        {
            return new KbDokumenteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for KbDokumente, keyed by ID; KbDokumenteVorgänge below instead uses a
        /// composite key that includes a KbDokumentID.
        /// </summary>
        public static KbDokumenteSingle ByKey(this DataServiceQuery<KbDokumente> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KbDokumenteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for KbDokumenteArtikel.
        /// </summary>
        public static KbDokumenteArtikelSingle ByKey(this DataServiceQuery<KbDokumenteArtikel> _source, IDictionary<String, Object> _keys)
        {
            return new KbDokumenteArtikelSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for KbDokumenteArtikel, keyed by its own ID.
        /// </summary>
        public static KbDokumenteArtikelSingle ByKey(this DataServiceQuery<KbDokumenteArtikel> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KbDokumenteArtikelSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for KbDokumenteHistorie.
        /// </summary>
        public static KbDokumenteHistorieSingle ByKey(this DataServiceQuery<KbDokumenteHistorie> _source, IDictionary<String, Object> _keys)
        {
            return new KbDokumenteHistorieSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for KbDokumenteHistorie, keyed by ID.
        /// </summary>
        public static KbDokumenteHistorieSingle ByKey(this DataServiceQuery<KbDokumenteHistorie> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KbDokumenteHistorieSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for KbDokumenteVorgänge; a dictionary holding KbDokumentID and
        /// VorgangID matches the typed overload below.
        /// </summary>
        public static KbDokumenteVorgängeSingle ByKey(this DataServiceQuery<KbDokumenteVorgänge> _source, IDictionary<String, Object> _keys)
        {
            return new KbDokumenteVorgängeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Composite lookup by document and process: for example (10, 4) stores KbDokumentID=10 and
        /// VorgangID=4, and only the pair identifies the row.
        /// </summary>
        public static KbDokumenteVorgängeSingle ByKey(this DataServiceQuery<KbDokumenteVorgänge> _source, int kbDokumentID, int vorgangID)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["KbDokumentID"] = kbDokumentID;
            _keys["VorgangID"] = vorgangID;
            return new KbDokumenteVorgängeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Kompetenzen.
        /// </summary>
        public static KompetenzenSingle ByKey(this DataServiceQuery<Kompetenzen> _source, IDictionary<String, Object> _keys)
        {
            return new KompetenzenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Kompetenzen, keyed by ID.
        /// </summary>
        public static KompetenzenSingle ByKey(this DataServiceQuery<Kompetenzen> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KompetenzenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Dictionary overload for Kontakte; CastToKontakte below reaches the same kind of wrapper
        /// from a FirmenBase entity query instead of a key.
        /// </summary>
        public static KontakteSingle ByKey(this DataServiceQuery<Kontakte> _source, IDictionary<String, Object> _keys)
        {
            return new KontakteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Kontakte, keyed by ID.
        /// </summary>
        public static KontakteSingle ByKey(this DataServiceQuery<Kontakte> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KontakteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Narrows a single FirmenBase entity query to Kontakte, the second derived type reachable
        /// from FirmenBase in this file alongside Institutionen.
        /// </summary>
        public static KontakteSingle CastToKontakte(this DataServiceQuerySingle<FirmenBase> _source)
        {
            // The type segment added by CastTo<Kontakte> follows the source's key segment, so the
            // path still names the entity the source selected.
            var query = _source.CastTo<Kontakte>();
            return new KontakteSingle(_source.Context, query.GetPath(null));
        }
        /// <summary>
        /// Dictionary overload for KontakteAnsprechpartner.
        /// </summary>
        public static KontakteAnsprechpartnerSingle ByKey(this DataServiceQuery<KontakteAnsprechpartner> _source, IDictionary<String, Object> _keys)
        {
            return new KontakteAnsprechpartnerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for KontakteAnsprechpartner, keyed by ID.
        /// </summary>
        public static KontakteAnsprechpartnerSingle ByKey(this DataServiceQuery<KontakteAnsprechpartner> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KontakteAnsprechpartnerSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Narrows a single PersonenBase entity query to KontakteAnsprechpartner; the same source
        /// can be narrowed with CastToInstitutionenAnsprechpartner instead, giving a path with a
        /// different type segment.
        /// </summary>
        public static KontakteAnsprechpartnerSingle CastToKontakteAnsprechpartner(this DataServiceQuerySingle<PersonenBase> _source)
        {
            var query = _source.CastTo<KontakteAnsprechpartner>();
            return new KontakteAnsprechpartnerSingle(_source.Context, query.GetPath(null));
        }
        /// <summary>
        /// Dictionary overload for Kontaktefilter.
        /// </summary>
        public static KontaktefilterSingle ByKey(this DataServiceQuery<Kontaktefilter> _source, IDictionary<String, Object> _keys)
        {
            return new KontaktefilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for Kontaktefilter, keyed by ID.
        /// </summary>
        public static KontaktefilterSingle ByKey(this DataServiceQuery<Kontaktefilter> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KontaktefilterSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Narrows a single FilterCategoriesBase entity query to Kontaktefilter, following the same
        /// CastTo then GetPath(null) steps as the other cast methods.
        /// </summary>
        public static KontaktefilterSingle CastToKontaktefilter(this DataServiceQuerySingle<FilterCategoriesBase> _source)
        {
            var query = _source.CastTo<Kontaktefilter>();
            return new KontaktefilterSingle(_source.Context, query.GetPath(null));
        }
        /// <summary>
        /// Dictionary overload for KontaktefilterReg; unlike Kontaktefilter, it has no cast method
        /// in this file, only key lookups.
        /// </summary>
        public static KontaktefilterRegSingle ByKey(this DataServiceQuery<KontaktefilterReg> _source, IDictionary<String, Object> _keys)
        {
            return new KontaktefilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// Typed form for KontaktefilterReg, keyed by ID.
        /// </summary>
        public static KontaktefilterRegSingle ByKey(this DataServiceQuery<KontaktefilterReg> _source, int iD)
        {
            IDictionary<String, Object> _keys = new Dictionary<string, object>();
            _keys["ID"] = iD;
            return new KontaktefilterRegSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// KontakteGesprächsnotizen has only the dictionary overload in this file, so callers
        /// supply the key entries by name themselves.
        /// </summary>
        public static KontakteGesprächsnotizenSingle ByKey(this DataServiceQuery<KontakteGesprächsnotizen> _source, IDictionary<String, Object> _keys)
        {
            return new KontakteGesprächsnotizenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
    }
}
