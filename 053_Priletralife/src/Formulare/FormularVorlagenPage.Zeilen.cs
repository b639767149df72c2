namespace Priletra.life.Formulare;

/// <summary>
/// The rows the placement-report builders of FormularVorlagenPage.4 take and give (type arguments
/// in the order the builders name them), and the page members that hand on to its closures.
/// </summary>
public partial class FormularVorlagenPage
{
    private record Kopfdaten<T1, T2, T3, T4>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Benutzername);
    private record VorschlagZeile<T1, T2, T3, T4, T5, T6>(T1 Datum, T2 WirksamAb, T3 Betrieb, T4 Taetigkeit, T5 Vermittlungsart, T6 Ergebnis);
    private record BerichtsdatenOhneDatum<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 Fehlzeiten, T6 Unentschuldigt, T7 Vermittlungsart, T8 VermittlungBegruendung, T9 VermittlungWirksamAb, T10 Taetigkeit, T11 Betrieb, T12 BetriebAdr, T13 Benutzername);
    private record Berichtsdaten<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 Fehlzeiten, T6 Unentschuldigt, T7 Vermittlungsart, T8 VermittlungBegruendung, T9 VermittlungWirksamAb, T10 Taetigkeit, T11 Betrieb, T12 BetriebAdr, T13 Datum, T14 Benutzername);
    private record BerichtsdatenMitFlag<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 Fehlzeiten, T6 Unentschuldigt, T7 Vermittlungsart, T8 VermittlungBegruendung, T9 VermittlungWirksamAb, T10 Taetigkeit, T11 Betrieb, T12 BetriebAdr, T13 Datum, T14 Benutzername, T15 HatVermittlungsvorschläge);
    private record BerichtsdatenMitVorschlagsFlag<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(T1 Auftraggeber, T2 Massnahmenummer, T3 Teilnahmezeitraum, T4 Vermittlungsvorschläge, T5 HatVermittlungsvorschläge, T6 Fehlzeiten, T7 Unentschuldigt, T8 Vermittlungsart, T9 VermittlungBegruendung, T10 VermittlungWirksamAb, T11 Taetigkeit, T12 Betrieb, T13 BetriebAdr, T14 Datum, T15 Benutzername);

    // The print request waiting for its variables in the dialog that Print opens.
    private DruckClosure Druck;

    private void FormularVariableCallback(Variable[] Variablen) => Druck.VariablenGeladen(Variablen);

    private void FormularVariableCanceld() => Druck.CursorZuruecksetzen();

    // Thread start of Print: loads the print data off the UI thread and prints on it.
    private void ActivatePrintPage(object Daten) => new DruckClosure { page = this, old = null }.LadeUndDrucke(Daten);

    // Background work of distributing a template to the customer databases.
    private object VorlageVerteilenBackground(object Vorlage) => new VerteilenClosure { page = this }.VerteileVorlage(Vorlage);
}
