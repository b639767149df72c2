/*
 * Plain serializable record for one person, written by the XML serializer under the type name
 * Person. It holds the person id, an optional TnvId, a reference number and its type, the name, an
 * optional birthday and an order title. Each property only reads and writes its backing field.
 */
using System;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools.Models
{
    [Serializable]
    [XmlType(TypeName = "Person")]
    public class PersonTableModel
    {
        private int _PersonId;
        /// <summary>
        /// TnvId and Birthday are nullable, so a person can be stored without them.
        /// </summary>
        private int? _TnvId;
        private string _ReferenceNo;
        private string _ReferenceNoType;
        private string _Name;
        private DateTime? _Birthday;
        private string _OrderTitle;

        public int PersonId
        {
            get { return _PersonId; }
            set { _PersonId = value; }
        }

        public int? TnvId
        {
            get { return _TnvId; }
            set { _TnvId = value; }
        }

        public string ReferenceNo
        {
            get { return _ReferenceNo; }
            set { _ReferenceNo = value; }
        }

        public string ReferenceNoType
        {
            get { return _ReferenceNoType; }
            set { _ReferenceNoType = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public DateTime? Birthday
        {
            get { return _Birthday; }
            set { _Birthday = value; }
        }

        public string OrderTitle
        {
            get { return _OrderTitle; }
            set { _OrderTitle = value; }
        }

    }
}
