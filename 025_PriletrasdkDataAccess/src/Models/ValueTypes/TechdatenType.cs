/*
 * Audit data for a record: flags, times and user names for creating, changing, archiving and
 * deleting. Only ErstelltDatum is non-nullable, so it reads DateTime.MinValue when never set.
 */
using Newtonsoft.Json;
using System;

namespace Priletra.sdk.DataAccess.Models.ValueTypes
{
    public class TechdatenType
    {
        public bool Archiviert { get; set; }
        public DateTime? ArchiviertDatum { get; set; }
        public string ArchiviertUser { get; set; }
        public DateTime ErstelltDatum { get; set; }
        public string ErstelltUser { get; set; }
        public DateTime? GeaendertDatum { get; set; }
        public string GeaendertUser { get; set; }
        public bool Geloescht { get; set; }
        public DateTime? GeloeschtDatum { get; set; }
        public string GeloeschtUser { get; set; }
    }
}
