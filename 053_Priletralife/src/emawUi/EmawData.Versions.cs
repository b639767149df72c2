using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using GeschlTyp = Priletra.emaw.Core.emaw218.GeschlTyp;
using EreignisWert = Priletra.life.data.ValueTypeClasses.Ereignis;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// The message part of the version wrappers. Every version's root holds the same elements
    /// (version; daten with traeger, massnahme, kunde and verfahrenszweig; ereignis), but in types of
    /// its own namespace, so they are read here by their element names.
    /// </summary>
    public partial class EmawData<T> : IEmawData
    {
        private readonly Func<T, MemoryStream> writer;

        protected EmawData(T emaw, Func<T, MemoryStream> writer) : this(emaw)
        {
            this.writer = writer;
        }

        private static object P(object o, string name) => o?.GetType().GetProperties().FirstOrDefault(p => p.Name == name)?.GetValue(o);
        private static Guid? ToGuid(object text) => Guid.TryParse(text as string, out var id) ? id : null;
        private static DateTime? ToDate(object datum) => datum?.GetType().GetMethod("ToDate", Type.EmptyTypes)?.Invoke(datum, null) as DateTime?;
        private static int? ToInt(object text) => int.TryParse(text as string, out var i) ? i : null;
        /// <summary>Amounts come as integer and decimal digits, e.g. 12 and 50 for 12,50.</summary>
        private static decimal? ToDecimal(object wert) => wert != null && decimal.TryParse($"{P(wert, "vorkomma")}.{P(wert, "nachkomma")}", NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : null;

        private object Daten => P(emaw, "daten");
        private object EreignisRoh => P(emaw, "ereignis");

        public string Version => P(emaw, "version") as string;
        public string Ereignisart => P(EreignisRoh, "art")?.ToString();
        public string Verfahrenszweig => P(Daten, "verfahrenszweig") as string;
        /// <summary>The reason of a notice (Mitteilung); other events give their name.</summary>
        public string Message => P(EreignisRoh, "anlass") as string ?? EmawData.ArtToText(Ereignisart);
        public string Bemerkung => P(EreignisRoh, "bemerkung") as string;
        public object EreignisObject => EreignisRoh;
        public Type EreignisTyp => EreignisRoh?.GetType();
        public Guid EreignisID => ToGuid(P(EreignisRoh, "ereignisid")) ?? Guid.Empty;
        public Guid? BezugsID => ToGuid(P(EreignisRoh, "bezugsid"));
        public DateTime EreignisDatum => ToDate(P(EreignisRoh, "datum")) ?? DateTime.MinValue;

        /// <summary>
        /// The month or period the event covers, then the customer's name in brackets; readers cut
        /// the name off at the first '['.
        /// </summary>
        public string NamenZusatz
        {
            get
            {
                var e = EreignisRoh;
                var zeit = P(e, "monat") is string monat && P(e, "jahr") is string jahr ? $" {monat}/{jahr}"
                    : P(e, "zeitraum") is { } z ? $" {ToDate(P(z, "von")):d} - {ToDate(P(z, "bis")):d}" : "";
                return P(Daten, "kunde") is { } k ? $"{zeit} [{P(k, "name")}, {P(k, "vorname")}]" : zeit;
            }
        }

        public KundeTyp Kunde => P(Daten, "kunde") is { } k
            ? new KundeTyp
            {
                Kundennummer = P(k, "kundennummer") as string,
                Arbeitsamtsnummer = P(k, "arbeitsamtsnummer") as string,
                CoSachID = ToGuid(P(k, "cosachid")),
                Name = P(k, "name") as string,
                Vorname = P(k, "vorname") as string,
                Geschlecht = (int?)EmawData.GetQlGeschlecht(Enum.TryParse<GeschlTyp>(P(k, "geschlecht")?.ToString(), out var g) ? g : GeschlTyp.U, P(k, "geschlechtSpecified") as bool? ?? true)
            }
            : null;

        public TraegerTyp Träger => P(Daten, "traeger") is { } t
            ? new TraegerTyp
            {
                CoSachID = ToGuid(P(t, "tcosachid")),
                Traegernummer = new TRF(P(t, "traegernummer")?.ToString()),
                Bezeichnung = new BezeichnungTyp { Name = P(P(t, "bezeichnung"), "name") as string, Zusatz = P(P(t, "bezeichnung"), "zusatz") as string }
            }
            : null;

        public MassnahmeTyp Maßnahme => P(Daten, "massnahme") is { } m
            ? new MassnahmeTyp
            {
                Bezeichnung = P(m, "bezeichnung") as string,
                CoSachID = ToGuid(P(m, "mcosachid") ?? P(m, "cosachid")),
                Massnahmenummer = new MRF(P(m, "massnahmenummer")?.ToString()),
                LosNr = ToInt(P(m, "losnummer")),
                LosLfdNr = ToInt(P(m, "losnummerlfdnr")),
                VergabeNr = P(m, "vergabenummer") as string
            }
            : null;

        /// <summary>
        /// With ForceCopy the event is read back from the written document, so changes to the copy
        /// leave this message untouched.
        /// </summary>
        public TE Ereignis<TE>(bool ForceCopy = false) where TE : class =>
            P(ForceCopy ? Helper.GetXmlSerializer<T>().Deserialize(ToStream()) : emaw, "ereignis") as TE;

        public MemoryStream ToStream() => writer(emaw);

        public ZeitraumType GetFörderzeitraum() =>
            P(EreignisRoh, "foerderdauer") is { } f ? new ZeitraumType(ToDate(P(f, "von")), ToDate(P(f, "bis"))) : new ZeitraumType();

        /// <summary>
        /// The newest registration of the customer that is not deleted; without one, the given step
        /// can't run.
        /// </summary>
        public Teilnahmeverlauf GetTn(QlDataContext db, EmawProcess todo = null)
        {
            var id = Kunde?.CoSachID;
            var tn = id == null ? null : db.Teilnahmeverlauf.Where(t => t.EmawDaten.Any(e => e.Kundendaten.CoSachID == id) && !t.TechDaten.Geloescht && !t.Teilnehmer.TechDaten.Geloescht)
                .OrderByDescending(t => t.ID).FirstOrDefault();
            if (tn == null && todo != null)
                todo.IsProcessable = false;
            return tn;
        }

        /// <summary>
        /// The customer's eM@w data; those of a registration and participant that are not deleted
        /// come first.
        /// </summary>
        public TeilnehmerEmawDaten GetTnEmawDaten(QlDataContext db)
        {
            var id = Kunde?.CoSachID;
            return id == null ? null : db.TeilnehmerEmawDaten.Where(e => e.Kundendaten.CoSachID == id)
                .OrderBy(e => e.Registrierung.TechDaten.Geloescht || e.Registrierung.Teilnehmer.TechDaten.Geloescht).ThenByDescending(e => e.ID).FirstOrDefault();
        }

        /// <summary>
        /// The steps of this message: the customer data it carries replace those stored for the
        /// participant where they differ (a step whose values are equal does nothing); the message
        /// dialog's choices save its text as an entry of each chosen kind for the participation;
        /// and the participation takes over the status, dates and events the message carries
        /// (Teilnahmedaten). Without the participation these need, nothing runs. The caller adds
        /// the status step.
        /// </summary>
        public EmawProcess Process(QlDataContext db, EmawMessagePage.DataClass Settings = null)
        {
            var root = new EmawProcess(Settings) { Beschreibung = $"{EmawData.ArtToText(Ereignisart)} vom {EreignisDatum:d}" };
            var kunde = Kunde;
            var daten = kunde == null ? null : GetTnEmawDaten(db);
            if (daten?.Kundendaten != null)
                foreach (var (name, neu) in new (string, object)[] { (nameof(KundeTyp.Kundennummer), kunde.Kundennummer), (nameof(KundeTyp.Name), kunde.Name), (nameof(KundeTyp.Vorname), kunde.Vorname), (nameof(KundeTyp.Geschlecht), kunde.Geschlecht) }.Where(x => x.Item2 != null))
                {
                    var property = typeof(KundeTyp).GetProperty(name);
                    root.AddEntity(new EmawProcessEntity<KundeTyp>(daten.Kundendaten) { Property = property, OldValue = property.GetValue(daten.Kundendaten), NewValue = neu, Beschreibung = $"Kundendaten: {name}" });
                }
            var (verlaufErfolg, sozpädBet, notizen) = (Settings?.SaveVerlaufErfolg == true, Settings?.SaveSozpädBet == true, Settings?.SaveNotizen == true);
            if (!(verlaufErfolg || sozpädBet || notizen || TeilnahmedatenArten.Contains(Ereignisart)))
                return root;
            var tn = GetTn(db, root);
            if (tn == null)
                return root;
            foreach (var eintrag in Einträge(tn, verlaufErfolg, sozpädBet, notizen))
                root.AddEntities(new EmawProcessEntities<EintraegeBase> { DataObjects = db.EintraegeBase, NewValue = eintrag, NewValueDesc = eintrag.Eintrag, Beschreibung = $"Eintrag speichern ({eintrag.GetType().Name})" });
            // The wizard that the dialog starts for a confirmed exit sets the status itself.
            var änderungen = Teilnahmedaten(db, tn, !(Settings?.IsChangingStatus == true && Settings.MaßnahmeAssistent)).ToArray();
            foreach (var (beschreibung, objekt, property, neu) in änderungen)
                root.AddEntity(new EmawProcessEntity<object>(objekt) { Property = property, OldValue = property.GetValue(objekt), NewValue = neu, Beschreibung = beschreibung });
            if (änderungen.Any(x => x.DataObject is ZeitraumType))
                root.AddAction(new EmawProcessFunc<(Teilnahmeverlauf, QlDataContext)>((tn, db))
                {
                    Beschreibung = "Teilnahmezeitraum aus den Abschnitten bilden",
                    Func = p => { Managers.TeilnahmeManager.GenerateTnZeitraum(p.Item1, p.Item2); return true; }
                });
            return root;
        }

        /// <summary>
        /// The message's text (its reason or kind, then its remark) as a new entry of each chosen
        /// kind for the participation, dated to the message, as the entries pages store them.
        /// </summary>
        internal EintraegeBase[] Einträge(Teilnahmeverlauf Tn, bool VerlaufErfolg, bool SozpädBet, bool Notizen)
        {
            var text = string.Join(Environment.NewLine, new[] { Message, Bemerkung }.Where(t => !string.IsNullOrWhiteSpace(t)));
            return new (bool Gewählt, EintraegeBase Eintrag)[] { (VerlaufErfolg, new EintraegeVerlaufsErfolgskontrolle()), (SozpädBet, new EintraegeSozpaedBetreuung()), (Notizen, new EintraegeNotizen()) }
                .Where(x => x.Gewählt)
                .Select(x =>
                {
                    x.Eintrag.TeilnahmeverlaufID = Tn.ID;
                    x.Eintrag.Datum = EreignisDatum;
                    x.Eintrag.Thema = $"EMAW-Nachricht: {EmawData.ArtToText(Ereignisart)}";
                    x.Eintrag.Eintrag = text;
                    x.Eintrag.Sichtbarkeit = 0;
                    return x.Eintrag;
                })
                .ToArray();
        }

        /// <summary>The message kinds whose Teilnahmedaten change the participation.</summary>
        private static readonly string[] TeilnahmedatenArten = { "AGHZusageAA", "AGHAbsageAA", "AGHAustrittVorzeitigVonJC", "AGHBestaetigungAustritt", "AGHAblehnungAustritt" };

        /// <summary>
        /// What the message changes on the participation, its last stage and its eM@w data, as the
        /// data import takes the same messages over: (step, object, property, new value). The JC's
        /// promise makes the participation active and its refusal inactive; an early exit by the
        /// JC and the confirmation of an exit end it as cancelled on the message's date (with
        /// Status; the JC's exit also ends the stage on its exit date); a refused exit opens the
        /// stage's end again. The confirmation and the refusal of an exit, which the message
        /// dialog processes without the status step, record their event on the eM@w data here.
        /// </summary>
        internal IEnumerable<(string Beschreibung, object DataObject, System.Reflection.PropertyInfo Property, object NewValue)> Teilnahmedaten(QlDataContext db, Teilnahmeverlauf Tn, bool Status)
        {
            var status = Ereignisart switch
            {
                "AGHZusageAA" => Teilnahmestatus.Aktiv,
                "AGHAbsageAA" => Teilnahmestatus.Inaktiv,
                "AGHAustrittVorzeitigVonJC" or "AGHBestaetigungAustritt" => Teilnahmestatus.Abgebrochen,
                _ => (Teilnahmestatus?)null
            };
            if (status != null && Status)
            {
                yield return ("Teilnahme: Status", Tn, typeof(Teilnahmeverlauf).GetProperty(nameof(Teilnahmeverlauf.Status)), (int)status);
                yield return ("Teilnahme: Status seit", Tn, typeof(Teilnahmeverlauf).GetProperty(nameof(Teilnahmeverlauf.StatusSeit)), EreignisDatum);
            }
            if (Ereignisart is "AGHAustrittVorzeitigVonJC" or "AGHAblehnungAustritt")
            {
                var austritt = Ereignisart == "AGHAblehnungAustritt" ? null : ToDate(P(EreignisRoh, "austrittsdatum"));
                var stufe = db.TeilnahmeverlaufsStufen.Where(s => s.TeilnahmeverlaufID == Tn.ID && !s.TechDaten.Geloescht).OrderBy(s => s.ID).ToArray().LastOrDefault();
                if (stufe != null && (austritt != null || Ereignisart == "AGHAblehnungAustritt"))
                    yield return ("Abschnitt: tatsächliches Ende", stufe.RealerZeitraum, typeof(ZeitraumType).GetProperty(nameof(ZeitraumType.Bis)), austritt);
            }
            var ereignis = Ereignisart switch
            {
                "AGHBestaetigungAustritt" => GetTnEmawDaten(db)?.AustrittBestätigung,
                "AGHAblehnungAustritt" => GetTnEmawDaten(db)?.AustrittAblehnung,
                _ => null
            };
            if (ereignis != null)
                foreach (var (name, neu) in new (string, object)[] { (nameof(EreignisWert.ID), EreignisID), (nameof(EreignisWert.Erledigt), true), (nameof(EreignisWert.Datum), EreignisDatum) })
                    yield return ($"EMAW-Daten: {EmawData.ArtToText(Ereignisart)} ({name})", ereignis, typeof(EreignisWert).GetProperty(name), neu);
        }

        public List<emawMessageDataElement> ParseData()
        {
            var list = new List<emawMessageDataElement>();
            Parse("Träger", P(Daten, "traeger"), 0, list);
            Parse("Maßnahme", P(Daten, "massnahme"), 0, list);
            Parse("Kunde", P(Daten, "kunde"), 0, list);
            if (Daten != null)
            {
                var vz = new emawMessageDataElement("Verfahrenszweig", 0);
                vz.Content.Add(new TextPairElement("verfahrenszweig", Daten, "verfahrenszweig", IsVZ));
                list.Add(vz);
            }
            return list;
        }

        public List<emawMessageDataElement> ParseEreignis()
        {
            var list = new List<emawMessageDataElement>();
            Parse(EmawData.ArtToText(Ereignisart), EreignisRoh, 0, list);
            return list;
        }

        /// <summary>
        /// One element per object: its plain values become editable pairs, values that write
        /// themselves as text (dates, numbers of the BA) read-only pairs, and nested objects and
        /// lists elements of their own, indented.
        /// </summary>
        private static void Parse(string title, object o, int left, List<emawMessageDataElement> list)
        {
            if (o == null) return;
            var element = o.GetType().GetProperty("bemerkung") != null ? new emawMessageDataElement(title, o, left) : new emawMessageDataElement(title, left);
            list.Add(element);
            foreach (var p in o.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != "bemerkung" && !p.Name.EndsWith("Specified") && !p.IsDefined(typeof(XmlIgnoreAttribute), true)))
            {
                var value = p.GetValue(o);
                if (value == null) continue;
                if (value is string || p.PropertyType.IsValueType)
                    element.Content.Add(new TextPairElement(p.Name, o, p.Name, Validator(p.Name)));
                else if (value is IEnumerable items)
                {
                    var i = 0;
                    foreach (var item in items)
                        if (item is string || item.GetType().IsValueType)
                            element.Content.Add(new TextPairElement(p.Name, item.ToString(), true));
                        else
                            Parse($"{p.Name} {++i}", item, left + 20, list);
                }
                else if (p.PropertyType.GetMethod("ToString", Type.EmptyTypes)?.DeclaringType != typeof(object))
                    element.Content.Add(new TextPairElement(p.Name, value.ToString(), true));
                else
                    Parse(p.Name, value, left + 20, list);
            }
        }

        private static TextPairElement.StringValidate Validator(string name) => name switch
        {
            "cosachid" or "mcosachid" or "tcosachid" or "ereignisid" or "bezugsid" => IsGuid,
            "plz" => IsPlz,
            "email" => IsEmailAddress,
            "telefon" or "mobil" or "fax" => IsAnyhowFormatedNumber,
            "kundennummer" => IsBAKndNr,
            "verfahrenszweig" => IsVZ,
            _ => null
        };

        /// <summary>The participants of a billing message, by their COSACH id.</summary>
        private AghAbrechnungenTn[] TnInMessage(IEnumerable<AghAbrechnungenTn> Tn)
        {
            var ids = (P(EreignisRoh, "teilnehmer") as IEnumerable)?.Cast<object>().Select(t => ToGuid(P(t, "cosachid"))).ToList() ?? new List<Guid?>();
            return Tn.Where(t => ids.Contains(t.CoSachID)).ToArray();
        }

        private static void SetFlag(IEnumerable<AghAbrechnungenTn> Tn, AghAbrechnungTnStatus flag, bool SetTo)
        {
            foreach (var t in Tn)
                t.Status = (int)(SetTo ? (AghAbrechnungTnStatus)t.Status.GetValueOrDefault() | flag : (AghAbrechnungTnStatus)t.Status.GetValueOrDefault() & ~flag);
        }

        /// <summary>
        /// Takes the sums of a payment message into the event's billing row and marks the paid
        /// participants of the billing.
        /// </summary>
        public void FillEreignis(AghAbrechnungenEreignisse Ereignis, AghAbrechnungen Abrechnung = null, QlDataContext db = null)
        {
            if (P(EreignisRoh, "summen") is { } s)
            {
                Ereignis.SummeTNT = ToInt(P(s, "summetnt"));
                Ereignis.SummeTnStunden = (double?)ToDecimal(P(s, "summetnstunden"));
                Ereignis.SummeMKP = ToDecimal(P(s, "summemkp"));
                Ereignis.SummeMAE = ToDecimal(P(s, "summemae"));
                Ereignis.SummeFK = ToDecimal(P(s, "summefk"));
                Ereignis.SummeGesamt = ToDecimal(P(s, "summegesamt"));
            }
            if (Abrechnung != null)
                SetFlag(TnInMessage(db?.AghAbrechnungenTn.Where(t => t.AbrechnungID == Abrechnung.ID).ToArray() ?? Abrechnung.Teilnehmer.ToArray()), AghAbrechnungTnStatus.Auszahlung_Erledigt, true);
        }

        /// <summary>Sets or clears "sent" on the given participants that this message holds; true if it holds any.</summary>
        public bool SetSendAGHMonatsAbrechnungTN(AghAbrechnungenTn[] Tn, bool SetTo)
        {
            var tn = TnInMessage(Tn);
            SetFlag(tn, AghAbrechnungTnStatus.Gesendet, SetTo);
            return tn.Any();
        }

        /// <summary>Marks the billing's participants in this correction as corrected.</summary>
        public void KorrektAGHMonatsabrechnung(QlDataContext db, AghAbrechnungen Abrechnung)
        {
            SetFlag(TnInMessage(db.AghAbrechnungenTn.Where(t => t.AbrechnungID == Abrechnung.ID && !t.TechDaten.Geloescht).ToArray()), AghAbrechnungTnStatus.Korrektur, true);
        }
    }

    /// <summary>
    /// A 2.11 document is read with the 2.12 root: 037's 2.11 types can't be serialized on their own
    /// (they mix in 2.12 types of the same XML names and hold no root), and 2.12 carries the 2.11
    /// events in its own namespace.
    /// </summary>
    public class EmawData211 : EmawData212
    {
        public EmawData211(Stream xmlData) : base(xmlData) { }
    }

    public class EmawData212 : EmawData<Priletra.emaw.Core.emaw212.EmawTyp>
    {
        public EmawData212(Stream xmlData) : this(Priletra.emaw.Core.emaw212.emawXML.getEmawFromXMLStream<Priletra.emaw.Core.emaw212.EmawTyp>(xmlData)) { }
        public EmawData212(Priletra.emaw.Core.emaw212.EmawTyp emaw) : base(emaw, Priletra.emaw.Core.emaw212.emawXML.getXMLStreamFromEmaw) { }
    }

    public class EmawData214 : EmawData<Priletra.emaw.Core.emaw214.EmawTyp>
    {
        public EmawData214(Stream xmlData) : this(Priletra.emaw.Core.emaw214.emawXML.getEmawFromXMLStream<Priletra.emaw.Core.emaw214.EmawTyp>(xmlData)) { }
        public EmawData214(Priletra.emaw.Core.emaw214.EmawTyp emaw) : base(emaw, Priletra.emaw.Core.emaw214.emawXML.getXMLStreamFromEmaw) { }
    }

    public class EmawData215 : EmawData<Priletra.emaw.Core.emaw215.EmawTyp>
    {
        public EmawData215(Stream xmlData) : this(Priletra.emaw.Core.emaw215.emawXML.getEmawFromXMLStream<Priletra.emaw.Core.emaw215.EmawTyp>(xmlData)) { }
        public EmawData215(Priletra.emaw.Core.emaw215.EmawTyp emaw) : base(emaw, Priletra.emaw.Core.emaw215.emawXML.getXMLStreamFromEmaw) { }
    }

    public class EmawData216 : EmawData<Priletra.emaw.Core.emaw216.EmawTyp>
    {
        public EmawData216(Stream xmlData) : this(Priletra.emaw.Core.emaw216.emawXML.getEmawFromXMLStream<Priletra.emaw.Core.emaw216.EmawTyp>(xmlData)) { }
        public EmawData216(Priletra.emaw.Core.emaw216.EmawTyp emaw) : base(emaw, Priletra.emaw.Core.emaw216.emawXML.getXMLStreamFromEmaw) { }
    }

    public class EmawData218 : EmawData<Priletra.emaw.Core.emaw218.EmawTyp>
    {
        public EmawData218(Stream xmlData) : this(Priletra.emaw.Core.emaw218.emawXML.getEmawFromXMLStream<Priletra.emaw.Core.emaw218.EmawTyp>(xmlData)) { }
        public EmawData218(Priletra.emaw.Core.emaw218.EmawTyp emaw) : base(emaw, Priletra.emaw.Core.emaw218.emawXML.getXMLStreamFromEmaw) { }
    }
}
