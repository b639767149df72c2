using Microsoft.OData.Client;
using System.Collections.Generic;
using System.Linq.Expressions;
namespace Raldero.connect.core.Clients
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// There are no comments for KontakteGesprächsnotizen in the schema.
        /// </summary>
        public static KontakteGesprächsnotizenSingle ByKey(this DataServiceQuery<KontakteGesprächsnotizen> _source, long iD)
        {
            // A one-entry map is built with the schema's key property name so that both overloads
            // share the same path code. The value is boxed as long, so arguments above int's
            // range, for example 3000000000, are still accepted.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            // No request is sent here, because GetKeyPath only appends the key segment to the
            // set's URI. With the default parenthesis delimiter and a single key, an ID of 42
            // gives a segment like (42) after the set name. The new Single shares _source.Context,
            // so that context's merge option, tracking and credentials apply when it is executed.
            return new KontakteGesprächsnotizenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.KontakteGesprächsnotizen in the schema.
        /// </summary>
        public static KontakteGesprächsnotizenSingle CastToKontakteGesprächsnotizen(this DataServiceQuerySingle<EntryBase> _source)
        {
            // CastTo appends a segment naming the derived type to the current path. The client
            // does not check that the addressed entry has that type, so a mismatch only shows up
            // when the request runs.
            var x = _source.CastTo<KontakteGesprächsnotizen>();
            // GetPath(null) returns the path with the cast segment and nothing after it. The typed
            // Single is rebuilt from that path on the same context, so the caller gets the
            // specific wrapper instead of a generic DataServiceQuerySingle.
            return new KontakteGesprächsnotizenSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for Konten in the schema.
        /// </summary>
        public static KontenSingle ByKey(this DataServiceQuery<Konten> _source, IDictionary<string, object> _keys)
        {
            // The caller's map is passed through unchanged. Its names must be the schema's key
            // property names and every key part must be present, since nothing here checks either.
            // With several parts the segment lists name=value pairs, as in (A=1,B=2); with one
            // part it holds the value alone.
            return new KontenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Konten in the schema.
        /// </summary>
        public static KontenSingle ByKey(this DataServiceQuery<Konten> _source, int iD)
        {
            // Konten keys are int, so a long argument does not bind to this overload without an
            // explicit cast. A long must be cast, or else passed through the map overload.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KontenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for KontenBWA in the schema.
        /// </summary>
        public static KontenBWASingle ByKey(this DataServiceQuery<KontenBWA> _source, IDictionary<string, object> _keys)
        {
            // The map is passed through as given. For a single-part key it must hold exactly the
            // entry "ID".
            return new KontenBWASingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for KontenBWA in the schema.
        /// </summary>
        public static KontenBWASingle ByKey(this DataServiceQuery<KontenBWA> _source, int iD)
        {
            // KontenBWA uses an int ID. An ID of 5 addresses the segment (5) under the default
            // delimiter.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KontenBWASingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for KontenBWAEintraege in the schema.
        /// </summary>
        public static KontenBWAEintraegeSingle ByKey(this DataServiceQuery<KontenBWAEintraege> _source, IDictionary<string, object> _keys)
        {
            return new KontenBWAEintraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for KontenBWAEintraege in the schema.
        /// </summary>
        public static KontenBWAEintraegeSingle ByKey(this DataServiceQuery<KontenBWAEintraege> _source, int iD)
        {
            // KontenBWAEintraege has its own int ID. It is not the ID of the KontenBWA entry it
            // may belong to.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KontenBWAEintraegeSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Kontingente in the schema.
        /// </summary>
        public static KontingenteSingle ByKey(this DataServiceQuery<Kontingente> _source, IDictionary<string, object> _keys)
        {
            return new KontingenteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Kontingente in the schema.
        /// </summary>
        public static KontingenteSingle ByKey(this DataServiceQuery<Kontingente> _source, int iD)
        {
            // Kontingente uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KontingenteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Kostenpauschalen in the schema.
        /// </summary>
        public static KostenpauschalenSingle ByKey(this DataServiceQuery<Kostenpauschalen> _source, IDictionary<string, object> _keys)
        {
            return new KostenpauschalenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Kostenpauschalen in the schema.
        /// </summary>
        public static KostenpauschalenSingle ByKey(this DataServiceQuery<Kostenpauschalen> _source, int iD)
        {
            // Kostenpauschalen uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KostenpauschalenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Kostenstellen in the schema.
        /// </summary>
        public static KostenstellenSingle ByKey(this DataServiceQuery<Kostenstellen> _source, IDictionary<string, object> _keys)
        {
            return new KostenstellenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Kostenstellen in the schema.
        /// </summary>
        public static KostenstellenSingle ByKey(this DataServiceQuery<Kostenstellen> _source, int iD)
        {
            // Kostenstellen uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KostenstellenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Krankenkassen in the schema.
        /// </summary>
        public static KrankenkassenSingle ByKey(this DataServiceQuery<Krankenkassen> _source, IDictionary<string, object> _keys)
        {
            return new KrankenkassenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Krankenkassen in the schema.
        /// </summary>
        public static KrankenkassenSingle ByKey(this DataServiceQuery<Krankenkassen> _source, int iD)
        {
            // Krankenkassen uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new KrankenkassenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Länder in the schema.
        /// </summary>
        public static LaenderSingle ByKey(this DataServiceQuery<Laender> _source, IDictionary<string, object> _keys)
        {
            return new LaenderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Länder in the schema.
        /// </summary>
        public static LaenderSingle ByKey(this DataServiceQuery<Laender> _source, int iD)
        {
            // The entity type is Laender while the schema comment names it Länder. The key is
            // still the int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LaenderSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Lehrmittel in the schema.
        /// </summary>
        public static LehrmittelSingle ByKey(this DataServiceQuery<Lehrmittel> _source, IDictionary<string, object> _keys)
        {
            return new LehrmittelSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Lehrmittel in the schema.
        /// </summary>
        public static LehrmittelSingle ByKey(this DataServiceQuery<Lehrmittel> _source, int iD)
        {
            // Lehrmittel uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LehrmittelSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Lehrpläne in the schema.
        /// </summary>
        public static LehrpläneSingle ByKey(this DataServiceQuery<Lehrpläne> _source, IDictionary<string, object> _keys)
        {
            return new LehrpläneSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Lehrpläne in the schema.
        /// </summary>
        public static LehrpläneSingle ByKey(this DataServiceQuery<Lehrpläne> _source, int iD)
        {
            // Lehrpläne uses an int ID. The two derived curriculum types have their own ByKey
            // overloads over their own sets.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LehrpläneSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for LehrpläneAusbildungsbausteine in the schema.
        /// </summary>
        public static LehrpläneAusbildungsbausteineSingle ByKey(this DataServiceQuery<LehrpläneAusbildungsbausteine> _source, IDictionary<string, object> _keys)
        {
            return new LehrpläneAusbildungsbausteineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for LehrpläneAusbildungsbausteine in the schema.
        /// </summary>
        public static LehrpläneAusbildungsbausteineSingle ByKey(this DataServiceQuery<LehrpläneAusbildungsbausteine> _source, int iD)
        {
            // LehrpläneAusbildungsbausteine can also be addressed directly by its int ID, without
            // the cast from Lehrpläne.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LehrpläneAusbildungsbausteineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.LehrpläneAusbildungsbausteine in the schema.
        /// </summary>
        public static LehrpläneAusbildungsbausteineSingle CastToLehrpläneAusbildungsbausteine(this DataServiceQuerySingle<Lehrpläne> _source)
        {
            // The source is a single Lehrpläne query, and the method fixes the derived type. An
            // entry that is a Lehrpläne but not a LehrpläneAusbildungsbausteine does not match the
            // cast when the request runs.
            var x = _source.CastTo<LehrpläneAusbildungsbausteine>();
            return new LehrpläneAusbildungsbausteineSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for LehrpläneInhalte in the schema.
        /// </summary>
        public static LehrpläneInhalteSingle ByKey(this DataServiceQuery<LehrpläneInhalte> _source, IDictionary<string, object> _keys)
        {
            return new LehrpläneInhalteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for LehrpläneInhalte in the schema.
        /// </summary>
        public static LehrpläneInhalteSingle ByKey(this DataServiceQuery<LehrpläneInhalte> _source, int iD)
        {
            // LehrpläneInhalte uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LehrpläneInhalteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for LehrpläneQualifizierungsbausteine in the schema.
        /// </summary>
        public static LehrpläneQualifizierungsbausteineSingle ByKey(this DataServiceQuery<LehrpläneQualifizierungsbausteine> _source, IDictionary<string, object> _keys)
        {
            return new LehrpläneQualifizierungsbausteineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for LehrpläneQualifizierungsbausteine in the schema.
        /// </summary>
        public static LehrpläneQualifizierungsbausteineSingle ByKey(this DataServiceQuery<LehrpläneQualifizierungsbausteine> _source, int iD)
        {
            // LehrpläneQualifizierungsbausteine can also be addressed directly by its int ID,
            // without the cast from Lehrpläne.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LehrpläneQualifizierungsbausteineSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.LehrpläneQualifizierungsbausteine in the schema.
        /// </summary>
        public static LehrpläneQualifizierungsbausteineSingle CastToLehrpläneQualifizierungsbausteine(this DataServiceQuerySingle<Lehrpläne> _source)
        {
            // Same narrowing as the Ausbildungsbausteine cast, but to
            // LehrpläneQualifizierungsbausteine. The two casts address different derived types of
            // the same base.
            var x = _source.CastTo<LehrpläneQualifizierungsbausteine>();
            return new LehrpläneQualifizierungsbausteineSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for Leistungen in the schema.
        /// </summary>
        public static LeistungenSingle ByKey(this DataServiceQuery<Leistungen> _source, IDictionary<string, object> _keys)
        {
            return new LeistungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Leistungen in the schema.
        /// </summary>
        public static LeistungenSingle ByKey(this DataServiceQuery<Leistungen> _source, int iD)
        {
            // Leistungen uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LeistungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Leistungsarten in the schema.
        /// </summary>
        public static LeistungsartenSingle ByKey(this DataServiceQuery<Leistungsarten> _source, IDictionary<string, object> _keys)
        {
            return new LeistungsartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Leistungsarten in the schema.
        /// </summary>
        public static LeistungsartenSingle ByKey(this DataServiceQuery<Leistungsarten> _source, int iD)
        {
            // Leistungsarten uses an int ID, which is separate from the ID of any Leistungen
            // entry.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LeistungsartenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for LockEntry in the schema.
        /// </summary>
        public static LockEntrySingle ByKey(this DataServiceQuery<LockEntry> _source, IDictionary<string, object> _keys)
        {
            // For LockEntry the map key must be Id, with that exact casing.
            return new LockEntrySingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for LockEntry in the schema.
        /// </summary>
        public static LockEntrySingle ByKey(this DataServiceQuery<LockEntry> _source, int id)
        {
            // The LockEntry key property is spelled Id, not ID as in the other sets. Callers of
            // the map overload must use the same casing, because the map names are passed through
            // unchanged.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "Id", id } };
            return new LockEntrySingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Log in the schema.
        /// </summary>
        public static LogSingle ByKey(this DataServiceQuery<Log> _source, IDictionary<string, object> _keys)
        {
            return new LogSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Log in the schema.
        /// </summary>
        public static LogSingle ByKey(this DataServiceQuery<Log> _source, long iD)
        {
            // Log keys are long, unlike the int keys of most sets in this class. The single-value
            // overload therefore takes long.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LogSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for LogChanges in the schema.
        /// </summary>
        public static LogChangesSingle ByKey(this DataServiceQuery<LogChanges> _source, IDictionary<string, object> _keys)
        {
            // For LogChanges the map value for ID should be a decimal, matching the single-value
            // overload below.
            return new LogChangesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for LogChanges in the schema.
        /// </summary>
        public static LogChangesSingle ByKey(this DataServiceQuery<LogChanges> _source, decimal iD)
        {
            // LogChanges is keyed by a decimal, so the value is boxed as decimal and written as a
            // decimal literal. An int argument such as 7 still binds here, because it converts
            // implicitly to 7m.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LogChangesSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        public static LostFoundObjectsSingle ByKey(this DataServiceQuery<LostFoundObjects> _source, IDictionary<string, object> _keys)
        {
            return new LostFoundObjectsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        public static LostFoundObjectsSingle ByKey(this DataServiceQuery<LostFoundObjects> _source, int iD)
        {
            // LostFoundObjects keys are int, so a long argument needs an explicit cast or the map
            // overload.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new LostFoundObjectsSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for MandantAccess in the schema.
        /// </summary>
        public static MandantAccessSingle ByKey(this DataServiceQuery<MandantAccess> _source, IDictionary<string, object> _keys)
        {
            return new MandantAccessSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MandantAccess in the schema.
        /// </summary>
        public static MandantAccessSingle ByKey(this DataServiceQuery<MandantAccess> _source, int iD)
        {
            // MandantAccess has its own int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MandantAccessSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Mandanten in the schema.
        /// </summary>
        public static MandantenSingle ByKey(this DataServiceQuery<Mandanten> _source, IDictionary<string, object> _keys)
        {
            return new MandantenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Mandanten in the schema.
        /// </summary>
        public static MandantenSingle ByKey(this DataServiceQuery<Mandanten> _source, int iD)
        {
            // Mandanten uses an int ID. Reaching it through FirmenBase instead requires the cast
            // below.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MandantenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.Mandanten in the schema.
        /// </summary>
        public static MandantenSingle CastToMandanten(this DataServiceQuerySingle<FirmenBase> _source)
        {
            // Mandanten is reached by casting from FirmenBase. This narrowing is only offered on
            // single queries typed over FirmenBase.
            var x = _source.CastTo<Mandanten>();
            return new MandantenSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for MandantenBgRegistration in the schema.
        /// </summary>
        public static MandantenBgRegistrationSingle ByKey(this DataServiceQuery<MandantenBgRegistration> _source, IDictionary<string, object> _keys)
        {
            return new MandantenBgRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MandantenBgRegistration in the schema.
        /// </summary>
        public static MandantenBgRegistrationSingle ByKey(this DataServiceQuery<MandantenBgRegistration> _source, int iD)
        {
            // MandantenBgRegistration has its own int ID. It is not the Mandanten ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MandantenBgRegistrationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Massnahmeergebnisse in the schema.
        /// </summary>
        public static MassnahmeergebnisseSingle ByKey(this DataServiceQuery<Massnahmeergebnisse> _source, IDictionary<string, object> _keys)
        {
            return new MassnahmeergebnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Massnahmeergebnisse in the schema.
        /// </summary>
        public static MassnahmeergebnisseSingle ByKey(this DataServiceQuery<Massnahmeergebnisse> _source, int iD)
        {
            // Massnahmeergebnisse uses an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MassnahmeergebnisseSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for MaßnahmeergebnisseWeitereEntwicklung in the schema.
        /// </summary>
        public static MaßnahmeergebnisseWeitereEntwicklungSingle ByKey(this DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _source, IDictionary<string, object> _keys)
        {
            return new MaßnahmeergebnisseWeitereEntwicklungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MaßnahmeergebnisseWeitereEntwicklung in the schema.
        /// </summary>
        public static MaßnahmeergebnisseWeitereEntwicklungSingle ByKey(this DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _source, int iD)
        {
            // The entity is spelled MaßnahmeergebnisseWeitereEntwicklung, with ß, and its key is
            // an int ID.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MaßnahmeergebnisseWeitereEntwicklungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for Massnahmeplanung in the schema.
        /// </summary>
        public static MassnahmeplanungSingle ByKey(this DataServiceQuery<Massnahmeplanung> _source, IDictionary<string, object> _keys)
        {
            return new MassnahmeplanungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Massnahmeplanung in the schema.
        /// </summary>
        public static MassnahmeplanungSingle ByKey(this DataServiceQuery<Massnahmeplanung> _source, int iD)
        {
            // Massnahmeplanung keys are int, while MassnahmeplanungTn keys are long. Values from
            // the two sets are not interchangeable.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MassnahmeplanungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for MassnahmeplanungTn in the schema.
        /// </summary>
        public static MassnahmeplanungTnSingle ByKey(this DataServiceQuery<MassnahmeplanungTn> _source, IDictionary<string, object> _keys)
        {
            return new MassnahmeplanungTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MassnahmeplanungTn in the schema.
        /// </summary>
        public static MassnahmeplanungTnSingle ByKey(this DataServiceQuery<MassnahmeplanungTn> _source, long iD)
        {
            // MassnahmeplanungTn keys are long, so this overload accepts values above int's range.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MassnahmeplanungTnSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.MassnahmeplanungTn in the schema.
        /// </summary>
        public static MassnahmeplanungTnSingle CastToMassnahmeplanungTn(this DataServiceQuerySingle<EntryBase> _source)
        {
            // The cast starts from EntryBase. MassnahmeplanungTn is reachable this way only from
            // single queries typed over that base.
            var x = _source.CastTo<MassnahmeplanungTn>();
            return new MassnahmeplanungTnSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for MassnahmeplanungTnSchritte in the schema.
        /// </summary>
        public static MassnahmeplanungTnSchritteSingle ByKey(this DataServiceQuery<MassnahmeplanungTnSchritte> _source, IDictionary<string, object> _keys)
        {
            return new MassnahmeplanungTnSchritteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MassnahmeplanungTnSchritte in the schema.
        /// </summary>
        public static MassnahmeplanungTnSchritteSingle ByKey(this DataServiceQuery<MassnahmeplanungTnSchritte> _source, long iD)
        {
            // MassnahmeplanungTnSchritte keys are long, matching MassnahmeplanungTn.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MassnahmeplanungTnSchritteSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.MassnahmeplanungTnSchritte in the schema.
        /// </summary>
        public static MassnahmeplanungTnSchritteSingle CastToMassnahmeplanungTnSchritte(this DataServiceQuerySingle<EntryBase> _source)
        {
            // Like the MassnahmeplanungTn cast, this one narrows an EntryBase single. Nothing is
            // checked on the client before execution.
            var x = _source.CastTo<MassnahmeplanungTnSchritte>();
            return new MassnahmeplanungTnSchritteSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for Massnahmeziele in the schema.
        /// </summary>
        public static MassnahmezieleSingle ByKey(this DataServiceQuery<Massnahmeziele> _source, IDictionary<string, object> _keys)
        {
            // For Massnahmeziele the map key must be TeilnahmeverlaufID.
            return new MassnahmezieleSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for Massnahmeziele in the schema.
        /// </summary>
        public static MassnahmezieleSingle ByKey(this DataServiceQuery<Massnahmeziele> _source, int teilnahmeverlaufID)
        {
            // Massnahmeziele is not keyed by ID but by TeilnahmeverlaufID. The argument must
            // therefore be a TeilnahmeverlaufID value; an ID taken from another set addresses a
            // different entry or none at all.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "TeilnahmeverlaufID", teilnahmeverlaufID } };
            return new MassnahmezieleSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for MedDat in the schema.
        /// </summary>
        public static MedDatSingle ByKey(this DataServiceQuery<MedDat> _source, IDictionary<string, object> _keys)
        {
            // For MedDat the map key must be PersonId rather than ID.
            return new MedDatSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MedDat in the schema.
        /// </summary>
        public static MedDatSingle ByKey(this DataServiceQuery<MedDat> _source, int personId)
        {
            // MedDat is keyed by PersonId rather than ID. Because the key is unique, there is at
            // most one MedDat entry for each PersonId value.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "PersonId", personId } };
            return new MedDatSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }

        /// <summary>
        /// There are no comments for MedDatDiagnosen in the schema.
        /// </summary>
        public static MedDatDiagnosenSingle ByKey(this DataServiceQuery<MedDatDiagnosen> _source, IDictionary<string, object> _keys)
        {
            return new MedDatDiagnosenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MedDatDiagnosen in the schema.
        /// </summary>
        public static MedDatDiagnosenSingle ByKey(this DataServiceQuery<MedDatDiagnosen> _source, long iD)
        {
            // MedDatDiagnosen is keyed by a long ID, not by PersonId as MedDat is. A PersonId
            // passed here addresses a diagnosis entry with that ID, not the diagnoses of that
            // person.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MedDatDiagnosenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.MedDatDiagnosen in the schema.
        /// </summary>
        public static MedDatDiagnosenSingle CastToMedDatDiagnosen(this DataServiceQuerySingle<EntryBase> _source)
        {
            // The cast narrows an EntryBase single to MedDatDiagnosen. Entries of another derived
            // type fail only when the request is executed.
            var x = _source.CastTo<MedDatDiagnosen>();
            return new MedDatDiagnosenSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for MedDatImpfungen in the schema.
        /// </summary>
        public static MedDatImpfungenSingle ByKey(this DataServiceQuery<MedDatImpfungen> _source, IDictionary<string, object> _keys)
        {
            return new MedDatImpfungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MedDatImpfungen in the schema.
        /// </summary>
        public static MedDatImpfungenSingle ByKey(this DataServiceQuery<MedDatImpfungen> _source, long iD)
        {
            // MedDatImpfungen is keyed by a long ID, not by PersonId.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MedDatImpfungenSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.MedDatImpfungen in the schema.
        /// </summary>
        public static MedDatImpfungenSingle CastToMedDatImpfungen(this DataServiceQuerySingle<EntryBase> _source)
        {
            // The cast narrows an EntryBase single to MedDatImpfungen, and the type is checked
            // only at execution.
            var x = _source.CastTo<MedDatImpfungen>();
            return new MedDatImpfungenSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for MedDatMedikation in the schema.
        /// </summary>
        public static MedDatMedikationSingle ByKey(this DataServiceQuery<MedDatMedikation> _source, IDictionary<string, object> _keys)
        {
            return new MedDatMedikationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MedDatMedikation in the schema.
        /// </summary>
        public static MedDatMedikationSingle ByKey(this DataServiceQuery<MedDatMedikation> _source, long iD)
        {
            // MedDatMedikation is keyed by a long ID, not by PersonId.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MedDatMedikationSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.MedDatMedikation in the schema.
        /// </summary>
        public static MedDatMedikationSingle CastToMedDatMedikation(this DataServiceQuerySingle<EntryBase> _source)
        {
            // The cast narrows an EntryBase single to MedDatMedikation, and the type is checked
            // only at execution.
            var x = _source.CastTo<MedDatMedikation>();
            return new MedDatMedikationSingle(_source.Context, x.GetPath(null));
        }

        /// <summary>
        /// There are no comments for MedDatPBetreuung in the schema.
        /// </summary>
        public static MedDatPBetreuungSingle ByKey(this DataServiceQuery<MedDatPBetreuung> _source, IDictionary<string, object> _keys)
        {
            return new MedDatPBetreuungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
        }
        /// <summary>
        /// There are no comments for MedDatPBetreuung in the schema.
        /// </summary>
        public static MedDatPBetreuungSingle ByKey(this DataServiceQuery<MedDatPBetreuung> _source, long iD)
        {
            // MedDatPBetreuung is keyed by a long ID, not by PersonId.
            IDictionary<string, object> keys = new Dictionary<string, object> { { "ID", iD } };
            return new MedDatPBetreuungSingle(_source.Context, _source.GetKeyPath(Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for Priletra.connect.Service.models.generated.MedDatPBetreuung in the schema.
        /// </summary>
        public static MedDatPBetreuungSingle CastToMedDatPBetreuung(this DataServiceQuerySingle<EintraegeBase> _source)
        {
            // This cast starts from EintraegeBase rather than the EntryBase used by the other
            // medical-data casts. It is only available on single queries typed over EintraegeBase.
            var x = _source.CastTo<MedDatPBetreuung>();
            return new MedDatPBetreuungSingle(_source.Context, x.GetPath(null));
        }
    }
}
