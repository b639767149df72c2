using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class RechtlicheLageModel
    {
        public string Rechtskreis { get; set; }
        public bool? Bedarfsgemeinschaft { get; set; }
        public bool? ALGI { get; set; }
        public DateTime? ALGIBis { get; set; }
        public bool? ALGII { get; set; }
        public bool? Sozialhilfe { get; set; }
        public bool? Härtefallregelung { get; set; }
    }
}
