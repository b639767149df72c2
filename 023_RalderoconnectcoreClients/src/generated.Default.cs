namespace Raldero.connect.core.Clients {
    using System.Collections.Generic;
    using Microsoft.OData.Client;
    using Microsoft.OData;
    
    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BerufsdatenPraktikaSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsdatenPraktikaSingle in the schema.
        /// </summary>
        public static BerufsdatenPraktikaSingle ByKey(this DataServiceQuery<BerufsdatenPraktika> _source, IDictionary<string, object> _keys) {
            // This overload passes the caller's dictionary straight to the serializer, with no
            // check of names, count or value types. The caller must match the schema key exactly.
            // For this set that is a single "ID" with an int value, as in the typed overload
            // below.
            return new BerufsdatenPraktikaSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsdatenPraktikaSingle in the schema.
        /// </summary>
        public static BerufsdatenPraktikaSingle ByKey(this DataServiceQuery<BerufsdatenPraktika> _source, int iD) {
            // A fresh dictionary is built on every call, so the caller's inputs are never shared
            // or mutated between lookups.
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // The name "ID" must equal the schema key property. The int is boxed as Int32, which
            // the serializer writes as a bare number; an id of 15 gives the segment (15).
            _keys.Add("ID", iD);
            // GetKeyPath appends the key segment to the set's path, for example
            // BerufsdatenPraktika(15). The request is sent only when the returned object is
            // executed or enumerated, so a missing record surfaces then, not here.
            return new BerufsdatenPraktikaSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BerufsdatenQualifikationenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsdatenQualifikationenSingle in the schema.
        /// </summary>
        public static BerufsdatenQualifikationenSingle ByKey(this DataServiceQuery<BerufsdatenQualifikationen> _source, IDictionary<string, object> _keys) {
            // Same contract as the other dictionary overloads: the caller supplies the "ID" key
            // with an int value, and nothing is validated before the path is built.
            return new BerufsdatenQualifikationenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsdatenQualifikationenSingle in the schema.
        /// </summary>
        public static BerufsdatenQualifikationenSingle ByKey(this DataServiceQuery<BerufsdatenQualifikationen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // The key name "ID" must match the schema key for this set exactly.
            _keys.Add("ID", iD);
            return new BerufsdatenQualifikationenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BerufsdatenWerdegangSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsdatenWerdegangSingle in the schema.
        /// </summary>
        public static BerufsdatenWerdegangSingle ByKey(this DataServiceQuery<BerufsdatenWerdegang> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single "ID" key as an int for this set.
            return new BerufsdatenWerdegangSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsdatenWerdegangSingle in the schema.
        /// </summary>
        public static BerufsdatenWerdegangSingle ByKey(this DataServiceQuery<BerufsdatenWerdegang> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // Using "ID" with an int keeps this lookup consistent with the dictionary overload
            // above.
            _keys.Add("ID", iD);
            return new BerufsdatenWerdegangSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BerufsfelderSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsfelderSingle in the schema.
        /// </summary>
        public static BerufsfelderSingle ByKey(this DataServiceQuery<Berufsfelder> _source, IDictionary<string, object> _keys) {
            // The dictionary is formatted as given. A wrong name or value type builds a path the
            // service rejects only when the query runs.
            return new BerufsfelderSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BerufsfelderSingle in the schema.
        /// </summary>
        public static BerufsfelderSingle ByKey(this DataServiceQuery<Berufsfelder> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BerufsfelderSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BetriebeSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BetriebeSingle in the schema.
        /// </summary>
        public static BetriebeSingle ByKey(this DataServiceQuery<Betriebe> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key for this set.
            return new BetriebeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BetriebeSingle in the schema.
        /// </summary>
        public static BetriebeSingle ByKey(this DataServiceQuery<Betriebe> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // The int ID becomes the key segment, so 9 addresses Betriebe(9).
            _keys.Add("ID", iD);
            return new BetriebeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BetriebeAusbildungsberufeSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BetriebeAusbildungsberufeSingle in the schema.
        /// </summary>
        public static BetriebeAusbildungsberufeSingle ByKey(this DataServiceQuery<BetriebeAusbildungsberufe> _source, IDictionary<string, object> _keys) {
            // This set has a single "ID" key even though its name joins two concepts. It does not
            // use a composite key like BuchungslistenLeistungsarten.
            return new BetriebeAusbildungsberufeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BetriebeAusbildungsberufeSingle in the schema.
        /// </summary>
        public static BetriebeAusbildungsberufeSingle ByKey(this DataServiceQuery<BetriebeAusbildungsberufe> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // Only "ID" is added here. Any relationship-style parts are not part of this set's
            // key.
            _keys.Add("ID", iD);
            return new BetriebeAusbildungsberufeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BetriebeTätigkeitenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BetriebeTätigkeitenSingle in the schema.
        /// </summary>
        public static BetriebeTätigkeitenSingle ByKey(this DataServiceQuery<BetriebeTätigkeiten> _source, IDictionary<string, object> _keys) {
            // The set name contains a non-ASCII character. The key path is built from the query's
            // own path, so no manual escaping is done here.
            return new BetriebeTätigkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BetriebeTätigkeitenSingle in the schema.
        /// </summary>
        public static BetriebeTätigkeitenSingle ByKey(this DataServiceQuery<BetriebeTätigkeiten> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BetriebeTätigkeitenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BeurteilungenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BeurteilungenSingle in the schema.
        /// </summary>
        public static BeurteilungenSingle ByKey(this DataServiceQuery<Beurteilungen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BeurteilungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BeurteilungenSingle in the schema.
        /// </summary>
        public static BeurteilungenSingle ByKey(this DataServiceQuery<Beurteilungen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BeurteilungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BeziehungenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BeziehungenSingle in the schema.
        /// </summary>
        public static BeziehungenSingle ByKey(this DataServiceQuery<Beziehungen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key for this set.
            return new BeziehungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BeziehungenSingle in the schema.
        /// </summary>
        public static BeziehungenSingle ByKey(this DataServiceQuery<Beziehungen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BeziehungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BeziehungsartenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BeziehungsartenSingle in the schema.
        /// </summary>
        public static BeziehungsartenSingle ByKey(this DataServiceQuery<Beziehungsarten> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key for this set.
            return new BeziehungsartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BeziehungsartenSingle in the schema.
        /// </summary>
        public static BeziehungsartenSingle ByKey(this DataServiceQuery<Beziehungsarten> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BeziehungsartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BranchenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BranchenSingle in the schema.
        /// </summary>
        public static BranchenSingle ByKey(this DataServiceQuery<Branchen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BranchenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BranchenSingle in the schema.
        /// </summary>
        public static BranchenSingle ByKey(this DataServiceQuery<Branchen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BranchenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungenSingle in the schema.
        /// </summary>
        public static BuchungenSingle ByKey(this DataServiceQuery<Buchungen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BuchungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungenSingle in the schema.
        /// </summary>
        public static BuchungenSingle ByKey(this DataServiceQuery<Buchungen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungExportBuchungenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportBuchungenSingle in the schema.
        /// </summary>
        public static BuchungExportBuchungenSingle ByKey(this DataServiceQuery<BuchungExportBuchungen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key for exported bookings.
            return new BuchungExportBuchungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportBuchungenSingle in the schema.
        /// </summary>
        public static BuchungExportBuchungenSingle ByKey(this DataServiceQuery<BuchungExportBuchungen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungExportBuchungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungExportPersonenkontenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportPersonenkontenSingle in the schema.
        /// </summary>
        public static BuchungExportPersonenkontenSingle ByKey(this DataServiceQuery<BuchungExportPersonenkonten> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BuchungExportPersonenkontenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportPersonenkontenSingle in the schema.
        /// </summary>
        public static BuchungExportPersonenkontenSingle ByKey(this DataServiceQuery<BuchungExportPersonenkonten> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungExportPersonenkontenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungExportSachkontenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportSachkontenSingle in the schema.
        /// </summary>
        public static BuchungExportSachkontenSingle ByKey(this DataServiceQuery<BuchungExportSachkonten> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BuchungExportSachkontenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportSachkontenSingle in the schema.
        /// </summary>
        public static BuchungExportSachkontenSingle ByKey(this DataServiceQuery<BuchungExportSachkonten> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungExportSachkontenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungExportStapelSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportStapelSingle in the schema.
        /// </summary>
        public static BuchungExportStapelSingle ByKey(this DataServiceQuery<BuchungExportStapel> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BuchungExportStapelSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungExportStapelSingle in the schema.
        /// </summary>
        public static BuchungExportStapelSingle ByKey(this DataServiceQuery<BuchungExportStapel> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungExportStapelSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungslistenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenSingle in the schema.
        /// </summary>
        public static BuchungslistenSingle ByKey(this DataServiceQuery<Buchungslisten> _source, IDictionary<string, object> _keys) {
            // This set uses a single "ID" key. The composite key appears only on
            // BuchungslistenLeistungsarten.
            return new BuchungslistenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenSingle in the schema.
        /// </summary>
        public static BuchungslistenSingle ByKey(this DataServiceQuery<Buchungslisten> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungslistenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungslistenBuchungenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenBuchungenSingle in the schema.
        /// </summary>
        public static BuchungslistenBuchungenSingle ByKey(this DataServiceQuery<BuchungslistenBuchungen> _source, IDictionary<string, object> _keys) {
            // This set uses a single int "ID" key, not the list ID paired with a booking ID.
            return new BuchungslistenBuchungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenBuchungenSingle in the schema.
        /// </summary>
        public static BuchungslistenBuchungenSingle ByKey(this DataServiceQuery<BuchungslistenBuchungen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungslistenBuchungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungslistenFestschreibungenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenFestschreibungenSingle in the schema.
        /// </summary>
        public static BuchungslistenFestschreibungenSingle ByKey(this DataServiceQuery<BuchungslistenFestschreibungen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BuchungslistenFestschreibungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenFestschreibungenSingle in the schema.
        /// </summary>
        public static BuchungslistenFestschreibungenSingle ByKey(this DataServiceQuery<BuchungslistenFestschreibungen> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungslistenFestschreibungenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungslistenLeistungsartenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenLeistungsartenSingle in the schema.
        /// </summary>
        public static BuchungslistenLeistungsartenSingle ByKey(this DataServiceQuery<BuchungslistenLeistungsarten> _source, IDictionary<string, object> _keys) {
            // Callers of this overload must supply both BuchungslisteID and LeistungsartID with
            // int values. This entity has no single "ID" key, so a dictionary holding only "ID"
            // does not address a record.
            return new BuchungslistenLeistungsartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungslistenLeistungsartenSingle in the schema.
        /// </summary>
        public static BuchungslistenLeistungsartenSingle ByKey(this DataServiceQuery<BuchungslistenLeistungsarten> _source, int buchungslisteID, int leistungsartID) {
            // This entity has a two-part key, so both parts must be in the dictionary before the
            // key string is built. With buchungslisteID 7 and leistungsartID 3, the segment
            // becomes (BuchungslisteID=7,LeistungsartID=3). If one part is left out, the path no
            // longer names a single record.
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // The key names are matched to the schema by exact spelling and case. Renaming this to
            // "BuchungslistenID" or "buchungslisteID" would build a path the service cannot
            // resolve.
            _keys.Add("BuchungslisteID", buchungslisteID);
            // Dictionary.Add throws on a duplicate name, so each key part must be added exactly
            // once. The two parameters are distinct ints, so passing the same number to both is
            // still valid and yields two different named parts.
            _keys.Add("LeistungsartID", leistungsartID);
            // This only builds the addressed path; nothing is sent to the service here. The
            // returned object shares the query's context, so any later execution uses that
            // context's base address and settings.
            return new BuchungslistenLeistungsartenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BuchungsstapelSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungsstapelSingle in the schema.
        /// </summary>
        public static BuchungsstapelSingle ByKey(this DataServiceQuery<Buchungsstapel> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BuchungsstapelSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BuchungsstapelSingle in the schema.
        /// </summary>
        public static BuchungsstapelSingle ByKey(this DataServiceQuery<Buchungsstapel> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BuchungsstapelSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.BundeslaenderSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BundeslaenderSingle in the schema.
        /// </summary>
        public static BundeslaenderSingle ByKey(this DataServiceQuery<Bundeslaender> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new BundeslaenderSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.BundeslaenderSingle in the schema.
        /// </summary>
        public static BundeslaenderSingle ByKey(this DataServiceQuery<Bundeslaender> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new BundeslaenderSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.CertificatesSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CertificatesSingle in the schema.
        /// </summary>
        public static CertificatesSingle ByKey(this DataServiceQuery<Certificates> _source, IDictionary<string, object> _keys) {
            // The dictionary for this set must use the "UserID" key name, matching the typed
            // overload below.
            return new CertificatesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CertificatesSingle in the schema.
        /// </summary>
        public static CertificatesSingle ByKey(this DataServiceQuery<Certificates> _source, int userID) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // Certificates are keyed by "UserID", not by "ID". The int passed here is a user's
            // identifier, so an ID taken from another record's "ID" field addresses the wrong
            // certificate or none.
            _keys.Add("UserID", userID);
            return new CertificatesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.CertificatesHistorySingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CertificatesHistorySingle in the schema.
        /// </summary>
        public static CertificatesHistorySingle ByKey(this DataServiceQuery<CertificatesHistory> _source, IDictionary<string, object> _keys) {
            return new CertificatesHistorySingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CertificatesHistorySingle in the schema.
        /// </summary>
        public static CertificatesHistorySingle ByKey(this DataServiceQuery<CertificatesHistory> _source, int iD) {
            // The history set uses a plain "ID" key, unlike Certificates, which uses "UserID". A
            // UserID value passed here addresses a history row by its own ID, not by user.
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new CertificatesHistorySingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.ConfigSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.ConfigSingle in the schema.
        /// </summary>
        public static ConfigSingle ByKey(this DataServiceQuery<Config> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new ConfigSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.ConfigSingle in the schema.
        /// </summary>
        public static ConfigSingle ByKey(this DataServiceQuery<Config> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new ConfigSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.ControllingStatusSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.ControllingStatusSingle in the schema.
        /// </summary>
        public static ControllingStatusSingle ByKey(this DataServiceQuery<ControllingStatus> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new ControllingStatusSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.ControllingStatusSingle in the schema.
        /// </summary>
        public static ControllingStatusSingle ByKey(this DataServiceQuery<ControllingStatus> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new ControllingStatusSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.CountriesSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CountriesSingle in the schema.
        /// </summary>
        public static CountriesSingle ByKey(this DataServiceQuery<Countries> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new CountriesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CountriesSingle in the schema.
        /// </summary>
        public static CountriesSingle ByKey(this DataServiceQuery<Countries> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new CountriesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.CountryStatesSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CountryStatesSingle in the schema.
        /// </summary>
        public static CountryStatesSingle ByKey(this DataServiceQuery<CountryStates> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new CountryStatesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.CountryStatesSingle in the schema.
        /// </summary>
        public static CountryStatesSingle ByKey(this DataServiceQuery<CountryStates> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new CountryStatesSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DeBeVUsersSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DeBeVUsersSingle in the schema.
        /// </summary>
        public static DeBeVUsersSingle ByKey(this DataServiceQuery<DeBeVUsers> _source, IDictionary<string, object> _keys) {
            // Callers supplying their own dictionary must use "UserID" here. "ID" is not this
            // set's key.
            return new DeBeVUsersSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DeBeVUsersSingle in the schema.
        /// </summary>
        public static DeBeVUsersSingle ByKey(this DataServiceQuery<DeBeVUsers> _source, int userID) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // This set is also keyed by "UserID" rather than "ID". The value must be the user
            // identifier expected by the service.
            _keys.Add("UserID", userID);
            return new DeBeVUsersSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DokumenteSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumenteSingle in the schema.
        /// </summary>
        public static DokumenteSingle ByKey(this DataServiceQuery<Dokumente> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new DokumenteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumenteSingle in the schema.
        /// </summary>
        public static DokumenteSingle ByKey(this DataServiceQuery<Dokumente> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new DokumenteSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DokumenteDatenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumenteDatenSingle in the schema.
        /// </summary>
        public static DokumenteDatenSingle ByKey(this DataServiceQuery<DokumenteDaten> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new DokumenteDatenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumenteDatenSingle in the schema.
        /// </summary>
        public static DokumenteDatenSingle ByKey(this DataServiceQuery<DokumenteDaten> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new DokumenteDatenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DokumenteMetaSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumenteMetaSingle in the schema.
        /// </summary>
        public static DokumenteMetaSingle ByKey(this DataServiceQuery<DokumenteMeta> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new DokumenteMetaSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumenteMetaSingle in the schema.
        /// </summary>
        public static DokumenteMetaSingle ByKey(this DataServiceQuery<DokumenteMeta> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new DokumenteMetaSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DokumententypenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumententypenSingle in the schema.
        /// </summary>
        public static DokumententypenSingle ByKey(this DataServiceQuery<Dokumententypen> _source, IDictionary<string, object> _keys) {
            // Callers of this overload must use the key name "Id" with this exact casing. A
            // dictionary copied from another set that uses "ID" will not address a record here.
            return new DokumententypenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumententypenSingle in the schema.
        /// </summary>
        public static DokumententypenSingle ByKey(this DataServiceQuery<Dokumententypen> _source, int id) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // This set's key property is spelled "Id", not "ID" as in the other sets. Key names
            // are matched to the schema by exact spelling, so this casing must stay as it is.
            _keys.Add("Id", id);
            return new DokumententypenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DokumentkategorienSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumentkategorienSingle in the schema.
        /// </summary>
        public static DokumentkategorienSingle ByKey(this DataServiceQuery<Dokumentkategorien> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key. Unlike Dokumententypen, the casing
            // here is "ID".
            return new DokumentkategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumentkategorienSingle in the schema.
        /// </summary>
        public static DokumentkategorienSingle ByKey(this DataServiceQuery<Dokumentkategorien> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // This set uses "ID" in upper case, which differs from the "Id" used by
            // Dokumententypen.
            _keys.Add("ID", iD);
            return new DokumentkategorienSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.DokumentPfadeSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumentPfadeSingle in the schema.
        /// </summary>
        public static DokumentPfadeSingle ByKey(this DataServiceQuery<DokumentPfade> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single int "ID" key.
            return new DokumentPfadeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.DokumentPfadeSingle in the schema.
        /// </summary>
        public static DokumentPfadeSingle ByKey(this DataServiceQuery<DokumentPfade> _source, int iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new DokumentPfadeSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.EintraegeBaseSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeBaseSingle in the schema.
        /// </summary>
        public static EintraegeBaseSingle ByKey(this DataServiceQuery<EintraegeBase> _source, IDictionary<string, object> _keys) {
            // Keys passed here are formatted as-is by the serializer. The dictionary must contain
            // "ID" with a long value for this set, since the typed overload below uses long.
            return new EintraegeBaseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeBaseSingle in the schema.
        /// </summary>
        public static EintraegeBaseSingle ByKey(this DataServiceQuery<EintraegeBase> _source, long iD) {
            // Entries use a long key, unlike the int keys of most other sets here. Passing the
            // value as long keeps the Int64 type in the key literal. Narrowing it to int would
            // fail to compile for larger values and would change the boxed type that the
            // serializer formats.
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new EintraegeBaseSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.EintraegeAusbildungsdokuSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeAusbildungsdokuSingle in the schema.
        /// </summary>
        public static EintraegeAusbildungsdokuSingle ByKey(this DataServiceQuery<EintraegeAusbildungsdoku> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single "ID" key as a long, matching the base entry set.
            return new EintraegeAusbildungsdokuSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeAusbildungsdokuSingle in the schema.
        /// </summary>
        public static EintraegeAusbildungsdokuSingle ByKey(this DataServiceQuery<EintraegeAusbildungsdoku> _source, long iD) {
            // The derived entry set keeps the long key of the base entry set. The same long ID
            // therefore addresses the record through either set.
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            _keys.Add("ID", iD);
            return new EintraegeAusbildungsdokuSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.EintraegeAusbildungsdokuSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeAusbildungsdokuSingle in the schema.
        /// </summary>
        public static EintraegeAusbildungsdokuSingle CastToEintraegeAusbildungsdoku(this DataServiceQuerySingle<EintraegeBase> _source) {
            // CastTo adds a type segment after the existing key path, so the request asks only for
            // the derived entry type. For example, EintraegeBase(42) becomes
            // EintraegeBase(42)/<namespace>.EintraegeAusbildungsdoku. The source must already
            // address one entry, which is why this extends DataServiceQuerySingle and not
            // DataServiceQuery.
            DataServiceQuerySingle<EintraegeAusbildungsdoku> inner = _source.CastTo<EintraegeAusbildungsdoku>();
            // GetPath(null) returns the path including the cast segment, with no extra navigation
            // property appended. Building a new EintraegeAusbildungsdokuSingle from it gives the
            // typed wrapper on the same context, rather than the bare DataServiceQuerySingle that
            // CastTo returns.
            return new EintraegeAusbildungsdokuSingle(_source.Context, inner.GetPath(null));
        }

    }

    /// <summary>
    /// There are no comments for Priletra.connect.core.Models.EintraegeGespraechsnotizenSingle in the schema.
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeGespraechsnotizenSingle in the schema.
        /// </summary>
        public static EintraegeGespraechsnotizenSingle ByKey(this DataServiceQuery<EintraegeGespraechsnotizen> _source, IDictionary<string, object> _keys) {
            // The caller must supply the single "ID" key as a long.
            return new EintraegeGespraechsnotizenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.core.Models.EintraegeGespraechsnotizenSingle in the schema.
        /// </summary>
        public static EintraegeGespraechsnotizenSingle ByKey(this DataServiceQuery<EintraegeGespraechsnotizen> _source, long iD) {
            IDictionary<string, object> _keys = new Dictionary<string, object>();
            // Note entries also use a long "ID" key, so callers building the dictionary overload
            // by hand must box a long, not an int.
            _keys.Add("ID", iD);
            return new EintraegeGespraechsnotizenSingle(_source.Context, _source.GetKeyPath(Serializer.GetKeyString(_source.Context, _keys)));
        }

    }
}
