/*
 * Report model class with only an empty constructor and no state.
 */
namespace Priletra.life.Content.Doku.Berichte.Models
{
    public class ReportModel
    {
        public ReportModel()
        {
        }
    }
}
