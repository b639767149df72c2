/*
 * Lets an edit view model hold the data of a linked Leistung.
 */
namespace Priletra.life.Content.Doku.Interfaces;

public interface ISupportsEditLinkedLeistung
{
    ViewModels.LinkLeistungEditViewModel LinkedLeistungData { get; set; }
}
