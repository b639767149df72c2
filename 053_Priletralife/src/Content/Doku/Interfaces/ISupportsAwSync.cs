/*
 * Gives an entry what attendance syncing uses: its id, participation id, period, optional
 * AuftragId and the read-only AwHerkunft source.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Cryptography;
using Priletra.life.Aw;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Interfaces;

public interface ISupportsAwSync
{
    long Id { get; set; }
    int TeilnahmeverlaufId { get; set; }
    ZeitraumTypeViewModel Zeitraum { get; set; }
    int? AuftragId { get; set; }
    AwHerkunft AwHerkunft { get; }
}
