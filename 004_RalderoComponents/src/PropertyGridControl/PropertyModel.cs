namespace Raldero.Components.PropertyGridControl
{
    /// <summary>
    /// Written from its callers (the exception details and property inspection windows): one
    /// property shown in a property grid, with its full path and its value.
    /// </summary>
    public class PropertyModel
    {
        public string FullPath { get; set; }
        public object Value { get; set; }
    }
}
