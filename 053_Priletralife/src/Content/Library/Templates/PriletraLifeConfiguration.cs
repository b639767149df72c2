/*
 * Describes one template run as an object that can be serialised to XML. It records the record IDs
 * used, the reference type, the description and template file entries, a reference date and the
 * sheets processed, each with a timestamp. SaveAsXml and both LoadFromXml overloads go through one
 * shared XmlSerializer, which is created on first use. Loading never throws; any failure to read
 * the XML returns null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Priletra.life.Content.Library.Templates
{
    public class PriletraLifeConfiguration
    {
        #region Felder
        /// <summary>
        /// Created once by InitSerializer and reused by every save and load.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private static System.Xml.Serialization.XmlSerializer XmlSerializer;
        #endregion

        #region Props
        /// <summary>
        /// Initialised here so that an instance built without arguments already has a list, which
        /// the main constructor and deserialisation can add to.
        /// </summary>
        public List<PriletraLifeConfigurationSheet> ProcessedSheetIndexes { get; set; } = new List<PriletraLifeConfigurationSheet>();

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Parameterless constructor, needed by XmlSerializer to create instances while reading.
        /// </summary>
        public PriletraLifeConfiguration()
        {
        }

        /// <summary>
        /// A null IDs array leaves Content null. Each ID becomes an entry with no cell position.
        /// The active sheet is recorded as the first processed sheet, stamped with the current
        /// time.
        /// </summary>
        public PriletraLifeConfiguration(int[] IDs, Raldero.Tokens.ReferenceType ReferenceType, int DescriptionFileEntryId, int TemplateFileEntryId, int ActiveSheetId, DateTime? ReferenceDate)
            : this()
        {
            Content = IDs?.Select(i => new PriletraLifeConfigurationContent(i)).ToArray();
            this.ReferenceType = ReferenceType;
            DescriptionId = DescriptionFileEntryId;
            TemplateId = TemplateFileEntryId;
            ProcessedSheetIndexes.Add(new PriletraLifeConfigurationSheet(ActiveSheetId));
            this.ReferenceDate = ReferenceDate;
        }

        #endregion

        #region Eigenschaften

        public PriletraLifeConfigurationContent[] Content { get; set; }
        public int TemplateId { get; set; }
        public int DescriptionId { get; set; }
        public Raldero.Tokens.ReferenceType ReferenceType { get; set; }
        public DateTime? ReferenceDate { get; set; }
        public Raldero.Tokens.ContextIdDictionary ContextIds { get; set; }

        #endregion

        #region Methoden

        private static void InitSerializer()
        {
            if (XmlSerializer is null)
            {
                // The content and sheet types are passed as extra types so the serializer knows
                // them when it handles the Content array and ProcessedSheetIndexes.
                XmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(PriletraLifeConfiguration), new Type[] {typeof(PriletraLifeConfigurationContent), typeof(PriletraLifeConfigurationSheet) });
            }
        }

        /// <summary>
        /// Every exception is swallowed, including the one for a null string thrown inside the try,
        /// so callers must check the result for null.
        /// </summary>
        public static PriletraLifeConfiguration LoadFromXml(string XmlString)
        {
            System.Xml.Serialization.XmlDeserializationEvents events = new System.Xml.Serialization.XmlDeserializationEvents();
            
            InitSerializer();
            try
            {
                System.IO.StringReader SR = new System.IO.StringReader(XmlString);
                return (PriletraLifeConfiguration)XmlSerializer.Deserialize(System.Xml.XmlReader.Create(SR), events);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Same contract as the string overload: malformed or mismatched XML gives null, not an
        /// exception.
        /// </summary>
        public static PriletraLifeConfiguration LoadFromXml(System.Xml.XmlDocument XmlDoc)
        {
            System.Xml.Serialization.XmlDeserializationEvents events = new System.Xml.Serialization.XmlDeserializationEvents();

            InitSerializer();
            try
            {
                System.Xml.XmlNodeReader NR = new System.Xml.XmlNodeReader(XmlDoc);
                return (PriletraLifeConfiguration)XmlSerializer.Deserialize(NR, events);
            }
            catch (Exception)
            {
            }
            return null;
        }
        public string SaveAsXml()
        {
            var sb = new System.Text.StringBuilder();

            InitSerializer();
            // Indent off keeps the output compact without line breaks.
            var xmlSettings = new System.Xml.XmlWriterSettings() { Indent = false };
            using (System.Xml.XmlWriter XmlW = System.Xml.XmlWriter.Create(sb, xmlSettings))
            {
                XmlSerializer.Serialize(XmlW, this);
                return sb.ToString();
            }
        }




        #endregion


    }


    /// <summary>
    /// One entry per record ID; the cell, row and sheet positions are nullable and stay unset when
    /// an entry comes from the ID-only constructor.
    /// </summary>
    public class PriletraLifeConfigurationContent
    {
        #region Konstruktoren
        public PriletraLifeConfigurationContent()
        {
        }

        public PriletraLifeConfigurationContent(int ID)
            :this()
        {
            this.ID = ID;
        }

        #endregion
        #region Eigenschaften
        public int ID { get; set; }
        public int? ColumnIndex { get; set; }
        public int? RowIndex { get; set; }
        public int? SheetIndex { get; set; }


        #endregion



    }

    public class PriletraLifeConfigurationSheet
    {
        #region Konstruktoren
        public PriletraLifeConfigurationSheet()
        {
        }

        public PriletraLifeConfigurationSheet(int SheetIndex)
        :this()
        {
            this.SheetIndex = SheetIndex;
            // Local time at the moment of creation, not the reference date of the run.
            ProcessDate = DateTime.Now;
        }

        #endregion

        #region Eigenschaften

        public int SheetIndex { get; set; }

        public DateTime ProcessDate { get; set; }
        #endregion




    }

}
