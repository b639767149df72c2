/*
 * Tracks whether a Meldung is not sent, sent or received.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Allgemein;

public enum MeldungStatus
{
    None = 0,
    Gesendet = 1,
    Erhalten = 2
}
