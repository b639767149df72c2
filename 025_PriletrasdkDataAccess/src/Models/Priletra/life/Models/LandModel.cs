/*
 * Country with adjective, short and full names and two code strings, Code2 and Code3.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class LandModel
    {
        public string Adjektiv { get; set; }
        public string Kurzname { get; set; }
        public string Name { get; set; }
        public string Code2 { get; set; }
        public string Code3 { get; set; }
    }
}
