using System.Windows.Input;

namespace Raldero.Components.Miscellaneous
{
    /// <summary>
    /// Enthält alle fest definierten Shortcuts (Tasten bzw. Tastenkombinationen) und deren Bezeichnung.
    /// </summary>
    public static class KeyGestures
    {
        #region Special-Keys

        /// <summary>
        /// Initializes the Return property with a new instance of the KeyGesture class representing
        /// the Enter key with no modifiers.
        /// </summary>
        public static KeyGesture Return { get; } = new(Key.Enter, ModifierKeys.None, "Enter");

        /// Represents the key gesture for the Delete operation.
        public static KeyGesture Delete { get; } = new(Key.Delete, ModifierKeys.None, "ENTF");

        /// <summary>
        /// Represents the keyboard gesture used to print documents or reports.
        /// </summary>
        /// <remarks>
        /// The key gesture is the Print key without modifiers.
        /// </remarks>
        public static KeyGesture Print { get; } = new(Key.Print, ModifierKeys.None, "DRUCK");

        /// <summary>
        /// Represents the Insert key gesture configuration.
        /// Insert key is commonly used to toggle the text insertion mode or
        /// to paste contents from the system clipboard, depending on the context.
        /// </summary>
        /// <remarks>
        /// This variable serves as a pre-defined instance of a KeyGesture instance
        /// for the Insert key, ensuring consistent support for insert functionalities
        /// across different parts of the application.
        /// </remarks>
        public static KeyGesture Insert { get; } = new(Key.Insert, ModifierKeys.None, "EINFG");

        /// <summary>
        /// Gets the keyboard shortcut (gesture) for the "End" key,
        /// typically used to navigate to the end of a text line.
        /// </summary>
        /// <value>
        /// A KeyGesture instance which corresponds to the "End" key.
        /// </value>
        public static KeyGesture End { get; } = new(Key.End, ModifierKeys.None, "ENDE");

        /// <summary>
        /// Gets the key gesture associated with the Home key.
        /// Represents a KeyGesture object utilized for recognizing
        /// the Home key press along with its display name "POS1".
        /// </summary>
        public static KeyGesture Home { get; } = new(Key.Home, ModifierKeys.None, "POS1");

        #endregion

        #region STRG+...

        /// <summary>
        /// Represents the Ctrl+A key combination for the application.
        /// </summary>
        /// <remarks>
        /// The Ctrl+A key combination is typically used to perform the 'Select All' action, allowing the user to select all items or content in an applicable control (e.g. a text box or a grid).
        /// </remarks>
        public static KeyGesture CtrlA { get; } = new(Key.A, ModifierKeys.Control, "STRG+A");

        /// <summary>
        /// Represents the keyboard shortcut Ctrl+B.
        /// </summary>
        public static KeyGesture CtrlB { get; } = new(Key.B, ModifierKeys.Control, "STRG+B");

        /// <summary>
        /// Represents the keyboard shortcut for the Ctrl+C combination.
        /// The Ctrl+C shortcut is typically used to copy the selected element's content to the clipboard.
        /// </summary>
        /// <remarks>
        /// Key: Key.C
        /// ModifierKeys: ModifierKeys.Control
        /// Description: "STRG+C"
        /// </remarks>
        public static KeyGesture CtrlC { get; } = new(Key.C, ModifierKeys.Control, "STRG+C");

        /// <summary>
        /// Represents the key gesture for the 'Ctrl + D' key combination.
        /// </summary>
        public static KeyGesture CtrlD { get; } = new(Key.D, ModifierKeys.Control, "STRG+D");

        /// <summary>
        /// Represents the keyboard shortcut (Ctrl+E).
        /// </summary>
        public static KeyGesture CtrlE { get; } = new(Key.E, ModifierKeys.Control, "STRG+E");

        /// <summary>
        /// Represents the keyboard shortcut for the Ctrl + F combination.
        /// This shortcut is typically used for searching within an application or document.
        /// </summary>
        public static KeyGesture CtrlF { get; } = new(Key.F, ModifierKeys.Control, "STRG+F");

        /// <summary>
        /// Represents the keyboard shortcut Ctrl+G.
        /// </summary>
        /// <remarks>
        /// This shortcut is commonly used to "Find Next" in the context of searching within text or data.
        /// </remarks>
        public static KeyGesture CtrlG { get; } = new(Key.G, ModifierKeys.Control, "STRG+G");

        /// <summary>
        /// Represents the keyboard shortcut gesture for the Ctrl+H combination.
        /// In text editing environments, this generally activates the 'Replace' feature within the editor.
        /// </summary>
        public static KeyGesture CtrlH { get; } = new(Key.H, ModifierKeys.Control, "STRG+H");

        /// <summary>
        /// Represents the KeyGesture for the Ctrl+I combination.
        /// </summary>
        public static KeyGesture CtrlI { get; } = new(Key.I, ModifierKeys.Control, "STRG+I");

        /// <summary>
        /// Represents the keyboard shortcut for the Ctrl+J combination.
        /// </summary>
        public static KeyGesture CtrlJ { get; } = new(Key.J, ModifierKeys.Control, "STRG+J");

        /// <summary>
        /// Represents the keyboard shortcut (Ctrl+K) for the application's key gesture utility.
        /// This key gesture is typically used for custom commands assigned to the Ctrl+K key combination.
        /// </summary>
        public static KeyGesture CtrlK { get; } = new(Key.K, ModifierKeys.Control, "STRG+K");

        /// <summary>
        /// Represents the keyboard shortcut gesture associated with the Ctrl+L key combination.
        /// </summary>
        public static KeyGesture CtrlL { get; } = new(Key.L, ModifierKeys.Control, "STRG+L");

        /// <summary>
        /// Represents the keyboard shortcut (Ctrl+M) for specific actions.
        /// </summary>
        public static KeyGesture CtrlM { get; } = new(Key.M, ModifierKeys.Control, "STRG+M");

        /// <summary>
        /// Represents the keyboard shortcut Ctrl+N, typically associated with the action to create a new item or page.
        /// </summary>
        public static KeyGesture CtrlN { get; } = new(Key.N, ModifierKeys.Control, "STRG+N");

        /// <summary>
        /// Represents the keyboard shortcut (Ctrl+O) for a specific action.
        /// </summary>
        public static KeyGesture CtrlO { get; } = new(Key.O, ModifierKeys.Control, "STRG+O");

        /// <summary>
        /// Represents the keyboard shortcut combination 'Ctrl+P' and its associated key gesture.
        /// </summary>
        public static KeyGesture CtrlP { get; } = new(Key.P, ModifierKeys.Control, "STRG+P");

        /// <summary>
        /// Returns a KeyGesture object that represents the keyboard shortcut Ctrl+Q.
        /// </summary>
        /// <remarks>
        /// The Ctrl+Q key combination is typically used to quit an application.
        /// </remarks>
        public static KeyGesture CtrlQ { get; } = new(Key.Q, ModifierKeys.Control, "STRG+Q");

        /// <summary>
        /// Represents the CtrlR key gesture used for certain keyboard actions or commands.
        /// </summary>
        public static KeyGesture CtrlR { get; } = new(Key.R, ModifierKeys.Control, "STRG+R");

        /// <summary>
        /// Represents the keyboard shortcut for saving actions.
        /// </summary>
        /// <remarks>
        /// This `KeyGesture` represents the 'Ctrl + S' key combination.
        /// It's typically used to save changes in applications.
        /// </remarks>
        public static KeyGesture CtrlS { get; } = new(Key.S, ModifierKeys.Control, "STRG+S");

        /// <summary>
        /// Represents the shortcut for the 'Ctrl+T' key gesture.
        /// </summary>
        public static KeyGesture CtrlT { get; } = new(Key.T, ModifierKeys.Control, "STRG+T");

        /// <summary>
        /// Represents the keyboard shortcut Ctrl+U.
        /// </summary>
        public static KeyGesture CtrlU { get; } = new(Key.U, ModifierKeys.Control, "STRG+U");

        /// <summary>
        /// Represents the key gesture for the Ctrl+V combination, typically used to paste content.
        /// </summary>
        public static KeyGesture CtrlV { get; } = new(Key.V, ModifierKeys.Control, "STRG+V");

        /// <summary>
        /// Returns the key gesture associated with the Ctrl+W combination.
        /// </summary>
        public static KeyGesture CtrlW { get; } = new(Key.W, ModifierKeys.Control, "STRG+W");

        /// <summary>
        /// Represents the key gesture associated with the Ctrl+X key combination.
        /// </summary>
        /// <remarks>
        /// This key gesture is typically used to cut content to the clipboard, as it is a common keyboard shortcut in many applications.
        /// </remarks>
        public static KeyGesture CtrlX { get; } = new(Key.X, ModifierKeys.Control, "STRG+X");

        /// <summary>
        /// Provides the key gesture associated with the Ctrl+Y combination.
        /// </summary>
        public static KeyGesture CtrlY { get; } = new(Key.Y, ModifierKeys.Control, "STRG+Y");

        /// <summary>
        /// Gets the KeyGesture object associated with the Ctrl+Z keyboard shortcut.
        /// </summary>
        public static KeyGesture CtrlZ { get; } = new(Key.Z, ModifierKeys.Control, "STRG+Z");

        /// <summary>
        /// Represents the keyboard shortcut gesture for the Ctrl+Ä combination.
        /// The gesture corresponds to pressing the "Ä" key while holding the Control modifier.
        /// </summary>
        /// <remarks>
        /// This gesture is specifically designed for locales or layouts where the "Ä" character is accessible via the Control key combination.
        /// </remarks>
        public static KeyGesture CtrlÄ { get; } = new(Key.OemQuotes, ModifierKeys.Control, "STRG+Ä");

        /// <summary>
        /// Represents the keyboard shortcut combination of "Ctrl+Ö".
        /// </summary>
        public static KeyGesture CtrlÖ { get; } = new(Key.Oem3, ModifierKeys.Control, "STRG+Ö");

        /// <summary>
        /// Provides a key gesture for the combination of Ctrl+Ü.
        /// </summary>
        public static KeyGesture CtrlÜ { get; } = new(Key.Oem1, ModifierKeys.Control, "STRG+Ü");

        #endregion
    }
}
