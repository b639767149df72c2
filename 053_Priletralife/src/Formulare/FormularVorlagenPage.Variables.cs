/*
 * Builds the extra input variables offered for a form template, choosing them by the template's
 * DokumentID. Two switch statements run one after the other. The first covers report forms whose
 * inputs depend on a numbered "Berichtsanlass" selection. The second covers certificates,
 * applications and project reports, and returns an empty array for any id neither switch names.
 * Dependent inputs are linked to a controlling selector or checkbox by subscribing their
 * ValueChanged to its PropertyChanged, and their Containlist holds the controlling values they
 * belong to. One certificate looks up the payer and its main address through db and TnData, and
 * one report reads the active contract's start date.
 */
using Raldero.Infrastructure.Analyzer;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Containers;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Types;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Formulare
{
/// <summary>
/// Interaktionslogik für FormularVorlagenPage.xaml
/// </summary>
public partial class FormularVorlagenPage : BasePage
{
/// <summary>
/// Casts DokumentID to FormularEnum and returns a freshly built array for that id. The handlers
/// wired here therefore only connect variables created in the same call, and nothing is shared
/// between calls. An id with no named case ends in the second switch's default and yields an empty
/// array.
/// </summary>
public Variable[] GetVariables(Formularvorlagen Formularvorlage)
{
// Every case in this switch returns and there is no default. Any id not listed here therefore
// falls through to the second switch below.
switch ((FormularEnum)Formularvorlage.DokumentID)
{
// NEIN, Einscheiden, Aktivierung + PAT
case FormularEnum._7031_DafuerNein:
// The two case labels share one body, so both templates get the same selector and the same
// dependents.
case FormularEnum._7031DafuerNein2:
{
// Each Tuple pairs the visible text with the numeric code that becomes Value. Dependents refer to
// these codes, not to list positions. The codes are chosen per form and need not be consecutive.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Unzureichende Mitwirkung des Teilnehmers", 2),
  new Tuple<string, int>("Abbruch des Teilnehmers", 3),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer", 4),
  new Tuple<string, int>("Zwischenbericht", 5)
  }
};
// Containlist [2, 3] ties the reason text to codes 2 and 3. For example, choosing "Abbruch des
// Teilnehmers" (3) matches this text and the "am:" date, but not the "ab:" date, which lists only
// 2.
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [2, 3]
};
// Subscribing to the selector's PropertyChanged lets the reason text react to every later
// selection change. It has to happen before Value is assigned below, or the starting value would
// pass this variable by.
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAb = new VariableDate
{ Name = "ab:",
  Containlist = [2]
};
variableBerichtsanlass.PropertyChanged += variableAb.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Red hint tied to code 5, the "Zwischenbericht" entry, so it belongs only to that choice. For
// code 2 the matching dependents are the reason text and "ab:", and for code 3 the reason text and
// "am:".
var variableHinweis = new VariableComment
{ Comment = "Dieses Formular enthält standardmäßig nicht den Anlass \"Zwischenbericht\". Sprechen Sie die Verwendung als Zwischenbericht daher mit Ihrer Agentur ab.",
  Containlist = [5],
  Foreground = System.Windows.Media.Brushes.Red
};
variableBerichtsanlass.PropertyChanged += variableHinweis.ValueChanged;
// Assigned only after all four subscriptions, so any change notification from this setter reaches
// every dependent. The form starts on code 1, and no dependent of this form lists code 1.
variableBerichtsanlass.Value = 1;

// Selector first, then its dependents; the dependents are only linked to the selector object, not
// to their place in this array.
return
[
variableBerichtsanlass,
variableGruende,
variableAb,
variableAm,
variableHinweis
];
}

// NEIN, Einscheiden, Aktivierung + PAT
case FormularEnum._7048NEG2CSMassnahmeverh:
{
// Keeps the code numbers of the shared numbering: Abbruch stays 3 and the end entry stays 4, even
// though code 2 is not offered here.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Abbruch des Teilnehmers", 3),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer", 4)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [2, 3]
};
// Same wiring as the first case, without an "ab:" date.
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
var variableHinweis = new VariableComment
{ Comment = "Dieses Formular enthält standardmäßig nicht den Anlass \"Zwischenbericht\". Sprechen Sie die Verwendung als Zwischenbericht daher mit Ihrer Agentur ab.",
  Containlist = [5],
  Foreground = System.Windows.Media.Brushes.Red
};
variableBerichtsanlass.PropertyChanged += variableHinweis.ValueChanged;
// Assigned after the subscriptions, as above, so the dependents receive the starting code 1.
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm,
variableHinweis
];
}

// ASA 4 EGZ Coaching individuell
case FormularEnum._7126ASA4EGZ:
{
// Offers codes 1, 3 and 4 with the wording "teilnehmende Person" and "Zuweisungsdauer".
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt der teilnehmenden Person", 1),
  new Tuple<string, int>("Abbruch durch die teilnehmende Person", 3),
  new Tuple<string, int>("Zum Ende der Zuweisungsdauer", 4)
  }
};
// Only code 3 (Abbruch) is listed here, unlike the [2, 3] of the first case. Choosing 3 matches
// both this text and the "am:" date.
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
var variableHinweis = new VariableComment
{ Comment = "Dieses Formular enthält standardmäßig nicht den Anlass \"Zwischenbericht\". Sprechen Sie die Verwendung als Zwischenbericht daher mit Ihrer Agentur ab.",
  Containlist = [5],
  Foreground = System.Windows.Media.Brushes.Red
};
variableBerichtsanlass.PropertyChanged += variableHinweis.ValueChanged;
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm,
variableHinweis
];
}

// ASA 4 EGZ Coaching Gruppen
case FormularEnum._7131Coachinggruppen4EGZ:
{
// Selector only. With no dependents there is nothing to subscribe, so setting Value to 1 simply
// preselects the first entry.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
   Values = new[]
  {
  new Tuple<string, int>("Nichtantritt der teilnehmenden Person", 1),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer", 4)
  }
};
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass
];
}

// ASA 4 EGZ Training
case FormularEnum._7127ASA4EGZ:
{
// Code 3 here means termination by the "Bedarfsträger" rather than by the participant, yet the
// reason and date still belong to 3.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt der teilnehmenden Person", 1),
  new Tuple<string, int>("Abbruch durch den Bedarfsträger", 3),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer Abschlussbericht", 4)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Assigned after both subscriptions so the two dependents start in step with code 1.
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm
];
}

// Kontra|PLUS, Einscheiden, Aktivierung + PAT
case FormularEnum._7063KontraPLUS2:
// Both templates share this body; entry 4 reads "one week before the end" instead of "at the end".
case FormularEnum._7050DafuerKontraPLUS:
{
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Unzureichende Mitwirkung des Teilnehmers", 2),
  new Tuple<string, int>("Abbruch des Teilnehmers", 3),
  new Tuple<string, int>("Eine Woche vor Ende der Teilnahmedauer", 4)
  }
};
// Code 2 (insufficient cooperation) matches this text and the "ab:" date. Code 3 (Abbruch) matches
// this text and the "am:" date.
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [2, 3]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAb = new VariableDate
{ Name = "ab:",
  Containlist = [2]
};
variableBerichtsanlass.PropertyChanged += variableAb.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAb,
variableAm
];
}

// NEIN, Einscheiden, Bewerbungstraining und Abstimmung
case FormularEnum._7054NEG2CSBewerberWS:
{
// This form numbers differently: 2 is Abbruch and 3 is a participant-related report. The
// dependents therefore use [2] and [2, 3] instead of [2, 3] and [3].
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Abbruch des Teilnehmers", 2),
  new Tuple<string, int>("Teilnehmerbezogener Bericht", 3)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [2]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [2]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Outlook text without an LLName. It belongs to both the Abbruch code 2 and the report code 3.
var variableAusblick = new VariableText
{ Name = "Ausblick/ Empfehlungen / alternative Perspektiven :",
  Containlist = [2, 3]
};
variableBerichtsanlass.PropertyChanged += variableAusblick.ValueChanged;
// Set after the three subscriptions so all dependents receive the starting code 1.
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm,
variableAusblick
];
}

// NEIN, Einscheiden, Matrix, Algebla, Aktivierung + PAT
case FormularEnum._7041DafuerNein:
{
// Five codes, split into halfway (4) and end (5) of the individual attendance period.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Unzureichende Mitwirkung des Teilnehmers", 2),
  new Tuple<string, int>("Abbruch des Teilnehmers", 3),
  new Tuple<string, int>("Ablauf der Hälfte der individuellen Teilnahmedauer des Teilnehmers", 4),
  new Tuple<string, int>("Ende der individuellen Teilnahmedauer des Teilnehmers", 5)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [2, 3]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAb = new VariableDate
{ Name = "ab:",
  Containlist = [2]
};
variableBerichtsanlass.PropertyChanged += variableAb.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Lists every code except 1. For example, choosing 4 or 5 matches only this outlook text, while 2
// also matches the reason text and "ab:", and 3 also matches the reason text and "am:".
var variableAusblick = new VariableText
{ Name = "Ausblick/ Empfehlungen / alternative Perspektiven :",
  Containlist = [2, 3, 4, 5]    };
variableBerichtsanlass.PropertyChanged += variableAusblick.ValueChanged;
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAb,
variableAm,
variableAusblick
];
}

// NEIN, Einscheiden, Algebla, Aktivierung + PAT
case FormularEnum._7046DafuerAlgebla:
{
// Codes jump to 4 and 5 for Abbruch and end. Choosing 4 matches both the reason text, which lists
// [3, 4], and the date, which lists [4].
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Abbruch des Teilnehmers", 4),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer", 5)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [3, 4]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [4]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Starting code 1 matches neither dependent.
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm
];
}

// NEIN, Arbeitsbezogen - Bewerbung und Integration
case FormularEnum._7067NEG2CSNichtGruen:
{
// Offers codes 1, 4, 5 and 6. Only code 4 (termination by the participant) has dependents, namely
// the reason text and the date.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt der teilnehmenden Person", 1),
  new Tuple<string, int>("Abbruch durch die teilnehmende Person", 4),
  new Tuple<string, int>("Zum Ende der Zuweisungsdauer", 5),
  new Tuple<string, int>("Zwischenbericht", 6)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [4]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [4]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Assigned after both subscriptions, as in the other report cases.
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm
];
}

// NEIN, Zuweisungs-/ Beratungsphase
case FormularEnum._7069NEG2CSNichtGruen1:
{
// Selector only, with codes 1, 5 and 6. Value 1 preselects "Nichtantritt".
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt der teilnehmenden Person", 1),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer", 5),
  new Tuple<string, int>("Zwischenbericht", 6)
  }
};
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass
];
}

// NEIN Auszeit  Algebla, Aktivierung + PAT
case FormularEnum._7043KontraPlus3EGZAkz:
{
// Same numbering as the previous id with an added code 4. Only that code has dependents here.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt der teilnehmenden Person", 1),
  new Tuple<string, int>("Abbruch durch den Bedarfsträger", 4),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer Abschlussbericht", 5),
  new Tuple<string, int>("Zwischenbericht", 6)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [4]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [4]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAm
];
}

// STEP2WORK, Einscheiden, Bewerbungstraining und Abstimmung
case FormularEnum._7057Step2WorkAEPT:
{
// Five consecutive codes. For example, code 3 (insufficient cooperation) matches the reason text
// and "ab:", and code 4 (Abbruch) matches the reason text and "am:". Codes 1, 2 and 5 have no
// dependents.
var variableBerichtsanlass = new VariableSelectPair<int>
{ Name = "Berichtsanlass:",
  Values = new[]
  {
  new Tuple<string, int>("Nichtantritt des Teilnehmers", 1),
  new Tuple<string, int>("Unmöglichkeit der Kontaktaufnahme", 2),
  new Tuple<string, int>("Unzureichende Mitwirkung des Teilnehmers", 3),
  new Tuple<string, int>("Abbruch des Teilnehmers", 4),
  new Tuple<string, int>("Zum Ende der Teilnahmedauer", 5)
  }
};
var variableGruende = new VariableText
{ Name = "Gründe/Anlässe:",
  LLName = "GrndeAnlsse",
  Containlist = [3, 4]
};
variableBerichtsanlass.PropertyChanged += variableGruende.ValueChanged;
var variableAb = new VariableDate
{ Name = "ab:",
  Containlist = [3]
};
variableBerichtsanlass.PropertyChanged += variableAb.ValueChanged;
var variableAm = new VariableDate
{ Name = "am:",
  Containlist = [4]
};
variableBerichtsanlass.PropertyChanged += variableAm.ValueChanged;
// Assigned after the three subscriptions so each dependent gets the starting code.
variableBerichtsanlass.Value = 1;

return
[
variableBerichtsanlass,
variableGruende,
variableAb,
variableAm
];
}
}

// Reached only for ids the first switch does not handle. Here dependents hang off checkboxes, so
// Containlist holds true or false instead of codes.
switch ((FormularEnum)Formularvorlage.DokumentID)
{
// Ausweisung
case FormularEnum._7047Ausweisung:
{
// Plain checkbox. Its Value is set in the initializer and nothing subscribes to it. Where both are
// given, LLName differs from Name by leaving out the umlaut letters, as
// "IntegrationsbedrftigSorgerechtKind" shows.
var variableSorgerechtKind = new VariableBoolean
{ GroupName = "Integrationsbedürftigkeit:",
  Name = "IntegrationsbedürftigSorgerechtKind",
  LLName = "IntegrationsbedrftigSorgerechtKind",
  DescriptionText = "Ich habe das Sorgerecht für ein in Deutschland lebendes minderjähriges Kind",
  Value = false
};
// No Value in the initializer. The value is assigned after the subscription below so the linked
// text sees it.
var variableSonstigerGrund = new VariableBoolean
{ Name = "IntegrationsbedürftigSonstigerGrund",
  LLName = "IntegrationsbedrftigSonstigerGrund",
  DescriptionText = "Sonstige Gründe",
};
// Containlist [true] ties the free-text reason to the checked state of "Sonstige Gründe".
var variableGrund = new VariableText
{ Name = "Grund:",
  Containlist = [true]
};
variableSonstigerGrund.PropertyChanged += variableGrund.ValueChanged;
// Assigned after the subscription, so any notification from the setter reaches variableGrund and
// it starts in line with an unchecked box.
variableSonstigerGrund.Value = false;

return
[
variableSorgerechtKind,
variableSonstigerGrund,
variableGrund
];
}

// Einbürgerung
case FormularEnum._7051Einbuergerung:
{
// Defaults to the current year. Mask "####" takes four digits, and the custom format "0" writes
// the number as an integer without group separators.
var variableJahrEinreise = new VariableNumber
{ Name = "Jahr der Einreise:",
  LLName = "Jahr_der_Einreise",
  Value = DateTime.Now.Year,
  Mask = "####",
  Format = "0"
};
// The first box of the entry-reason group carries the GroupName. The following boxes in the group
// leave it unset.
var variableDeutscherEhegatte = new VariableBoolean
{ GroupName = "Grund der Einreise:",
  Name = "GrundEinreiseDeutscherEhegatte",
  DescriptionText = "Familiennachzug zu einem deutschen Ehegatten (Nachweis der deutschen Staatsangehörigkeit beifügen)",
  Value = false
};
var variableAuslaendischerEhegatte = new VariableBoolean
{ Name = "GrundEinreiseAusländischerEhegatte",
  LLName = "GrundEinreiseAuslndischerEhegatte",
  DescriptionText = "Familiennachzug zu einem ausländischen Ehegatten (Kopie des aktuellen Aufenthaltstitels des Ehegatten beifügen)",
  Value = false
};
// Same pattern as before: the Value is assigned only after the text below subscribes.
var variableEinreiseSonstigerGrund = new VariableBoolean
{ Name = "GrundEinreiseSonstigerGrund",
  DescriptionText = "Sonstige Gründe",
};
var variableEinreisegrund = new VariableText
{ Name = "Einreisegrund:",
  Containlist = [true]
};
// Links the entry-reason text to "Sonstige Gründe" for the entry group. The application group
// below gets its own pair.
variableEinreiseSonstigerGrund.PropertyChanged += variableEinreisegrund.ValueChanged;
variableEinreiseSonstigerGrund.Value = false;
// Starts the application-reason group, where two fixed reasons are followed by a "Sonstige Gründe"
// box with its own linked text.
var variableNiederlassungserlaubnis = new VariableBoolean
{ GroupName = "Begründung des Antrags:",
  Name = "GrundAntragNiederlassungserlaubnis",
  DescriptionText = "Nachweis ausreichender Kenntnisse der deutschen Sprache und Grundkenntnisse der Rechts-und Gesellschaftsordnung und der Lebensverhältnisse im Bundesgebiet für die Erteilung einer NIEDERLASSUNGSERLAUBNIS. Ein entsprechender Nachweis, dass ein Verfahren zum Erhalt einer Niederlassungserlaubnis bereits läuft, ist beizufügen.",
  Value = false
};
var variableEinbuergerung = new VariableBoolean
{ Name = "GrundAntragEinbürgerung",
  LLName = "GrundAntragEinbrgerung",
  DescriptionText = "Nachweis ausreichender Kenntnisse der deutschen Sprache für die EINBÜRGERUNG",
  Value = false
};
var variableAntragSonstigerGrund = new VariableBoolean
{ Name = "GrundAntragSonstigerGrund",
  DescriptionText = "Sonstige Gründe",
};
var variableAntragsgrund = new VariableText
{ Name = "Antragsgrund:",
  Containlist = [true]
};
// Subscribes and then assigns false, the same order as for the entry group above.
variableAntragSonstigerGrund.PropertyChanged += variableAntragsgrund.ValueChanged;
variableAntragSonstigerGrund.Value = false;

return
[
variableJahrEinreise,
variableDeutscherEhegatte,
variableAuslaendischerEhegatte,
variableEinreiseSonstigerGrund,
variableEinreisegrund,
variableNiederlassungserlaubnis,
variableEinbuergerung,
variableAntragSonstigerGrund,
variableAntragsgrund
];
}

// Orientierungskurs
case FormularEnum._7120Orientierungskurs:
// Created inline, since no variable needs a name for wiring. The year field matches the one for
// the naturalisation form. All six boxes share the "Auskunft:" GroupName, start unchecked and are
// not linked to each other.
return
[
new VariableNumber
{ Name = "Jahr der Einreise:",
  LLName = "Jahr_der_Einreise",
  Value = DateTime.Now.Year,
  Mask = "####",
  Format = "0"
},
new VariableBoolean
{ GroupName = "Auskunft:",
  Name = "IstAsylbewerber",
  DescriptionText = "Tn ist Asylbewerberin oder Asylbewerber.",
  Value = false
},
new VariableBoolean
{ GroupName = "Auskunft:",
  Name = "HatDuldung",
  DescriptionText = "Tn besitzt eine Duldung nach § 60a Abs. 2 S. 3 AufenthG, eine Ausbildungsduldung nach § 60c AufenthG oder eine Beschäftigungsduldung nach § 60d AufenthG.",
  Value = false
},
new VariableBoolean
{ GroupName = "Auskunft:",
  Name = "HatAufenthaltserlaubnis",
  DescriptionText = "Tn besitzt eine Aufenthaltserlaubnis gemäß § 24 AufenthG oder § 25 Abs. 5 AufenthG.",
  Value = false
},
new VariableBoolean
{ GroupName = "Auskunft:",
  Name = "HatDeutscheStaatsangehoerigkeit",
  DescriptionText = "Tn besitzt die deutsche Staatsangehörigkeit, verfüge nicht über ausreichende Kenntnisse der deutschen Sprache und bin besonderer Weise integrationsbedürftig. (z. B. Ich habe das Sorgerecht für ein in Deutschland lebendes minderjähriges Kind, oder sonstige Gründe)",
  Value = false
},
new VariableBoolean
{ GroupName = "Auskunft:",
  Name = "IstEuStaatsangehoeriger",
  DescriptionText = "Tn ist Staatsangehörige oder Staatsangehöriger eines Mitgliedstaates der EU.",
  Value = false
},
new VariableBoolean
{ GroupName = "Auskunft:",
  Name = "IstSonstigerAuslaender",
  DescriptionText = "Tn ist sonstiger Ausländer oder sonstige Ausländerin (z. B. Ich besitze einen Aufenthaltstitel).",
  Value = false
}
];

// Empfehlung Entfernungspauschale
case FormularEnum._7119Entfernung:
// The kilometre and euro fields use the "n2" mask, the two-decimal numeric pattern, and have no
// Value, so they start empty. The ÖPNV box is not linked to the ticket fields, which stay
// available whatever its state.
return
[
new VariableNumber
{ Name = "Entfernung (km):",
  LLName = "Entfernung",
  Mask = "n2"
},
new VariableBoolean
{ GroupName = "Kursort mit ÖPNV erreichbar:",
  Name = "Kursort mit ÖPNV erreichbar:",
  LLName = "OepnvKursortErreichbar",
  DescriptionText = "Gibt an, ob der Tn den Kursort mit ÖPNV (Öffentlicher Personennahverkehr) zumutbar erreichen kann.",
  Value = false
},
new VariableNumber
{ Name = "Kosten ÖPNV Ticket (EUR):",
  LLName = "OepnvTicketKosten",
  Mask = "n2"
},
new VariableText
{ Name = "Name des Tickets:",
  LLName = "OepnvTicketName"
}
];

// KV
case FormularEnum._7107Teilnahmebescheinigung:
// One confirmation box that starts checked. Its LLName "Bestaetigung" replaces the umlaut with
// "ae".
return
[
new VariableBoolean
{ GroupName = "Bestätigung:",
  Name = "Bestätigung",
  LLName = "Bestaetigung",
  DescriptionText = "Die bisherige ordnungsgemäße Teilnahme an einem Integrationskurs wird bestätigt.",
  Value = true
}
];

// Bescheinigung zur Vorlage bei der örtlich zuständigen Agentur für Arbeit/
case FormularEnum._7045FAV:
{
// No Value, so the date starts empty, and Nulltext holds the "Einreisedatum" placeholder.
var einreise = new VariableDate
{         Name = "Tag der Einreise:",
          Nulltext = "Einreisedatum"
        };

       // Gets a Value only if the lookup below finds a payer. Otherwise it keeps its placeholder
       // text describing the expected address form.
       var dienststelle = new VariableText
       {         Name = "Dienststelle der BA:",
          Nulltext = "Agentur für Arbeit, Straße, Plz Ort"
       };

       // Without an active registration both lookups are skipped and dienststelle stays without a
       // value.
       if (TnData.ActiveRegistration != null)
{
        // First source: the Teilnahmeverlauf row whose ID equals the active registration's ID and
        // whose DebitorID is set. Its Debitor.Debitor is taken as the payer, and FirstOrDefault
        // gives null when no such row exists.
        var kostenträger = db.Teilnahmeverlauf
                            .Where(x => x.ID == TnData.ActiveRegistration.ID && x.DebitorID !=null)
                            .Select(x => x.Debitor.Debitor)
                            .FirstOrDefault();

     // Falls back to the contract only when the registration itself names no debtor.
     if (kostenträger == null)
{
     // Fallback over the contract's debtors. OrderByDescending on the bool IstPrimaer sorts true
     // before false, so a primary debtor wins: for rows flagged (false, true) the second is taken.
     // The result is null when the contract has no debtors.
     kostenträger = db.AuftraegeDebitoren
                            .Where(x => x.AuftragID == TnData.ActiveRegistration.AuftragID)
                            .OrderByDescending(x => x.IstPrimaer)
                            .Select(x => x.Debitor)
                            .FirstOrDefault();
}

     // A payer found by either route fills in dienststelle. With none, the field is left
     // untouched.
     if (kostenträger != null)
{
// First non-deleted main address of the payer's company, or null when it has none.
var Anschrift = db.FirmenAdressen.Where(x => x.TechDaten.Geloescht == false && x.IstHauptanschrift == true && x.FirmaId == kostenträger.ID).FirstOrDefault();
  // Joins Name1 and the address text with ", " via ConcatString. With no address, or a null
  // Anschrift, an empty string is passed as the second part.
  dienststelle.Value = kostenträger.Firmenname.Name1.ConcatString(Anschrift == null || Anschrift.Anschrift == null ? "" : Anschrift.Anschrift.ToString(),", ");
}
}

// Returns the date and the authority text, in that order.
return
[
einreise,
dienststelle
];
}

// Selbstständigkeitsbericht
case FormularEnum._7067BerichtKOASelbststaendigkeit:
{
// Section headings with only a Name. They are not wired to anything, and the return array places
// each one before the variables of its section.
VariableTopic MassnahmeTopic = new()
{
Name = "Angaben zur Maßnahme"
};

VariableTopic TeilnehmerdatenTopic = new()
{
Name = "Angaben zu Teilnehmern"
};

VariableTopic FinanzierungTopic = new()
{
Name = "Angaben zur Finanzierung der Maßnahme"
};

VariableTopic AnmerkungenTopic = new()
{
Name = "Anregungen/Kritik"
};

VariableTopic AnlagenTopic = new()
{
Name = "Anlagen"
};

// Read once from AuftragContainer and captured by the query for the period start.
var aktivAuftragID = AuftragContainer.AktivAuftragID;

var variableZeitraum = new VariableComment
{ Comment = "Zeitraum des Berichts"
};
// Start of the report period: the active contract's Zeitraum.Von. SingleOrDefault gives the
// default when no contract has that ID and throws if more than one matches.
var variableZeitraumVon = new VariableDate
{ Name = "von:",
  LLName = "ZeitraumVon",
  Value =  db.Auftraege.Where(x => x.ID == aktivAuftragID).Select(x => x.Zeitraum.Von).SingleOrDefault()
};

// The end of the period defaults to today, with the time part cut off by .Date.
var variableZeitraumBis = new VariableDate
{ Name = "bis:",
  LLName = "ZeitraumBis",
  Value =  DateTime.Now.Date
};

// Checked in its initializer, before the texts below subscribe, so no notification reaches them
// for this starting value. They are therefore created with Visibility.Collapsed, the state that
// fits a checked box.
var variableVorgabeFür1 = new VariableBoolean
{ GroupName = "Die Maßnahme wird durchgeführt:",
  Name = "21_EinsatzTräger",
  LLName = "21_EinsatzTrger",
  DescriptionText = "beim Träger",
  Value = true
};
// Containlist [false] ties the workplace text to the unchecked box, that is, to the measure not
// being run at the provider. AllowReturns is set for this text.
var variableVorgabeFür2 = new VariableText
{ Name = "in der Einsatzstelle:",
  LLName = "21_Stelle",
  Nulltext = "",
  Visibility= Visibility.Collapsed,
  Containlist = [false],
  AllowReturns = true
};
var variableVorgabeFür3 = new VariableText
{ Name = "in:",
  LLName = "21_StelleOrt",
  Nulltext = "",
  Visibility= Visibility.Collapsed,
  Containlist = [false],
  AllowReturns = true
};
// Both place fields subscribe to the same checkbox, so one change of it reaches both.
variableVorgabeFür1.PropertyChanged += variableVorgabeFür2.ValueChanged;
variableVorgabeFür1.PropertyChanged += variableVorgabeFür3.ValueChanged;

// A label row with its own LLName. The answer text follows as a separate variable.
var variableZielerreichen1 = new VariableComment
{
 Comment = "Stand der in der Maßnahme durchgeführten Arbeiten:",
 LLName = "22_ErgebnisseLabel"
 };
// Empty Name with a zero-width first column, so no label column is used and the row holds only the
// text box.
var variableZielerreichen2 = new VariableText
{
Name = "",
LLName = "22_Ergebnisse",
FirstColumnWidth = new GridLength(0),
AllowReturns = true
};

// Starts checked, with its explanation text tied to false and created collapsed to match.
var variableZielerreichen3 = new VariableBoolean
{
         GroupName = "",
          Name = "23_Manahme_entsprechend_Antrag_durchgefuehrt",
          DescriptionText = "Die Maßnahme wird entsprechend Ihrem Antrag und den im Anerkennungs-/Änderungsbescheid genannten Auflagen und Bedingungen durchgeführt. Wenn nein, beschreiben Sie die Änderungen und warum diese erforderlich waren. Fügen Sie ggfs. Unterlagen bei.",
          Value = true,
          FirstColumnWidth = new GridLength(0)
};
var variableZielerreichen4_1 = new VariableText
{
Name = "Änderungen:",
LLName = "23_Aenderungen",
Nulltext = "eingetretene Änderungen mit Begründung",
Visibility = Visibility.Collapsed,
Containlist = [false],
AllowReturns = true
};
// Links the changes text to the "per application" box; it belongs to the unchecked state.
variableZielerreichen3.PropertyChanged += variableZielerreichen4_1.ValueChanged;

// Starts unchecked. Its explanation is tied to true and also created collapsed, which matches the
// unchecked start.
var variableZielerreichen5 = new VariableBoolean
{
GroupName = "",
Name = "24_Schwierigkeiten",
DescriptionText = "Während der Maßnahme sind Schwierigkeiten/Beschwerden oder sonstige Ereignisse aufgetreten.",
Value = false,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen6_1 = new VariableText
{ Name = "Erläuterung:",
  LLName = "24_SchwierigkeitenGrund",
  Nulltext = "Bitte hier näher erläutern.",
  Visibility = Visibility.Collapsed,
  Containlist = [true],
  AllowReturns = true
};
variableZielerreichen5.PropertyChanged += variableZielerreichen6_1.ValueChanged;

// Starts unchecked and controls three texts (authority, occasion, result). Each is tied to true
// and subscribes separately below.
var variableZielerreichen7 = new VariableBoolean
{
GroupName = "",
Name = "25_Pruefung",
DescriptionText = "Während der Maßnahme erfolgte eine Prüfung seitens der gemeinsamen Einrichtung, des Bundesrechnungshofes oder anderer öffentlicher Stellen (.z.B. Finanzamt, Einzugsstelle oder Landesbehörden).",
Value = false,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen7_1 = new VariableText
{ Name = "Prüfende Stelle:",
  LLName = "25_PruefungStelle",
  Nulltext = "die Stelle die die Prüfung veranlasst hat.",
  Containlist = [true],
  Visibility = Visibility.Collapsed,
  AllowReturns = true
};
// Each of the three audit texts needs its own subscription, since a handler only reaches the
// variable that registered it.
variableZielerreichen7.PropertyChanged += variableZielerreichen7_1.ValueChanged;
var variableZielerreichen7_2 = new VariableText
{ Name = "Anlass:",
  LLName = "25_PruefungAnlass",
  Nulltext = "Der Anlass für die Prüfung",
  Containlist = [true],
  Visibility = Visibility.Collapsed,
  AllowReturns = true
};
variableZielerreichen7.PropertyChanged += variableZielerreichen7_2.ValueChanged;
var variableZielerreichen7_3 = new VariableText
{ Name = "Ergebnis:",
  LLName = "25_PruefungErgebnis",
  Nulltext = "Der Anlass für die Prüfung",
  Containlist = [true],
  Visibility = Visibility.Collapsed,
  AllowReturns = true
};
variableZielerreichen7.PropertyChanged += variableZielerreichen7_3.ValueChanged;

// Starts checked. The explanation is tied to false, so it belongs to participants being used
// outside the approved work.
var variableZielerreichen11 = new VariableBoolean
{
    GroupName = "",
         Name = "32_Rahmenarbeit",
         DescriptionText = "Die Teilnehmer werden ausschließlich im Rahmen der genehmigten Arbeiten und Stellenbeschreibung eingesetzt.",
         Value = true,
         FirstColumnWidth = new GridLength(0)
};
var variableZielerreichen11_1 = new VariableText
{
Name = "Erläuterung:",
LLName = "32_RahmenarbeitGrund",
Nulltext = "Erläuterung der Art, Umfang und Gründe.",
Visibility = Visibility.Collapsed,
Containlist = [false],
AllowReturns = true
};
variableZielerreichen11.PropertyChanged += variableZielerreichen11_1.ValueChanged;

// Starts checked. The reason and extent text is tied to false, for work done away from the
// approved site.
var variableZielerreichen12 = new VariableBoolean
{
GroupName = "",
Name = "33_EinsatzgenehmigterStandort",
DescriptionText = "Die Teilnehmer werden am genehmigten Maßnahmeort beschäftigt. Wenn nein, begründen Sie die Arbeiten an einem anderen Ort und geben Sie an, in welchem Umfang diese Arbeiten mit wie vielen Arbeitnehmern ausgeführt wurden.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen12_1 = new VariableText
{
Name = "Grund/Umfang:",
Visibility = Visibility.Collapsed,
LLName = "33_EinsatzgenehmigterStandortGrund",
Nulltext = "Grund und Umfang der Arbeiten",
Containlist = [false],
AllowReturns = true
};
variableZielerreichen12.PropertyChanged += variableZielerreichen12_1.ValueChanged;

// Starts checked. The explanation is tied to false, for conditions that were not kept.
var variableZielerreichen13 = new VariableBoolean
{
GroupName = "",
Name = "34_AuflagenBeschaeftigung",
DescriptionText = "Die Teilnehmer werden entsprechend den sonstigen Auflagen und Bedingungen beschäftigt.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen13_1 = new VariableText
{
Name = "Erläuterung:",
LLName = "34_AuflagenBeschaeftigungGrund",
Nulltext = "Hier näher erläutern",
Visibility = Visibility.Collapsed,
Containlist = [false],
AllowReturns = true
};
variableZielerreichen13.PropertyChanged += variableZielerreichen13_1.ValueChanged;

// Plain checkbox without dependents, even though its text asks for a financing proof. That
// attachment is offered as a separate box in the attachments section.
var variableZielerreichen14 = new VariableBoolean
{
GroupName = "",
Name = "41_BeteiligungDritter",
DescriptionText = "Ein Dritter hat sich an der Finanzierung der Maßnahme beteiligt. Wenn ja, fügen Sie den ausgefüllten Finanzierungsnachweis bei.",
Value = false,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen15 = new VariableBoolean
{
GroupName = "",
Name = "42_Einnahmen",
DescriptionText = "Die Maßnahme führte zu Einnahmen. Wenn ja, fügen Sie den ausgefüllten Finanzierungsnachweis bei.",
Value = false,
FirstColumnWidth = new GridLength(0)
};

// Free text for suggestions and criticism, without a label column and with AllowReturns set.
var variableTages3 = new VariableText
{
Name = "",
LLName = "5_Kritik",
Nulltext = "bitte eingeben",
FirstColumnWidth = new GridLength(0),
AllowReturns= true
};

var variableAnlagenHinweis = new VariableComment
{ Comment = "Anlagen sind grundsätzlich per Post zu übermitteln."
};

// Only LLName and no Name, so the row is identified to the output by LLName alone.
var variableAnlagenFinanzierungsnachweise = new VariableBoolean
{
LLName="AnlagenFinanzierungsnachweiseBoolean",
Value = false,
DescriptionText = "Finanzierungsnachweis (Vordruck AGH 3c)",
FirstColumnWidth = new GridLength(0)

};

var variableAnlagenNachweise = new VariableBoolean
{
LLName="AnlagenNachweise",
Value = false,
DescriptionText = "weitere Anlagen (Anzahl und Art eingeben)",
FirstColumnWidth = new GridLength(0)
};

// Tied to the checked "weitere Anlagen" box. Unlike the zero-width rows it gets a 26-unit first
// column, and it starts collapsed, matching the unchecked box.
var variableAnlagenNachweiseWeitere = new VariableText
{
Name = "",
LLName = "AnlagenNachweiseWeitere",
AllowReturns = true,
Nulltext = "z.B. 1x Begründung zu 2.3",
Visibility = Visibility.Collapsed,
Containlist = [true],
FirstColumnWidth = new GridLength(26)
};

variableAnlagenNachweise.PropertyChanged += variableAnlagenNachweiseWeitere.ValueChanged;

// The period comment and dates come before the first heading. Each heading then precedes the
// variables of its section.
return
[
variableZeitraum,
variableZeitraumVon,
variableZeitraumBis,
MassnahmeTopic,
variableVorgabeFür1,
variableVorgabeFür2,
variableVorgabeFür3,
variableZielerreichen1,
variableZielerreichen2,
variableZielerreichen3,
variableZielerreichen4_1,
variableZielerreichen5,
variableZielerreichen6_1,
variableZielerreichen7,
variableZielerreichen7_2,
variableZielerreichen7_3,
variableZielerreichen7_1,
TeilnehmerdatenTopic,
variableZielerreichen11,
variableZielerreichen11_1,
variableZielerreichen12,
variableZielerreichen12_1,
variableZielerreichen13,
variableZielerreichen13_1,
FinanzierungTopic,
variableZielerreichen14,
variableZielerreichen15,
AnmerkungenTopic,
variableTages3,
AnlagenTopic,
variableAnlagenHinweis,
variableAnlagenFinanzierungsnachweise,
variableAnlagenNachweise,
variableAnlagenNachweiseWeitere
];
}

// Abschlussbericht
case FormularEnum._7067KOASelbststaendigkeitAbschlussbericht:
{
// Final-report variant of the previous case, with past-tense texts and an extra heading for where
// participants went afterwards.
VariableTopic MassnahmeTopic = new()
{
Name = "Angaben zur Maßnahme"
};

VariableTopic TeilnehmerdatenTopic = new()
{
Name = "Angaben zu Teilnehmern"
};

VariableTopic TeilnehmerverbleibdatenTopic = new()
{
Name = "Angaben zum Verbleib der Teilnehmer"
};

VariableTopic FinanzierungTopic = new()
{
Name = "Angaben zur Finanzierung der Maßnahme"
};

VariableTopic AnmerkungenTopic = new()
{
Name = "Anregungen/Kritik"
};

VariableTopic AnlagenTopic = new()
{
Name = "Anlagen"
};

// Starts checked, with the two place texts tied to false and collapsed, as in the interim report.
var variableVorgabeFür1 = new VariableBoolean
{
GroupName = "Die Maßnahme wurde durchgeführt:",
Name = "21_EinsatzTräger",
LLName = "21_EinsatzTrger",
DescriptionText = "beim Träger",
Value = true
};
var variableVorgabeFür2 = new VariableText
{
Name = "in der Einsatzstelle:",
LLName = "21_Stelle",
Nulltext = "",
Visibility = Visibility.Collapsed,
Containlist = [false],
AllowReturns = true
};
// Here each subscription follows its text's creation directly. The order does not matter, since
// the controlling box does not change in this method.
variableVorgabeFür1.PropertyChanged += variableVorgabeFür2.ValueChanged;
var variableVorgabeFür3 = new VariableText
{
Name = "in:",
LLName = "21_StelleOrt",
Nulltext = "",
Visibility = Visibility.Collapsed,
Containlist = [false],
AllowReturns = true
};
variableVorgabeFür1.PropertyChanged += variableVorgabeFür3.ValueChanged;

var variableZielerreichen1 = new VariableComment
{
Comment = "Ergebnis(se) der während der Maßnahme durchgeführten Arbeiten (Kurzdarstellung):",
LLName = "22_ErgebnisseLabel"
};

var variableFachlichePerfomance0 = new VariableText
{
Name = "",
LLName = "22_Ergebnisse",
FirstColumnWidth = new GridLength(0),
AllowReturns = true
};

// Starts checked, meaning detailed documentation follows later. The reason text is tied to false,
// for when it does not follow.
var variableFachlichePerfomance5 = new VariableBoolean
{
GroupName = "",
Name = "23_Doku_nachreichen",
DescriptionText = "Ausführliche Dokumentation der Maßnahme (z.B. Ausgangslage, Durchführung, vermittelte Kenntnisse, ausgeübte/fertiggestellte ARbeiten, Wirkungen, Vermittlungserfolge, Öffentlichkeitsarbeit) wird nachgereicht.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableFachlichePerfomance5_1 = new VariableText
{
Name = "Grund:",
LLName = "23_Doku_nachreichen_Grund",
Nulltext = "bitte näher begründen",
Visibility = Visibility.Collapsed,
Containlist = [false]
};
variableFachlichePerfomance5.PropertyChanged += variableFachlichePerfomance5_1.ValueChanged;

// Starts checked, with the changes text tied to false and collapsed.
var variableFachlichePerfomance1_4 = new VariableBoolean
{
GroupName = "",
Name = "24_Manahme_entsprechend_Antrag_durchgefuehrt",
DescriptionText = "Die Maßnahme wurde entsprechend Ihrem Antrag und den im Anerkennungs-/Änderungsbescheid genannten Auflagen und Bedingungen durchgeführt. Wenn nein, beschreiben Sie die Änderungen und warum diese erforderlich waren. Fügen Sie ggfs. Unterlagen bei.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableFachlichePerfomance1_4_1 = new VariableText
{
Name = "Änderungen:",
LLName = "23_Aenderungen",
Nulltext = "eingetretene Änderungen mit Begründung",
Visibility = Visibility.Collapsed,
Containlist = [false],
AllowReturns = true
};
variableFachlichePerfomance1_4.PropertyChanged += variableFachlichePerfomance1_4_1.ValueChanged;

// Starts unchecked, with the explanation tied to true.
var variableFachlichePerfomance2_2 = new VariableBoolean
{
GroupName = "",
Name = "25_Schwierigkeiten",
DescriptionText = "Während der Maßnahme sind Schwierigkeiten/Beschwerden oder sonstige Ereignisse aufgetreten.",
Value = false,
FirstColumnWidth = new GridLength(0)
};

var variableFachlichePerfomance3_2 = new VariableText
{
Name = "Erläuterung:",
LLName = "25_SchwierigkeitenGrund",
Nulltext = "Bitte hier näher erläutern.",
Visibility = Visibility.Collapsed,
Containlist = [true],
AllowReturns = true
};
variableFachlichePerfomance2_2.PropertyChanged += variableFachlichePerfomance3_2.ValueChanged;

// Starts unchecked and controls three audit texts, all tied to true and each subscribed
// separately.
var variableFachlichePerfomance4_2 = new VariableBoolean
{
GroupName = "",
Name = "26_Pruefung",
DescriptionText = "Während der Maßnahme erfolgte eine Prüfung seitens der gemeinsamen Einrichtung, des Bundesrechnungshofes oder anderer öffentlicher Stellen (.z.B. Finanzamt, Einzugsstelle oder Landesbehörden).",
Value = false,
FirstColumnWidth = new GridLength(0)
};

var variableFachlichePerfomance4_3 = new VariableText
{
Name = "Prüfende Stelle:",
LLName = "26_PruefungStelle",
Nulltext = "die Stelle die die Prüfung veranlasst hat.",
Containlist = [true],
Visibility = Visibility.Collapsed,
AllowReturns = true
};
variableFachlichePerfomance4_2.PropertyChanged += variableFachlichePerfomance4_3.ValueChanged;
var variableFachlichePerfomance4_4 = new VariableText
{
Name = "Anlass:",
LLName = "26_PruefungAnlass",
Nulltext = "Der Anlass für die Prüfung",
Containlist = [true],
Visibility = Visibility.Collapsed,
AllowReturns = true
};
variableFachlichePerfomance4_2.PropertyChanged += variableFachlichePerfomance4_4.ValueChanged;
var variableFachlichePerfomance4_5 = new VariableText
{
Name = "Ergebnis:",
LLName = "26_PruefungErgebnis",
Nulltext = "Der Anlass für die Prüfung",
Containlist = [true],
Visibility = Visibility.Collapsed,
AllowReturns = true
};
variableFachlichePerfomance4_2.PropertyChanged += variableFachlichePerfomance4_5.ValueChanged;

// Plain checkbox that starts checked, confirming that the allowance list is attached. No dependent
// is linked to it.
var variableZielerreichen8 = new VariableBoolean
{
GroupName = "",
Name = "31_Mehraufwandsentschaedigung",
DescriptionText = "Aufstellung und Nachweis über gezahlte Mehraufwandsentschädigung ist beigefügt.",
Value = true,
FirstColumnWidth = new GridLength(0)
};
// Starts checked. Its explanation is tied to false and lacks AllowReturns, unlike the interim
// report's version.
var variableZielerreichen9 = new VariableBoolean
{
GroupName = "",
Name = "32_Rahmenarbeit",
DescriptionText = "Die Teilnehmer wurden ausschließlich im Rahmen der genehmigten Arbeiten und Stellenbeschreibung eingesetzt.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen10 = new VariableText
{
Name = "Erläuterung:",
LLName = "32_RahmenarbeitGrund",
Nulltext = "Erläuterung der Art, Umfang und Gründe.",
Visibility = Visibility.Collapsed,
Containlist = [false]
};
variableZielerreichen9.PropertyChanged += variableZielerreichen10.ValueChanged;

// Starts checked, with the reason, extent and headcount text tied to false.
var variableZielerreichen11 = new VariableBoolean
{
GroupName = ":",
Name = "33_EinsatzgenehmigterStandort",
DescriptionText = "Die Teilnehmer wurden am genehmigten Standort eingesetzt.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen11_1 = new VariableText
{
Name = "Grund, Umfang und Anzahl der Arbeitnehmer:",
Visibility = Visibility.Collapsed,
LLName = "33_EinsatzgenehmigterStandortGrund",
Nulltext = "Grund und Umfang der Arbeiten",
Containlist = [false]
};
variableZielerreichen11.PropertyChanged += variableZielerreichen11_1.ValueChanged;

// Starts checked, with the explanation tied to false.
var variableZielerreichen12 = new VariableBoolean
{
GroupName = "",
Name = "34_AuflagenBeschaeftigung",
DescriptionText = "Die Teilnehmer wurden entsprechend den sonstigen Auflagen und Bedingungen beschäftigt.",
Value = true,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen12_1 = new VariableText
{
Name = "Erläuterung:",
LLName = "34_AuflagenBeschaeftigungGrund",
Nulltext = "Erläuterung warum nicht.",
Visibility = Visibility.Collapsed,
Containlist = [false]
};
variableZielerreichen12.PropertyChanged += variableZielerreichen12_1.ValueChanged;

// A label row followed by the free text for placement support, which has no label column.
var variableZielerreichen13Label = new VariableComment
{
Comment = "Wie wurden die Vermittlungsbemühungen der Teilnehmer unterstützt (z.B. Begleitung bei Vorstellungsgesprächen, Empfehlungen bei Arbeitgebern)?",
LLName = "41_VermittlungsbemhungenLabel"
};

var variableZielerreichen13 = new VariableText
{
Name = "",
LLName = "41_Vrmittlungsbemuehungen",
Nulltext = "Vermittlungsbemühungen",
FirstColumnWidth = new GridLength(0),
AllowReturns = true
};

// Starts unchecked. The list of taken-over participants is tied to true and created collapsed.
var variableVerblieben1 = new VariableBoolean
{
GroupName = "",
Name = "42_TeilnehmerDauerarbeitsverhaeltnis",
DescriptionText = "Es wurden Teilnehmer in ein Dauerarbeitsverhältnis beim Träger übernommen. Wenn ja, bitte Name, Zeitpunkt und Tätigkeit angeben.",
Value = false,
FirstColumnWidth = new GridLength(0)
};
var variableVerblieben1_1 = new VariableText
{
Name = "Auflistung:",
LLName = "42_TeilnehmerDauerarbeitsverhaeltnisListe",
Nulltext = "Name, Zeitpunkt und Tätigkeit.",
Visibility = Visibility.Collapsed,
Containlist = [true]
};
variableVerblieben1.PropertyChanged += variableVerblieben1_1.ValueChanged;

// Label row whose text asks for no values below 3. The bounds of the counts below follow it.
var variableVerblieben2Label = new VariableComment
{
Comment = "Angaben über den Verbleib der Teilnehmer nach der Maßnahme (keine Werte kleiner als 3 eintragen):",
LLName = "43_VerbleibLabel"
};

// MinValue 3 and MaxValue 200 bound each destination count. The other eight destination counts
// below use the same bounds and no starting Value.
var variableVerblieben2 = new VariableNumber
{
Name = "Arbeitsstelle unbefristet:",
LLName = "43_ArbeitsstelleUnbefristet",
MinValue= 3,
MaxValue= 200,
};

var variableVerblieben3 = new VariableNumber
{
Name = "Arbeitsstelle befristet:",
LLName = "43_ArbeitsstelleBefristet",
MinValue= 3,
MaxValue= 200,
};

var variableVerblieben4 = new VariableNumber
{
Name = "Bundeswehr:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Bundeswehr"
};
var variableVerblieben5= new VariableNumber
{
Name = "Schule/Studium:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Schule_Studium"
};
var variableVerblieben6= new VariableNumber
{
Name = "Mutterschaft/Elternzeit:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Mutterschaft_Elternzeit"
};
var variableVerblieben7 = new VariableNumber
{
Name = "Rente:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Rente"
};
var variableVerblieben8 = new VariableNumber
{
Name = "Arbeitslos:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Arbeitslos"
};
var variableVerblieben9 = new VariableNumber
{
Name = "Sonstiges:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Sonstiges"
};
var variableVerblieben10 = new VariableNumber
{
Name = "Unbekannt:",
MinValue= 3,
MaxValue= 200,
LLName = "43_Unbekannt"
};

// Financing boxes without dependents, as in the interim report but numbered 51 and 52.
var variableZielerreichen14 = new VariableBoolean
{
GroupName = "",
Name = "51_BeteiligungDritter",
DescriptionText = "Ein Dritter hat sich an der Finanzierung der Maßnahme beteiligt. Wenn ja, fügen Sie den ausgefüllten Finanzierungsnachweis bei.",
Value = false,
FirstColumnWidth = new GridLength(0)
};

var variableZielerreichen15 = new VariableBoolean
{
GroupName = "",
Name = "52_Einnahmen",
DescriptionText = "Die Maßnahme führte zu Einnahmen. Wenn ja, fügen Sie den ausgefüllten Finanzierungsnachweis bei.",
Value = false,
FirstColumnWidth = new GridLength(0)
};

// A comment row without LLName, giving examples for the criticism field that follows.
var variableUnterschriftsart2 = new VariableComment { Comment = "(z.B. Teilnehmerauswahl, Zusammenarbeit mit der gemeinsamen Einrichtung)" };

var variableAnmerkungen1 = new VariableText
{
Name = "",
LLName = "6_Kritik",
Nulltext = "bitte eingeben",
FirstColumnWidth = new GridLength(0),
AllowReturns = true
};

var variableAnlagenHinweis = new VariableComment
{
Comment = "Anlagen sind grundsätzlich per Post zu übermitteln. Geben Sie Art und Anzahl der Anlagen an:"
};

// Combined checkbox and count. It starts unchecked, the count is bounded to 1 to 200, and the
// caption is set through Description rather than DescriptionText. The three entries below follow
// the same pattern.
var variableAnlagenNachweise = new VariableBooleanNumberCombination
{
LLName="AnlagenNachweise",
Value = false,
MinValue = 1,
MaxValue = 200,
Description = "Nachweis(e) über ausgezahlte Mehraufwandsentschädigung",
FirstColumnWidth = new GridLength(0)
};

var variableAnlagenFinanzierungsnachweise = new VariableBooleanNumberCombination
{
LLName="AnlagenFinanzierungsnachweise",
Value = false,
MinValue = 1,
MaxValue = 200,
Description = "Finanzierungsnachweis",
FirstColumnWidth = new GridLength(0)
};

var variableAnlagenTeilnehmerBeurteilungen = new VariableBooleanNumberCombination
{
LLName="AnlagenTeilnehmerBeurteilungen",
Value = false,
MinValue = 1,
MaxValue = 200,
Description = "Teilnehmerbeurteilung/en",
FirstColumnWidth = new GridLength(0)
};

var variableAnlagenMaßnahmedokumentation = new VariableBooleanNumberCombination
{
LLName="AnlagenManahmedokumentation",
Value = false,
MinValue = 1,
MaxValue = 200,
Description = "Maßnahmedokumentation",
FirstColumnWidth = new GridLength(0)
};

// Six headings, each placed before its section. The trailing comma inside the collection
// expression is allowed.
return
[
MassnahmeTopic,
variableVorgabeFür1,
variableVorgabeFür2,
variableVorgabeFür3,
variableZielerreichen1,
variableFachlichePerfomance0,
variableFachlichePerfomance5,
variableFachlichePerfomance5_1,
variableFachlichePerfomance1_4,
variableFachlichePerfomance1_4_1,
variableFachlichePerfomance2_2,
variableFachlichePerfomance3_2,
variableFachlichePerfomance4_2,
variableFachlichePerfomance4_4,
variableFachlichePerfomance4_5,
variableFachlichePerfomance4_3,
TeilnehmerdatenTopic,
variableZielerreichen8,
variableZielerreichen9,
variableZielerreichen10,
variableZielerreichen11,
variableZielerreichen11_1,
variableZielerreichen12,
variableZielerreichen12_1,
TeilnehmerverbleibdatenTopic,
variableZielerreichen13Label,
variableZielerreichen13,
variableVerblieben1,
variableVerblieben1_1,
variableVerblieben2Label,
variableVerblieben2,
variableVerblieben3,
variableVerblieben4,
variableVerblieben5,
variableVerblieben6,
variableVerblieben7,
variableVerblieben8,
variableVerblieben9,
variableVerblieben10,
FinanzierungTopic,
variableZielerreichen14,
variableZielerreichen15,
AnmerkungenTopic,
variableUnterschriftsart2,
variableAnmerkungen1,
AnlagenTopic,
variableAnlagenHinweis,
variableAnlagenNachweise,
variableAnlagenFinanzierungsnachweise,
variableAnlagenTeilnehmerBeurteilungen,
variableAnlagenMaßnahmedokumentation,
];
}

// Teilnahmebescheinigung Alpha
case FormularEnum._7100Alpbescheinigung:
{
// Confirmation box that starts checked. Its LLName "Besttigung" drops the umlaut, while the
// general certificate above uses "Bestaetigung".
var variable3 = new VariableBoolean
{
GroupName = "Bestätigung:",
Name = "Bestätigung",
LLName = "Besttigung",
DescriptionText = "Die bisherige ordnungsgemäße Teilnahme an einem Alphabetisierungskurs wird bestätigt.",
Value = true
};

// Fixed text naming the 900-hour allowance, followed by the date field for when the last section
// ends.
var variable5 = new VariableComment
{
Comment = "Der Teilnehmer/ die Teilnehmerin hat individuell das ihm/ihr zur Verfügung stehende Kontingent von 900 Unterrichtsstunden vollständig verbraucht bzw. befindet sich derzeit im 9. Kursabschnitt. Der letzte Sprachkursabschnitt wurde / wird vorraussichtlich beendet sein am:"
};

// Empty Name, so the date row has no label and follows directly under the comment above.
var variableEndeDatum = new VariableDate
{
LLName="Ende",
Name = ""
};

return
[
variable3,
variable5,
variableEndeDatum,
];
}

// Teilnahmebescheinigung DAZ
case FormularEnum._7103Bescheinigung:
{
// Language-course variant with a 600-hour text and no confirmation box.
var variable3 = new VariableComment
{
Comment = "Der Teilnehmer/ die Teilnehmerin hat individuell das ihm/ihr zur Verfügung stehende Kontingent von 600 Unterrichtsstunden vollständig verbraucht bzw. befindet sich derzeit im 6. Kursabschnitt. Der letzte Sprachkursabschnitt wurde / wird vorraussichtlich beendet sein am:"
};

var variableEndeDatum = new VariableDate
{
LLName="Ende",
Name = ""
};

return
[
variable3,
variableEndeDatum,
];
}

// Bescheinigung Kinderbetreuung
case FormularEnum._7116Kinderbetreuung:
{
// Starts unchecked in its initializer, before the reason text subscribes. The reason, tied to
// true, is therefore created collapsed to match.
var variable3 = new VariableBoolean
{
GroupName = "Finanziell bedürftig:",
Name = "beduerftig",
DescriptionText = "Aus sonstigen Gründen finanziell bedürftig.",
Value = false
};

var variable3_1 = new VariableText
{
Name = "Begründung:",
LLName = "beduerftigGrund",
Visibility = Visibility.Collapsed,
Containlist = [true]
};

variable3.PropertyChanged += variable3_1.ValueChanged;

// Distance with the two-decimal "n2" mask and no LLName.
var variable4 = new VariableNumber
{
Name = "Entfernung",
Mask = "n2"
};

return
[
variable3,
variable3_1,
variable4
];
}

// Entfernungspauschale/ -bescheinigung
case FormularEnum._7121Entfernungspauschale:
{
// A single distance field, built the same way as in the childcare certificate.
var variable4 = new VariableNumber
{
Name = "Entfernung",
Mask = "n2"
};

return
[
variable4
];
}

// Shares the default's body: this form gets no extra inputs, the same as any id no case names.
case FormularEnum._7104ZeitraumFzG:
default:
return [];

// A case label after default is still matched first. C# uses default only when no case label
// matches, wherever default stands.
case FormularEnum._7129Testbescheinigung:
// Built inline without wiring. The course-number text is not linked to the course-attendance box.
// The fee box sets LLName and no Name, and starts unchecked.
return
[
new VariableText
{ Name = "Geburtsland des Tn:",
  LLName = "Geburtsland",
},
new VariableBoolean
{ Name = "TeilnahmeKurs",
  GroupName = "Kursteilnahme:",
  DescriptionText = "Haben Sie an einem Orientierungskurs teilgenommen?",
  Value = false
},
new VariableText
{ Name = "Kursnummer:"
},
new VariableText
{ Name = "Testort(Anschrift):",
  LLName = "Testort",
},
new VariableText
{
  Name = "Raumnummer:",
  LLName = "Raumnummer"
},
new VariableDate
{ Name = "Testtermin Datum:",
  LLName = "TestterminDate",
},
new VariableText
{ Name = "Testtermin Uhrzeit:",
  LLName = "TestterminTime"
},
new VariableBoolean
{ GroupName = "Kostenpauschale:",
  LLName = "Kostenpauschale",
  DescriptionText = "Die Kostenpauschale von Euro 20,00 wurde durch den Teilnehmer bezahlt.",
  Value = false
} ];
}
}
}
}
