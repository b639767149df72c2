/*
 * Holds two settable strings, Key and DisplayMemberPath, with no behavior.
 */
namespace seltania.controlsWPF
{
    public  class NodeLayout
    {
        public string Key { get; set; }

        public string DisplayMemberPath { get; set; }

    }
}
