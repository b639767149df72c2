// Written for this project from its callers (the adapters, the wrappers in AdapterModels/Extension.cs
// and TransferController.CheckLocation): the address a person, an order or a location carries.
namespace Priletra
{
    public interface IAdresse
    {
        int ID { get; set; }
        string Anzeigename { get; set; }
        string Strasse { get; set; }
        string Plz { get; set; }
        string Ort { get; set; }
        string Telefon { get; set; }
        string EMail { get; set; }
        string Telefax { get; set; }
    }
}
