namespace Priletra.life
{
    /// <summary>
    /// Die Schnittstelle zu Atoss ASES: Personen werden wie für AIDA exportiert und die Zeiten in
    /// derselben Form eingelesen; die Anwesenheiten stammen aus der Zeiterfassung-ASES.
    /// </summary>
    public class ASESInterface : AIDAInterface
    {
        protected override Aw.AwHerkunft Herkunft => Aw.AwHerkunft.ZeiterfassungASES;
    }
}
