namespace seltania.controlsWPF.ValueConverter
{
    /// <summary>
    /// One entry of an enum list for combo boxes: the number (IntValue, the ValueMember), the
    /// enum value itself and its display text (Description, the DisplayMember).
    /// </summary>
    public class EnumDescriptionItem<TInt, TValue, TDescription>
    {
        public EnumDescriptionItem(TInt IntValue, TValue Value, TDescription Description)
        {
            this.IntValue = IntValue;
            this.Value = Value;
            this.Description = Description;
        }

        public TInt IntValue { get; }

        public TValue Value { get; }

        public TDescription Description { get; }
    }
}
