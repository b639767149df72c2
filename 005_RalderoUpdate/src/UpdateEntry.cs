/*
 * Describes one update for XmlSerializer, with identity, version, state, target and mode as
 * attributes and text and download details as elements. Each ShouldSerializeX method follows the
 * serializer's naming convention and omits its member when it is empty, so blank strings and null
 * numbers produce no element. Requirements are held twice: RequiredIDs is what the XML carries,
 * while Required is an in-memory list keyed by product, and AddRequirement keeps the two in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AutoUpdateMode = Ql.UpdateServer.AutoUpdateMode;

namespace Raldero.Update
{
    [System.Serializable]
    [XmlRoot(ElementName = "UpdateEntry")]
    public class UpdateEntry
    {
        [XmlAttribute(AttributeName = "ID")]
        public int ID { get; set; }
        [XmlElement(ElementName = "Name")]
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Has no XML attribute, so it is written as a Product element.
        /// </summary>
        public string Product { get; set; }
        [XmlAttribute(AttributeName = "Version")]
        public string Version { get; set; }
        [XmlAttribute(AttributeName = "State")]
        public UpdateStatus Status { get; set; }
        [XmlAttribute(AttributeName = "Mode")]
        public UpdateTarget Target { get; set; }
        [XmlAttribute(AttributeName = "RegistryCondition")]
        public string RegistryCondition { get; set; }
        [XmlAttribute(AttributeName = "UpdateMode")]
        public AutoUpdateMode UpdateMode { get; set; }

        [XmlAttribute(AttributeName = "Priority")]
        public UpdatePriorität Priorität { get; set; }
        /// <summary>
        /// Empfohlen is omitted from the output, so on deserialization a missing Priority attribute
        /// leaves Priorität at its initial value.
        /// </summary>
        public bool ShouldSerializePriorität()
        {
            return Priorität != UpdatePriorität.Empfohlen;
        }

        [XmlElement(ElementName = "StateReason")]
        public string StatusGrund { get; set; }
        public bool ShouldSerializeStatusGrund()
        {
            return !string.IsNullOrWhiteSpace(StatusGrund);
        }
        /// <summary>
        /// Written as a Datum element only when it has a value.
        /// </summary>
        public DateTime? Datum { get; set; }
        public bool ShouldSerializeDatum()
        {
            return Datum != null;
        }

        [XmlAttribute(AttributeName = "IsDescriptionURL")]
        public bool IstBeschreibungURL { get; set; }

        [XmlElement(ElementName = "Description")]
        public string Beschreibung { get; set; }
        public bool ShouldSerializeBeschreibung()
        {
            return ! string.IsNullOrWhiteSpace(Beschreibung);
        }

        [XmlElement(ElementName = "Download")]
        public string URL { get; set; }
        public bool ShouldSerializeURL()
        {
            return !string.IsNullOrWhiteSpace(URL);
        }

        [XmlElement(ElementName = "altDownload")]
        public string URL2 { get; set; }
        public bool ShouldSerializeURL2()
        {
            return !string.IsNullOrWhiteSpace(URL2);
        }

        /// <summary>
        /// Serialized as repeated Requirement elements directly inside UpdateEntry, with no wrapper
        /// element.
        /// </summary>
        [XmlElement(ElementName = "Requirement")]
        public List<RequirementID> RequiredIDs = new List<RequirementID>();
        /// <summary>
        /// Not serialized, so a deserialized entry has RequiredIDs filled but this list empty;
        /// AddRequirement on such an entry then adds rather than replaces.
        /// </summary>
        [XmlIgnore]
        public List<RequirementEntry> Required = new List<RequirementEntry>();

        [XmlElement(ElementName = "Size")]
        public int? Größe;
        public bool ShouldSerializeGröße()
        {
            return Größe.HasValue;
        }
        public int? CRC;
        public bool ShouldSerializeCRC()
        {
            return CRC.HasValue;
        }
        public string Hash;
        public bool ShouldSerializeHash()
        {
            return !string.IsNullOrWhiteSpace(Hash);
        }

        public string CommandLine;
        public bool ShouldSerializeCommandLine()
        {
            return !string.IsNullOrWhiteSpace(CommandLine);
        }

        public string ErrorText;
        public bool ShouldSerializeErrorText()
        {
            return !string.IsNullOrWhiteSpace(ErrorText);
        }

        /// <summary>
        /// Keeps one requirement per product, compared case-insensitively, and a later entry for
        /// the same product replaces the ID in both lists. Example: adding product Core with ID 5
        /// and then core with ID 7 leaves one Required item with ID 7 and only 7 in RequiredIDs.
        /// Both Product values must be non-null.
        /// </summary>
        public void AddRequirement(UpdateEntry entry)
        {
            var req = Required.FirstOrDefault(x => x.Product.ToLower() == entry.Product.ToLower());
            if (req == null)
                Required.Add(new RequirementEntry { ID = entry.ID, Product = entry.Product });
            else
            {
                // First throws if RequiredIDs lacks the old ID, so both lists must be changed
                // together through this method.
                RequiredIDs.Remove(RequiredIDs.First(x => x.ID == req.ID));
                req.ID = entry.ID;
            }

            RequiredIDs.Add(new RequirementID { ID = entry.ID });
        }
    }
}
