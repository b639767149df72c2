/*
 * Holds the name, path, schema class, UPN and fetched attributes of one picked directory object,
 * all set once by the constructor.
 */
namespace Raldero.Components.ActiveDirectoryObjectPicker
{
  public class DirectoryObject
  {
    public DirectoryObject(string name, string path, string schemaClass, string upn, object[] fetchedAttributes)
    {
      this.Name = name;
      this.Path = path;
      this.SchemaClassName = schemaClass;
      this.Upn = upn;
      this.FetchedAttributes = fetchedAttributes;
    }

    public override string ToString()
    {
      // Lists or bound controls that call ToString show the UPN, so a null UPN gives null text.
      return this.Upn;
    }

    public string Path { get; private set; }

    public string SchemaClassName { get; private set; }

    public string Name { get; private set; }

    public string Upn { get; private set; }

    public object[] FetchedAttributes { get; private set; }
  }
}
