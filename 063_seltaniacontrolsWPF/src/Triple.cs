namespace seltania.controlsWPF
{
    /// <summary>
    /// Three values carried together; unlike Tuple the parts can be set after construction.
    /// </summary>
    public class Triple<T1, T2, T3>
    {
        public Triple() { }

        public Triple(T1 First, T2 Second, T3 Third)
        {
            this.First = First;
            this.Second = Second;
            this.Third = Third;
        }

        public T1 First { get; set; }

        public T2 Second { get; set; }

        public T3 Third { get; set; }
    }
}
