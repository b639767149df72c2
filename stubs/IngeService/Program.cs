// Stand-in for the BAMF InGe-Online SOAP services (course providers' reports), used by the tests of
// Raldero.bamf.inge. It serves, over HTTPS, the service version that Version.GetVersion picks for today
// for every message family, at /InGeOnline/traeger/<Service>/<major.minor>, with the contracts of
// Raldero.bamf.inge itself (SOAP 1.1, XmlSerializer). Each call must carry the WS-Security user name and
// password it was started with. It keeps what it is told in memory: registrations get an
// Aktenzeichen, course plans and LiD exams a kennung; updates, cancellations and queries of an unknown
// kennung are answered with a SOAP fault. Every answer carries transaction data with a kennung and
// messages.
// Start: dotnet IngeService.dll --urls https://127.0.0.1:PORT --User=NAME --Password=SECRET
//        --Kestrel:Certificates:Default:Path=cert.pfx --Kestrel:Certificates:Default:Password=PFXPASSWORD
// Point the clients at it: INGE_URL=https://127.0.0.1:PORT/InGeOnline/traeger/
using System.Collections;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Raldero.bamf.inge;
using Raldero.bamf.inge.InputMessages;
using SoapCore;
using Version = Raldero.bamf.inge.Version;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddSoapWsSecurityFilter(builder.Configuration["User"], builder.Configuration["Password"]);

// One endpoint per family and environment: the row that the clients pick today.
var endpoints = new Dictionary<string, Type>();
foreach (var type in Enum.GetValues<BamfDatentypen>().Where(x => x != BamfDatentypen.Alle))
    foreach (var test in new[] { false, true })
    {
        var row = Version.GetVersion(DateTime.Now.Date, test, type);
        var message = (InputMessageBase)Activator.CreateInstance(row.MessageType);
        var contract = row.ClientDataType.BaseType.GetGenericArguments()[0];
        endpoints[$"/InGeOnline/traeger/{message.EndpointAddress}{row.Version.ToString(2)}"] = contract;
    }

foreach (var contract in endpoints.Values.Distinct())
    builder.Services.AddSingleton(contract, Answers.Create(contract));

var app = builder.Build();
foreach (var (path, contract) in endpoints)
    ((IApplicationBuilder)app).UseSoapEndpoint(contract, path, new SoapEncoderOptions { MessageVersion = MessageVersion.Soap11 }, SoapSerializer.XmlSerializer);
app.Run();

/// <summary>
/// Answers every operation of a contract: the request wrapper holds the input message, the response
/// wrapper gets a new output message filled from what the stand-in keeps.
/// </summary>
public class Answers : System.Reflection.DispatchProxy
{
    static readonly object Gate = new();
    static readonly Dictionary<string, Dictionary<string, object>> Records = [];
    static int counter;

    public static object Create(Type contract) => Create(contract, typeof(Answers));

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var isAsync = method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>);
        var responseType = isAsync ? method.ReturnType.GetGenericArguments()[0] : method.ReturnType;
        var input = Members(args[0].GetType()).Select(m => Get(args[0], m.Name)).First(x => x != null);
        var response = Activator.CreateInstance(responseType);
        var resultMember = Members(responseType).First();
        var output = Activator.CreateInstance(Type(resultMember));
        string answer;
        lock (Gate)
            answer = Handle(method.Name.Replace("Async", ""), input, output);

        var daten = Make(output, "transaktionsdaten");
        Set(daten, "kennung", $"TX-{Interlocked.Increment(ref counter):D6}");
        var meldungType = Type(Member(daten.GetType(), "meldung")).GetElementType();
        var meldung = Array.CreateInstance(meldungType, 1);
        var first = Activator.CreateInstance(meldungType);
        Set(first, "kennung", "INGE-0000");
        Set(first, "meldung", answer);
        Set(first, "beschreibung", $"Die Nachricht {input.GetType().Name} wurde verarbeitet.");
        Set(first, "sequenz", 1L);
        meldung.SetValue(first, 0);
        Set(daten, "meldung", meldung);

        Set(response, resultMember.Name, output);
        return isAsync ? typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(responseType).Invoke(null, [response]) : response;
    }

    static string Handle(string operation, object input, object output)
    {
        var nurValidieren = Get(input, "transaktionssteuerung.nurValidieren") is true;
        switch (operation)
        {
            case "teilnehmerAnmelden":
                {
                    var az = Next("AZ");
                    Set(output, "bamfAktenzeichen", az);
                    if (!nurValidieren)
                        Keep(az, "anmeldung", input);
                    return $"Teilnehmer angemeldet, BAMF-Aktenzeichen {az}.";
                }
            case "teilnehmerAuskunftAnfordern":
                {
                    var az = (string)Get(input, "teilnehmer.aktenzeichen");
                    var record = Find(az, "Teilnehmer");
                    var daten = Make(output, "teilnehmerAuskunftDaten");
                    Copy(record["anmeldung"], daten);
                    var anmeldung = record["anmeldung"];
                    Copy(Get(anmeldung, "anmeldedaten"), Make(daten, anmeldung.GetType().Name.Contains("Erstverfahren") ? "traegeranmeldungErstverfahren" : "traegeranmeldungWiederholerVerfahren"));
                    // participation: the planned courses that list this participant
                    var kurse = Records.Where(r => r.Value.TryGetValue("kursplanung", out var plan)
                        && ((IEnumerable)Get(plan, "verlauf.teilnehmer") ?? Array.Empty<object>()).Cast<object>().Any(t => (string)Get(t, "aktenzeichen") == az)).ToArray();
                    var teilnahme = Make(daten, "teilnahme");
                    Set(teilnahme, "kursbesuchHinweis", $"{kurse.Length} Kursbesuch(e) bekannt.");
                    var besuchType = Type(Member(teilnahme.GetType(), "kursbesuch")).GetElementType();
                    var besuche = Array.CreateInstance(besuchType, kurse.Length);
                    for (var i = 0; i < kurse.Length; i++)
                    {
                        var plan = kurse[i].Value["kursplanung"];
                        var besuch = Activator.CreateInstance(besuchType);
                        Set(besuch, "kurskennung", kurse[i].Key);
                        Set(besuch, "kursart", Get(plan, "allgemein.kursart"));
                        Copy(Get(plan, "allgemein.traeger"), Make(besuch, "traeger"));
                        var abschnitte = ((IEnumerable)Get(plan, "verlauf.abschnittPlanung")).Cast<object>().ToArray();
                        var abschnittType = Type(Member(besuchType, "kursabschnittBesuch")).GetElementType();
                        var besucht = Array.CreateInstance(abschnittType, abschnitte.Length);
                        for (var j = 0; j < abschnitte.Length; j++)
                        {
                            var abschnitt = Activator.CreateInstance(abschnittType);
                            Set(abschnitt, "kursabschnitt", Get(abschnitte[j], "kursabschnitt"));
                            Set(abschnitt, "kursabschnittBeginn", Get(abschnitte[j], "beginn"));
                            Set(abschnitt, "kursabschnittEnde", Get(abschnitte[j], "ende"));
                            Set(abschnitt, "kursabschnittEndeSpecified", true);
                            besucht.SetValue(abschnitt, j);
                        }
                        Set(besuch, "kursabschnittBesuch", besucht);
                        Set(besuch, "kursbeginn", abschnitte.Select(a => (DateTime)Get(a, "beginn")).DefaultIfEmpty().Min());
                        besuche.SetValue(besuch, i);
                    }
                    Set(teilnahme, "kursbesuch", besuche);
                    return $"Auskunft zum Teilnehmer {az}.";
                }
            case "testereignisMelden":
                Keep((string)Get(input, "teilnehmer.aktenzeichen") ?? Next("TE"), "sprachtest", input);
                return "Testereignis gemeldet.";
            case "kursplanungErfassen":
                {
                    var kennung = Next("K");
                    Set(Make(output, "kurs"), "kennung", kennung);
                    if (!nurValidieren)
                        Keep(kennung, "kursplanung", Get(input, "kursplanung"));
                    return $"Kursplanung erfasst, Kurskennung {kennung}.";
                }
            case "kursplanungAktualisieren":
                {
                    var kennung = (string)Get(input, "kurs.kennung");
                    Find(kennung, "Kurs")["kursplanung"] = Get(input, "kursplanung");
                    return $"Kursplanung {kennung} aktualisiert.";
                }
            case "kursplanungStornieren":
                {
                    var kennung = (string)Get(input, "kurs.kennung");
                    Find(kennung, "Kurs");
                    Records.Remove(kennung);
                    return $"Kursplanung {kennung} storniert.";
                }
            case "kursplanungAuskunftAnfordern":
                {
                    var kennung = (string)Get(input, "kursplanungKennung");
                    var record = Find(kennung, "Kurs");
                    // version 1.0 answers with the plan's general data and course flow in one kursdaten element
                    var plan = record["kursplanung"];
                    var kursplanung = Make(output, "kursplanung");
                    var kursdaten = Member(kursplanung.GetType(), "kursdaten") != null ? Make(kursplanung, "kursdaten") : kursplanung;
                    foreach (var part in new[] { plan, Get(plan, "allgemein"), Get(plan, "verlauf") })
                        Copy(part, kursdaten);
                    Copy(Get(plan, "verlauf"), kursplanung);
                    return $"Auskunft zur Kursplanung {kennung}.";
                }
            case "kursbeginnMelden":
            case "kursabschnittbeginnMelden":
            case "kursabschnittAktualisieren":
            case "kursortAenderungenMelden":
            case "abrechnungAbschnittMelden":
                {
                    var kennung = (string)Get(input, "kurs.kennung") ?? (string)Get(input, "kursabschnitt.kurs.kennung");
                    var record = Find(kennung, "Kurs");
                    foreach (var part in new[] { "kursbeginn", "kursabschnitt", "kursortAenderungen", "abrechnungsrelevanteKursabschnittsdaten" })
                        if (Member(input.GetType(), part) != null && Get(input, part) != null)
                            record[operation == "kursabschnittAktualisieren" ? "kursabschnittAktualisierung" : part] = Get(input, part);
                    return $"Meldung {operation} zum Kurs {kennung} angenommen.";
                }
            case "kursAuskunftAnfordern":
                {
                    var kennung = (string)Get(input, "kurs.kennung");
                    var record = Find(kennung, "Kurs");
                    Copy(record["kursplanung"], Make(output, "kursplanung"));
                    if (record.TryGetValue("kursabschnitt", out var abschnitt) || record.TryGetValue("kursbeginn", out abschnitt))
                        Copy(abschnitt, Make(output, "kursabschnittsbeginn"));
                    if (record.TryGetValue("kursbeginn", out var beginn))
                        Copy(Get(beginn, "kurs"), Make(output, "kursDaten"));
                    return $"Auskunft zum Kurs {kennung}.";
                }
            case "pruefungErfassen":
                {
                    var kennung = Next("P");
                    Set(Make(output, "pruefung"), "kennung", kennung);
                    if (!nurValidieren)
                        Keep(kennung, "pruefungDaten", Get(input, "pruefungDaten"));
                    return $"LiD-Prüfung erfasst, Kennung {kennung}.";
                }
            case "pruefungAktualisieren":
            case "pruefungStornieren":
            case "pruefungTeilnehmendeMelden":
            case "pruefungAuskunftAnfordern":
                {
                    var kennung = (string)Get(input, "pruefung.kennung");
                    var record = Find(kennung, "LiD-Prüfung");
                    if (operation == "pruefungAktualisieren")
                        record["pruefungDaten"] = Get(input, "pruefungDaten");
                    if (operation == "pruefungStornieren")
                        Records.Remove(kennung);
                    if (operation == "pruefungTeilnehmendeMelden")
                    {
                        record["gefoerdert"] = Get(input, "gefoerdert");
                        var personen = ((IEnumerable)Get(input, "selbstzahlend") ?? Array.Empty<object>()).Cast<object>().ToArray();
                        var elementType = Type(Member(output.GetType(), "selbstzahlend")).GetElementType();
                        var selbstzahlend = Array.CreateInstance(elementType, personen.Length);
                        for (var i = 0; i < personen.Length; i++)
                        {
                            var person = Activator.CreateInstance(elementType);
                            Set(person, "kennung", Next("S"));
                            Copy(personen[i], Make(person, "personenDaten"));
                            selbstzahlend.SetValue(person, i);
                        }
                        record["selbstzahlend"] = selbstzahlend;
                        Set(output, "selbstzahlend", selbstzahlend);
                    }
                    if (operation == "pruefungAuskunftAnfordern")
                    {
                        var auskunft = Make(output, "auskunft");
                        Copy(record["pruefungDaten"], auskunft);
                        if (record.TryGetValue("gefoerdert", out var gefoerdert))
                            Copy(new Dictionary<string, object> { ["gefoerdert"] = gefoerdert, ["selbstzahlend"] = record["selbstzahlend"] }, auskunft);
                    }
                    return $"LiD-Prüfung {kennung}: {operation} verarbeitet.";
                }
            default:
                // The stub answers only the operations listed above; any other operation of the
                // contract gets this SOAP fault, while the real service answers it.
                throw new FaultException(new FaultReason($"Die Operation {operation} wird nicht unterstützt."), new FaultCode("Client"), operation);
        }
    }

    static string Next(string prefix) => $"{prefix}-{Interlocked.Increment(ref counter):D6}";

    static void Keep(string kennung, string part, object value)
    {
        if (!Records.TryGetValue(kennung, out var record))
            Records[kennung] = record = [];
        record[part] = value;
    }

    // An unknown kennung is the caller's fault: the service answers with a SOAP fault.
    static Dictionary<string, object> Find(string kennung, string what) =>
        kennung != null && Records.TryGetValue(kennung, out var record) ? record
            : throw new FaultException(new FaultReason($"{what} mit der Kennung '{kennung}' ist nicht bekannt."), new FaultCode("Client"), what);

    // ---- members by name: the proxies of the versions differ in their types, not in their names ----
    static IEnumerable<MemberInfo> Members(Type type) =>
        type.GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m is FieldInfo || m is PropertyInfo p && p.CanWrite && p.GetIndexParameters().Length == 0);

    static MemberInfo Member(Type type, string name) => Members(type).FirstOrDefault(m => m.Name == name);

    static Type Type(MemberInfo member) => member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;

    static object Get(object target, string path)
    {
        foreach (var name in path.Split('.'))
        {
            if (target == null)
                return null;
            if (target is IDictionary<string, object> map)
            {
                target = map.TryGetValue(name, out var v) ? v : null;
                continue;
            }
            var member = Member(target.GetType(), name);
            target = member switch { FieldInfo f => f.GetValue(target), PropertyInfo p => p.GetValue(target), _ => null };
        }
        return target;
    }

    static void Set(object target, string name, object value)
    {
        switch (Member(target.GetType(), name))
        {
            case FieldInfo f: f.SetValue(target, value); break;
            case PropertyInfo p: p.SetValue(target, value); break;
        }
    }

    static object Make(object target, string name)
    {
        var value = Get(target, name);
        if (value == null)
            Set(target, name, value = Activator.CreateInstance(Type(Member(target.GetType(), name))));
        return value;
    }

    /// <summary>Copies the members that source and target share by name, depth first.</summary>
    static void Copy(object source, object target)
    {
        if (source == null || target == null)
            return;
        var names = source is IDictionary<string, object> map ? map.Keys : Members(source.GetType()).Select(m => m.Name);
        foreach (var name in names)
        {
            var member = Member(target.GetType(), name);
            var value = Get(source, name);
            if (member == null || value == null)
                continue;
            var type = Type(member);
            if (type.IsInstanceOfType(value) && (type.IsValueType || type == typeof(string) || value.GetType() == type))
                Set(target, name, value);
            else if (type.IsArray && value is IEnumerable items && value is not string)
            {
                var list = items.Cast<object>().ToArray();
                var array = Array.CreateInstance(type.GetElementType(), list.Length);
                for (var i = 0; i < list.Length; i++)
                {
                    var element = Convert(list[i], type.GetElementType());
                    array.SetValue(element, i);
                }
                Set(target, name, array);
            }
            else if (!type.IsValueType && type != typeof(string) && !value.GetType().IsValueType && value is not string)
            {
                var inner = Activator.CreateInstance(type);
                Copy(value, inner);
                Set(target, name, inner);
            }
            else if (Convert(value, type) is { } converted)
                Set(target, name, converted);
        }
    }

    static object Convert(object value, Type type)
    {
        if (type.IsInstanceOfType(value) && (type.IsValueType || type == typeof(string)))
            return value;
        if (type == typeof(string))
            return value.ToString();
        if (type.IsValueType || value is string)
        {
            try { return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type); }
            catch (Exception) { return null; }
        }
        var inner = Activator.CreateInstance(type);
        Copy(value, inner);
        return inner;
    }
}
