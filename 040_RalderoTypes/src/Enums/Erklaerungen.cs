/*
 * Lists kinds of attendance texts and of sick notes: who is ill, and whether a certificate is a
 * first or a follow-up one. The leading members carry Display2 or Display texts with one-letter
 * ShortNames.
 */
using Raldero.Types.Attributes;
using Raldero.Types;

namespace Raldero.Types.Enums
{
    public enum AnwesenheitTextArt
    {
        [Display2("Notiz", "Eine in der Anwesenheitsliste erfasste Bemerkung.")]
        Bemerkung = 1,
        [Display2("Sachverhaltsaufklärung", "Eine in der Anwesenheitsliste erfasste Notiz zur Sachverhaltsaufklärung.")]
        Anhörung = 2,

    }

    public enum AubArten
    {
        [System.ComponentModel.DataAnnotations.Display(ShortName="E",Name = "Erstbescheinigung")]
        Erstbescheinigung = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "F", Name = "Folgebescheinigung")]
        Folgebescheinigung = 1,
    }

    /// <summary>
    /// PersonKrank and KindKrank have ShortName P and K; Arbeitnehmer (2) and Selbst (3) carry no
    /// Display text.
    /// </summary>
    public enum AubKindKrankArten
    {
        [System.ComponentModel.DataAnnotations.Display(ShortName = "P", Name = "betrifft die Person direkt")]
        PersonKrank = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "K",Name = "betrifft das Kind")]
        KindKrank = 1,
        Arbeitnehmer = 2,
        Selbst = 3
    }
}
