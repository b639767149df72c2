/*
 * Wraps a mailing's group ids and is used as Mailing.mailing_groups.
 */
namespace Priletra.cleverReach.Model;

public class MailGroups
{
    public IEnumerable<int>? group_ids { get; set; }
}
