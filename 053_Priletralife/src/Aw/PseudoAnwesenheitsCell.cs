/*
 * An IAnwesenheitsCell built from plain values rather than a grid cell. Each of the four key
 * properties looks up its Anwesenheitsschluessel by ID in Keys on first read and caches the match.
 * The setters of those properties ignore assignments, so keys follow only their ID properties. A
 * key that is already cached is not looked up again when its ID changes. Keys must be assigned
 * before any key with an ID is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Aw;

public class PseudoAnwesenheitsCell : IAnwesenheitsCell
{
    public int TnvID;
    public IEnumerable<Anwesenheitsschluessel> Keys { get; set; }

    /// <summary>
    /// OffDay and Datum have only getters, so their values are set through these public fields.
    /// </summary>
    public bool _OffDay = false;
    public bool OffDay { get => _OffDay; }
    public System.DateTime _Datum;
    public DateTime Datum { get => _Datum; }
    public int AwMinuten { get; set; }
    public int FehlMinuten { get; set; }
    public int PlanAwMinuten { get; set; }
    public string? Bemerkungen { get; set; }
    public string? Anhörung { get; set; }
    public int? PlanungsschluesselID { get; set; }
    public int? Planungsschluessel2ID { get; set; }
    public int? AnwesenheitsschluesselID { get; set; }
    public int? Anwesenheitsschluessel2ID { get; set; }

    private Anwesenheitsschluessel? _Planungsschluessel = null;
    public Anwesenheitsschluessel? Planungsschluessel
    {
        get
        {
            // A miss, meaning no ID or no key with that ID, leaves the cache null, so the lookup
            // is tried again on the next read.
            if (_Planungsschluessel is null)
            {
                if (PlanungsschluesselID.HasValue)
                    _Planungsschluessel = Keys.Where(k => k.ID == PlanungsschluesselID).FirstOrDefault();
            }
            return _Planungsschluessel;
        }
        // Assignments are ignored; the key comes only from PlanungsschluesselID.
        set
        {
        }
    }

    private Anwesenheitsschluessel? _Planungsschluessel2 = null;
    public Anwesenheitsschluessel? Planungsschluessel2
    {
        get
        {
            if (_Planungsschluessel2 is null)
            {
                if (Planungsschluessel2ID.HasValue)
                    _Planungsschluessel2 = Keys.Where(k => k.ID == Planungsschluessel2ID).FirstOrDefault();
            }
            return _Planungsschluessel2;
        }
        set
        {
        }
    }

    private Anwesenheitsschluessel? _Anwesenheitsschluessel = null;
    public Anwesenheitsschluessel? Anwesenheitsschluessel
    {
        get
        {
            if (_Anwesenheitsschluessel is null)
            {
                if (AnwesenheitsschluesselID.HasValue)
                    _Anwesenheitsschluessel = Keys.Where(k => k.ID == AnwesenheitsschluesselID).FirstOrDefault();
            }
            return _Anwesenheitsschluessel;
        }
        set
        {
        }
    }
    private Anwesenheitsschluessel? _Anwesenheitsschluessel2 = null;
    public Anwesenheitsschluessel? Anwesenheitsschluessel2
    {
        get
        {
            if (_Anwesenheitsschluessel2 is null)
            {
                // The same first-read lookup as above, here for the secondary attendance key.
                if (Anwesenheitsschluessel2ID.HasValue)
                    _Anwesenheitsschluessel2 = Keys.Where(k => k.ID == Anwesenheitsschluessel2ID).FirstOrDefault();
            }
            return _Anwesenheitsschluessel2;
        }
        set
        {
        }
    }
}
