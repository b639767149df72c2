/*
 * One history entry whose timestamp defaults to local time at creation.
 */
namespace Priletra.life.Content.Seltania.Verträge.Models
{
    public class HistoryLog
    {
        public string Username { get; set; }
        public string Message { get; set; }
        public DateTime Timestamp { get; set; } = DateTime.Now;

        public override string ToString()
        {
            // Renders as day.month.year hours:minutes:seconds, then the user name and the message.
            return $"{Timestamp:dd.MM.yyyy HH:mm:ss} (User: {Username}) - {this.Message}";
        }
    }
}
