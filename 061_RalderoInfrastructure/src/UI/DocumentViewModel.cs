/*
 * Memberless abstract ViewModelBase subtype that only derived classes can instantiate.
 */
namespace Raldero.Infrastructure.UI
{
    public abstract class DocumentViewModel : ViewModelBase
    {
        protected DocumentViewModel() { }
    }
}
