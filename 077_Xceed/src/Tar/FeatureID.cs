/*
 * Names the licensed feature that each streaming untar checks first.
 */
namespace Xceed.Tar
{
    enum FeatureID
    {
        QuickTar
    };
}
