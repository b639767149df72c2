/*
 * Names the layout regions as shared strings, so the code that registers a region and the code
 * that places views in it use the same key. Each value equals its field's name.
 */
namespace Raldero.Infrastructure {
    public static class RegionNames {
        public static string LayoutRootRegion = "LayoutRootRegion";
        public static string LayoutMainRegion = "LayoutMainRegion";
        public static string RightPanels = "RightPanels";
        public static string LeftPanels = "LeftPanels";
        public static string BottomPanels = "BottomPanels";
        public static string ActiveDocumentRegion = "ActiveDocumentRegion";
        public static string ActiveDocumentGroupRegion = "ActiveDocumentGroupRegion";
        public static string DocumentGroupsRegion = "DocumentGroupsRegion";
        public static string RibbonTabPageRegion = "RibbonTabPageRegion";
        public static string BarManagerRegion = "BarManagerRegion";
        public static string NewObjectBackstageRegion = "NewObjectBackstageRegion";
    }
}
