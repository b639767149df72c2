using Raldero.emaw.dyn.xsdSchema;

namespace Raldero.emaw.dyn.xmlDocument;

public class XmlDocument
{
	public XmlElement Root { get; }

	public XsdSchema Schema { get; }

	public XmlDocument(XsdSchema Schema, XmlElement Root = null)
	{
		this.Schema = Schema;
		// A missing root is replaced by the empty sentinel so Root is never null.
		this.Root = Root ?? XmlElement.XmlEmpty;
	}

	/// <summary>The document as XML element; null when no root has been set.</summary>
	public System.Xml.Linq.XElement Element => GetXmlText() is { } text ? System.Xml.Linq.XElement.Parse(text) : null;

	public string GetXmlText()
	{
		// Returns null when no root has been set, instead of asking the schema for text.
		if (Root != XmlElement.XmlEmpty)
		{
			return Schema.CreateXml(this);
		}

		return null;
	}
}
