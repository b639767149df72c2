/*
 * Street-level part of an address; every value, including Plz and HausNr, is a string, so leading
 * zeros survive.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AnschriftModel
    {
        public string HausNr { get; set; }

        public string Ort { get; set; }

        public string Plz { get; set; }

        public string Postfach { get; set; }

        public string Straße { get; set; }

        public string Zustellzusatz { get; set; }
    }
}
