namespace Raldero.Types.Enums
{
    /// <summary>
    /// In der Oberfläche stellen in den Teilnehmer-Listen, in der "Gemeinsamkeitentabelle" oder der Symbolleisteauswahl 
    /// der Filterstatus verschiedene Filtermöglichkeiten dar.
    /// </summary>
    public enum TnFilterStatusMode
    { 
        /// <summary>
        /// Entspricht der Filteroption mit LabelText "Filter Status".
        /// </summary>
        FilterStatus = 0,
        /// <summary>
        /// Entspricht der Filteroption mit LabelText "Alle Status".
        /// </summary>
        AllStatus = 1,
        /// <summary>
        /// Entspricht der Filteroption mit LabelText "Nur Aktiv", bei der nur aktive Teilnehmer angezeigt werden.
        /// </summary>
        OnlyAktiv = 2,
        QualyWebError = 3,
        ShowAll = 4,
        ShowSelectedOnly = 5
    }
}
