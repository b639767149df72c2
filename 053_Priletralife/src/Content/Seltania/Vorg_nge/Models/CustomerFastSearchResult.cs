/*
 * Primary-constructor parameters seed three mutable integer properties; AddressId and DatabaseId
 * become zero when the caller omits them.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Models;
internal class CustomerFastSearchResult(int Id, int AddressId = 0, int DatabaseId = 0)
{
    public int Id { get; set; } = Id;
    public int AddressId { get; set; } = AddressId;
    public int DatabaseId { get; set; } = DatabaseId;
}
