namespace Raldero.Components.Dialogs
{
    /// <summary>
    /// Stellt die gewählten benutzerdefinierten Knopfbeschriftungen des Nachrichtenfensters dar.
    /// </summary>
    public class MsgCustomButtons
    {
        /// <summary>
        /// Anzuzeigende Knöpfe
        /// </summary>
        public MsgButtons MsgButtons;
        /// <summary>
        /// These are public fields, not properties. A label that no constructor sets stays null.
        /// </summary>
        public string? Button1Content;
        public string? Button2Content;
        public string? Button3Content;

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="MsgCustomButtons"/>.
        /// </summary>
        public MsgCustomButtons() { }
        /// <summary>
        /// Every longer constructor chains through this one, so MsgButtons and the first label are
        /// always assigned first.
        /// </summary>
        public MsgCustomButtons(MsgButtons Buttons, string? Button1Content) : this()
        {
            this.MsgButtons = Buttons;
            this.Button1Content = Button1Content;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="MsgCustomButtons"/> mit der gewünschten Beschriftung des 2. Knopfs.
        /// </summary>
        /// <param name="Buttons">Anzuzeigende Knöpfe</param>
        /// <param name="Button1Content">Beschriftung des 1. Knopfes.</param>
        /// <param name="Button2Content">Beschriftung des 2. Knopfes.</param>
        public MsgCustomButtons(MsgButtons Buttons, string Button1Content, string Button2Content) : this(Buttons, Button1Content)
        {
            // The chained constructor has already set MsgButtons and the first label. Only the
            // second label is added here, and the third stays null.
            this.Button2Content = Button2Content;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="MsgCustomButtons"/> mit der gewünschten Beschriftung des 3. Knopfs.
        /// </summary>
        /// <param name="Buttons">Anzuzeigende Knöpfe</param>
        /// <param name="Button1Content">Beschriftung des 1. Knopfes.</param>
        /// <param name="Button2Content">Beschriftung des 2. Knopfes.</param>
        /// <param name="Button3Content">Beschriftung des 3. Knopfes.</param>
        public MsgCustomButtons(MsgButtons Buttons, string Button1Content, string Button2Content, string Button3Content)
            : this(Buttons, Button1Content, Button2Content)
        {
            // The first two labels come through the constructor chain. This constructor is the
            // only one that sets the third label.
            this.Button3Content = Button3Content;
        }
    }
}
