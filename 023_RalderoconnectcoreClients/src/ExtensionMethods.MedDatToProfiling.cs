/*
 * Turns OData entity-set queries into single-record query wrappers, so callers can address one
 * record by its key or re-type a single-record query as a derived entity. Each entity type here
 * has a pair of ByKey overloads: one takes a ready key dictionary, the other wraps one typed key
 * value in a dictionary and then follows the same route. That route formats the keys with the
 * library serializer under the source query's context, appends the result to the set's path, and
 * passes context and path to the type's Single wrapper. The CastTo methods start from a
 * single-record query instead and take the path of its cast to the derived type.
 */
using System;

namespace Raldero.connect.core.Clients;

public static partial class ExtensionMethods
{
	/// <summary>
	/// Generic entry point: the caller supplies property-name/value pairs, which lets composite or
	/// run-time-built keys through. Names and values reach the serializer as given, so they have to
	/// match the key this set defines; nothing here checks them.
	/// </summary>
	public static MedDatTBetreuungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MedDatTBetreuung> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		// The source query's context is used twice: the serializer formats the key literals with
		// it, and the returned wrapper is built with that same context, so the single-record query
		// stays bound to the context its set query came from.
		return new MedDatTBetreuungSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Typed overload for an Int64 key under "ID". For the same value it builds the same path as
	/// the dictionary overload, e.g. ByKey(42L) matches ByKey(new Dictionary { { "ID", 42L } }).
	/// </summary>
	public static MedDatTBetreuungSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MedDatTBetreuung> _source, Int64 iD)
	{
		// A new dictionary is built on every call, so the method keeps no state between calls.
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		// The composition is repeated rather than delegated to the dictionary overload, so a
		// change to key formatting has to be made in both bodies.
		return new MedDatTBetreuungSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Re-types a single-record query over EintraegeBase as MedDatTBetreuung. Only the requested
	/// path changes and no data is read, so whether the addressed record is a MedDatTBetreuung is
	/// settled by the service when the query runs.
	/// </summary>
	public static MedDatTBetreuungSingle CastToMedDatTBetreuung(this Microsoft.OData.Client.DataServiceQuerySingle<EintraegeBase> _source)
	{
		// The cast query is used only for its path; the wrapper is built from that path, not from
		// the cast object itself.
		var _targetSource = _source.CastTo<MedDatTBetreuung>();
		// GetPath is called with null, so no extra segment is appended after the cast. The context
		// comes from _source, the query the caller passed in.
		return new MedDatTBetreuungSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MedDatUntersuchungen. Like every dictionary overload here, its
	/// only per-type choice is the wrapper it returns.
	/// </summary>
	public static MedDatUntersuchungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MedDatUntersuchungen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MedDatUntersuchungenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Takes an Int64 key. An int argument also binds here through C#'s implicit widening, so
	/// ByKey(7) gives the same path as ByKey(7L).
	/// </summary>
	public static MedDatUntersuchungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MedDatUntersuchungen> _source, Int64 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MedDatUntersuchungenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The base here is EntryBase, not the EintraegeBase used by CastToMedDatTBetreuung. This
	/// extension therefore appears only on single-record queries typed with EntryBase, the same
	/// base that CastToPraktika and CastToProfilingTn extend.
	/// </summary>
	public static MedDatUntersuchungenSingle CastToMedDatUntersuchungen(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
	{
		var _targetSource = _source.CastTo<MedDatUntersuchungen>();
		return new MedDatUntersuchungenSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MedDatZuständigkeiten. An empty or mismatched dictionary is not
	/// rejected here; it goes to the serializer as it is.
	/// </summary>
	public static MedDatZuständigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MedDatZuständigkeiten> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MedDatZuständigkeitenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Unlike the two MedDat lookups above, this key is Int32. A long argument binds to neither
	/// overload, so it needs an explicit cast to compile.
	/// </summary>
	public static MedDatZuständigkeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MedDatZuständigkeiten> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MedDatZuständigkeitenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Narrows a ZustaendigkeitenBase query to MedDatZuständigkeiten. The base type is spelled with
	/// "ae" and the derived type with "ä", and both spellings have to stay as written to name those
	/// types.
	/// </summary>
	public static MedDatZuständigkeitenSingle CastToMedDatZuständigkeiten(this Microsoft.OData.Client.DataServiceQuerySingle<ZustaendigkeitenBase> _source)
	{
		var _targetSource = _source.CastTo<MedDatZuständigkeiten>();
		return new MedDatZuständigkeitenSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Meilensteine, for callers who build the key map themselves.
	/// </summary>
	public static MeilensteineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Meilensteine> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MeilensteineSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The key is a Guid stored under "Id" with a lower-case d, unlike the "ID" most integer-keyed
	/// sets in this file use. Aligning the spelling with the others would change the dictionary the
	/// serializer receives.
	/// </summary>
	public static MeilensteineSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Meilensteine> _source, global::System.Guid id)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "Id", id }
		};
		return new MeilensteineSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Messages, with the same body as every other dictionary overload
	/// apart from the wrapper type.
	/// </summary>
	public static MessagesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Messages> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MessagesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Also a Guid under "Id". Meilensteine and Messages are the only two sets in this file keyed
	/// by Guid.
	/// </summary>
	public static MessagesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Messages> _source, global::System.Guid id)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "Id", id }
		};
		return new MessagesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Mieter.
	/// </summary>
	public static MieterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mieter> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MieterSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". For example, ByKey(5) wraps { "ID": 5 } and returns a MieterSingle
	/// addressing that one record.
	/// </summary>
	public static MieterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mieter> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MieterSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// One of three casts from a PersonenBase query, beside CastToMitarbeiter and CastToMitglieder.
	/// The same kind of base query can be narrowed to any of these, and the caller's choice alone
	/// decides which derived path is requested.
	/// </summary>
	public static MieterSingle CastToMieter(this Microsoft.OData.Client.DataServiceQuerySingle<PersonenBase> _source)
	{
		var _targetSource = _source.CastTo<Mieter>();
		return new MieterSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Mietobjekte. Its typed overload names the key "RessourceID", so
	/// a map keyed "ID" does not describe this set's key.
	/// </summary>
	public static MietobjekteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mietobjekte> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MietobjekteSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The key property is "RessourceID", spelled with a double s, rather than "ID". The string has
	/// to stay exactly as written so the lookup targets that property.
	/// </summary>
	public static MietobjekteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mietobjekte> _source, Int32 ressourceID)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "RessourceID", ressourceID }
		};
		return new MietobjekteSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MietobjekteAufgaben.
	/// </summary>
	public static MietobjekteAufgabenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MietobjekteAufgaben> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MietobjekteAufgabenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". The set has no CastTo counterpart here, so a single
	/// MietobjekteAufgaben query is reached only through these two ByKey overloads.
	/// </summary>
	public static MietobjekteAufgabenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MietobjekteAufgaben> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MietobjekteAufgabenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MietobjekteAufwendungen.
	/// </summary>
	public static MietobjekteAufwendungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MietobjekteAufwendungen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MietobjekteAufwendungenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". The method is the same shape as the Aufgaben lookup above and differs
	/// only in entity and wrapper type.
	/// </summary>
	public static MietobjekteAufwendungenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MietobjekteAufwendungen> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MietobjekteAufwendungenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MietobjekteSperrzeiten.
	/// </summary>
	public static MietobjekteSperrzeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MietobjekteSperrzeiten> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MietobjekteSperrzeitenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". The returned MietobjekteSperrzeitenSingle carries the context of the
	/// set query it was called on.
	/// </summary>
	public static MietobjekteSperrzeitenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MietobjekteSperrzeiten> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MietobjekteSperrzeitenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Mitarbeiter.
	/// </summary>
	public static MitarbeiterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitarbeiter> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MitarbeiterSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID", e.g. ByKey(12) builds the path for the record whose ID is 12 in this
	/// set.
	/// </summary>
	public static MitarbeiterSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitarbeiter> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MitarbeiterSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Second of the PersonenBase casts. It yields a MitarbeiterSingle whose path carries the cast
	/// to Mitarbeiter.
	/// </summary>
	public static MitarbeiterSingle CastToMitarbeiter(this Microsoft.OData.Client.DataServiceQuerySingle<PersonenBase> _source)
	{
		var _targetSource = _source.CastTo<Mitarbeiter>();
		return new MitarbeiterSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Mitglieder.
	/// </summary>
	public static MitgliederSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitglieder> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MitgliederSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". The int cannot be null, so this overload always produces a one-entry
	/// map with a value.
	/// </summary>
	public static MitgliederSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitglieder> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MitgliederSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Third PersonenBase cast, to Mitglieder. Like the other casts, it reads the context from the
	/// original query, not from the cast one.
	/// </summary>
	public static MitgliederSingle CastToMitglieder(this Microsoft.OData.Client.DataServiceQuerySingle<PersonenBase> _source)
	{
		var _targetSource = _source.CastTo<Mitglieder>();
		return new MitgliederSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MitgliederFunktionen.
	/// </summary>
	public static MitgliederFunktionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MitgliederFunktionen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MitgliederFunktionenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for MitgliederFunktionen records.
	/// </summary>
	public static MitgliederFunktionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MitgliederFunktionen> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MitgliederFunktionenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Mitgliedsbeiträge.
	/// </summary>
	public static MitgliedsbeiträgeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MitgliedsbeiträgeSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". The "ä" belongs to the C# type names only; the key name is the plain
	/// "ID".
	/// </summary>
	public static MitgliedsbeiträgeSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MitgliedsbeiträgeSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Mitgliedschaften.
	/// </summary>
	public static MitgliedschaftenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MitgliedschaftenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Mitgliedschaften records.
	/// </summary>
	public static MitgliedschaftenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MitgliedschaftenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into MitgliedschaftenHistorie.
	/// </summary>
	public static MitgliedschaftenHistorieSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MitgliedschaftenHistorie> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new MitgliedschaftenHistorieSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID". Each history record is addressed by its own ID, not by the key of the
	/// membership it belongs to.
	/// </summary>
	public static MitgliedschaftenHistorieSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<MitgliedschaftenHistorie> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new MitgliedschaftenHistorieSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into ObjectClasses.
	/// </summary>
	public static ObjectClassesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ObjectClasses> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ObjectClassesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for ObjectClasses.
	/// </summary>
	public static ObjectClassesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ObjectClasses> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ObjectClassesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Objects.
	/// </summary>
	public static ObjectsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Objects> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ObjectsSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Objects, returning an ObjectsSingle on the same context.
	/// </summary>
	public static ObjectsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Objects> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ObjectsSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into ObjectStateChanges.
	/// </summary>
	public static ObjectStateChangesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ObjectStateChanges> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ObjectStateChangesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for ObjectStateChanges records.
	/// </summary>
	public static ObjectStateChangesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ObjectStateChanges> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ObjectStateChangesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into PageConfiguration.
	/// </summary>
	public static PageConfigurationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PageConfiguration> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PageConfigurationSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The only set in this file keyed by a string. The serializer turns the text into a URL
	/// literal, so callers pass the raw value, such as "home", without adding quotes or escaping.
	/// </summary>
	public static PageConfigurationSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PageConfiguration> _source, System.String iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PageConfigurationSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into PersonenAdressen.
	/// </summary>
	public static PersonenAdressenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenAdressen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PersonenAdressenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for PersonenAdressen.
	/// </summary>
	public static PersonenAdressenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenAdressen> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PersonenAdressenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Narrows an AdressenBase single-record query to PersonenAdressen. It is the only cast in this
	/// file from AdressenBase.
	/// </summary>
	public static PersonenAdressenSingle CastToPersonenAdressen(this Microsoft.OData.Client.DataServiceQuerySingle<AdressenBase> _source)
	{
		var _targetSource = _source.CastTo<PersonenAdressen>();
		return new PersonenAdressenSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into PersonenFirmenadressenReg.
	/// </summary>
	public static PersonenFirmenadressenRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenFirmenadressenReg> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PersonenFirmenadressenRegSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for PersonenFirmenadressenReg entries.
	/// </summary>
	public static PersonenFirmenadressenRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenFirmenadressenReg> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PersonenFirmenadressenRegSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into PersonenInfos. Its key name is "PersonID", so a map keyed "ID"
	/// does not fit this set.
	/// </summary>
	public static PersonenInfosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenInfos> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PersonenInfosSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The key is "PersonID" rather than "ID". For example, ByKey(3) wraps { "PersonID": 3 } before
	/// the usual formatting.
	/// </summary>
	public static PersonenInfosSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenInfos> _source, Int32 personID)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "PersonID", personID }
		};
		return new PersonenInfosSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into PersonenInfosKinder.
	/// </summary>
	public static PersonenInfosKinderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenInfosKinder> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PersonenInfosKinderSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Back to "ID" for PersonenInfosKinder, even though its related PersonenInfos set above is
	/// keyed by "PersonID".
	/// </summary>
	public static PersonenInfosKinderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<PersonenInfosKinder> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PersonenInfosKinderSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Positionen.
	/// </summary>
	public static PositionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Positionen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PositionenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Positionen.
	/// </summary>
	public static PositionenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Positionen> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PositionenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Postleitzahlen.
	/// </summary>
	public static PostleitzahlenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Postleitzahlen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PostleitzahlenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The key is a numeric Int32 "ID", not a postal code string, so the code itself is not the
	/// value passed here.
	/// </summary>
	public static PostleitzahlenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Postleitzahlen> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PostleitzahlenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Praktika.
	/// </summary>
	public static PraktikaSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Praktika> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new PraktikaSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int64 key under "ID", one of four Int64-keyed sets here along with MedDatTBetreuung,
	/// MedDatUntersuchungen and ProfilingTn.
	/// </summary>
	public static PraktikaSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Praktika> _source, Int64 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new PraktikaSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// A further cast from an EntryBase query, here to Praktika. The path is taken from the cast
	/// query and the context from the original one.
	/// </summary>
	public static PraktikaSingle CastToPraktika(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
	{
		var _targetSource = _source.CastTo<Praktika>();
		return new PraktikaSingle(_source.Context, _targetSource.GetPath(null));
	}

	/// <summary>
	/// Dictionary-keyed lookup into ProducerObjectclassesReg.
	/// </summary>
	public static ProducerObjectclassesRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ProducerObjectclassesReg> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProducerObjectclassesRegSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for ProducerObjectclassesReg.
	/// </summary>
	public static ProducerObjectclassesRegSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ProducerObjectclassesReg> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProducerObjectclassesRegSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Producers.
	/// </summary>
	public static ProducersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Producers> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProducersSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Producers.
	/// </summary>
	public static ProducersSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Producers> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProducersSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Productcategories.
	/// </summary>
	public static ProductcategoriesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Productcategories> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProductcategoriesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Productcategories.
	/// </summary>
	public static ProductcategoriesSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Productcategories> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProductcategoriesSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Products.
	/// </summary>
	public static ProductsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Products> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProductsSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Products, which are a separate set from the Produkte lookups
	/// further down.
	/// </summary>
	public static ProductsSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Products> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProductsSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Produktbilder.
	/// </summary>
	public static ProduktbilderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Produktbilder> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProduktbilderSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key under "ID" for Produktbilder.
	/// </summary>
	public static ProduktbilderSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Produktbilder> _source, Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProduktbilderSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Produkte.
	/// </summary>
	public static ProdukteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Produkte> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProdukteSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// System.Int32 is the same type as the Int32 used elsewhere, so this overload behaves exactly
	/// like the other integer lookups.
	/// </summary>
	public static ProdukteSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Produkte> _source, System.Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProdukteSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into Produktgruppen.
	/// </summary>
	public static ProduktgruppenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Produktgruppen> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProduktgruppenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int32 key, written as System.Int32, under "ID" for Produktgruppen.
	/// </summary>
	public static ProduktgruppenSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<Produktgruppen> _source, System.Int32 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProduktgruppenSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Dictionary-keyed lookup into ProfilingTn.
	/// </summary>
	public static ProfilingTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ProfilingTn> _source, System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys)
	{
		return new ProfilingTnSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// Int64 key under "ID". An int argument widens implicitly, e.g. ByKey(9) builds the same path
	/// as ByKey(9L).
	/// </summary>
	public static ProfilingTnSingle ByKey(this Microsoft.OData.Client.DataServiceQuery<ProfilingTn> _source, Int64 iD)
	{
		System.Collections.Generic.IDictionary<global::System.String, global::System.Object> _keys = new System.Collections.Generic.Dictionary<global::System.String, global::System.Object>
		{
			{ "ID", iD }
		};
		return new ProfilingTnSingle(_source.Context, _source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(_source.Context, _keys)));
	}

	/// <summary>
	/// The last EntryBase cast, to ProfilingTn. As with the others, the result only addresses the
	/// derived record, and the service decides whether the record has that type when the query
	/// runs.
	/// </summary>
	public static ProfilingTnSingle CastToProfilingTn(this Microsoft.OData.Client.DataServiceQuerySingle<EntryBase> _source)
	{
		var _targetSource = _source.CastTo<ProfilingTn>();
		return new ProfilingTnSingle(_source.Context, _targetSource.GetPath(null));
	}
}
