using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Extensions.Core.Mapping
{
    /// <summary>
    /// Describes how an association set in a conceptual model (EntityContainer.AssociationSet)
    /// is mapped to a store entity set.  This corresponds to the entity sets that will
    /// be created by the result of a JOIN between two tables in a database.
    /// </summary>
    public class AssociationSetMapping
    {
        /// <summary>
        /// The two object references are XmlIgnore, so deserialization leaves them null and they
        /// must be assigned afterwards.
        /// </summary>
        private EntityContainerAssociationSet _conceptualAssociationSet;
        private EntityContainerEntitySet _storeEntitySet;
        private string _name;
        private string _typeName;
        /// <summary>
        /// Only this name comes from the XML. StoreEntitySet and StoreEntitySetName are
        /// independent, so changing one never updates the other.
        /// </summary>
        private string _storeEntitySetName;
        /// <summary>
        /// Filled from EndProperty children placed directly under AssociationSetMapping, with no
        /// wrapping list element, in document order.
        /// </summary>
        private List<EndPropertyMapping> _endProperties;

        /// <summary>
        /// The conceptual association set of the model that is mapped to
        /// the store entity set.
        /// </summary>
        [XmlIgnore]
        public EntityContainerAssociationSet ConceptualAssociationSet
        {
            get { return _conceptualAssociationSet; }
            set { _conceptualAssociationSet = value; }
        }

        /// <summary>
        /// Gets or sets the entity set of the JOIN table in the store layer.
        /// </summary>
        [XmlIgnore]
        public EntityContainerEntitySet StoreEntitySet
        {
            get { return _storeEntitySet; }
            set { _storeEntitySet = value; }
        }

        /// <summary>
        /// Gets or sets the name of the conceptual association set being mapped from.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the type name.
        /// </summary>
        [XmlAttribute(AttributeName = "TypeName")]
        public string TypeName
        {
            // TypeName is read as plain text, and nothing here resolves it to a type.
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the JOIN table in the store layer being
        /// mapped to the conceptual entity set.
        /// </summary>
        [XmlAttribute(AttributeName = "StoreEntitySet")]
        public string StoreEntitySetName
        {
            get { return _storeEntitySetName; }
            set { _storeEntitySetName = value; }
        }

        /// <summary>
        /// Gets or sets the end properties of the conceptual entity set.
        /// These correspond to the conceptual entity sets, and describe how
        /// they are referenced from the JOIN table.
        /// </summary>
        [XmlElement(ElementName = "EndProperty")]
        public List<EndPropertyMapping> EndProperties
        {
            get { return _endProperties; }
            set { _endProperties = value; }
        }
    }
}
