/*
 * Pairs a display label with a time span; both can be replaced after construction.
 */
namespace Priletra.life.Content.Orga.Ressourcen.Models;

public class VacancyTimeScale(string displayText, TimeSpan timeSpan)
{
    public string DisplayText { get; set; } = displayText;

    public TimeSpan TimeSpan { get; set; } = timeSpan;
}
