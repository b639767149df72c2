/*
 * Service contract to expand every node of a resource tree and reload its data.
 */
namespace Priletra.life
{
    public interface IResourceTreeControllerService
    {
        void ExpandAllNodes();

        void RefreshData();
    }
}
