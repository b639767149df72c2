/*
 * Defines the set of keys a user can pick as a hotkey, each with a German display label in its
 * Description attribute. Every numeric value equals the value of the same-named member of WPF's
 * System.Windows.Input.Key, so a value can be cast to Key and back without a lookup table. The
 * class attributes point WPF type conversion and XAML value serialization at the converters built
 * for Key. Numbers missing from the sequence belong to Key members that have no entry here.
 * Casting such a Key value yields an unnamed value of this enum.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Markup;

namespace Priletra.text
{
    /// <summary>
    /// KeyConverter and KeyValueSerializer are the converters WPF uses for Key. They are attached
    /// here so that TypeDescriptor and XAML serialization find them for this enum as well. They
    /// rely on the numbers matching Key.
    /// </summary>
    [TypeConverterAttribute(typeof(KeyConverter)), ValueSerializerAttribute(typeof(KeyValueSerializer))]
    public enum HotkeyEnumeration
    {
        /// <summary>
        /// Zero is the default of any field of this type, so an unset hotkey reads as None,
        /// labelled as no key.
        /// </summary>
        [Description("Keine Taste")]
        None = 0,

        [Description("CANCEL")]
        Cancel = 1,

        [Description("RÜCKTASTE")]
        Back = 2,

        [Description("TAB")]
        Tab = 3,

        [Description("ZEILENVORSCHUBTASTE")]
        LineFeed = 4,

        [Description("CLEAR")]
        Clear = 5,

        /// <summary>
        /// Key defines Return and Enter as the same value 6, so either Key name casts to this
        /// member.
        /// </summary>
        [Description("EINGABETASTE")]
        Enter = 6,

        [Description("PAUSE")]
        Pause = 7,

        /// <summary>
        /// Capital is the Caps Lock key; Key also names value 8 CapsLock.
        /// </summary>
        [Description("FESTSTELLTASTE")]
        Capital = 8,

        /// <summary>
        /// Values 9 to 12 are skipped, so a Key in that range has no named member here.
        /// </summary>
        [Description("ESC")]
        Escape = 13,

        /// <summary>
        /// Values 14 to 17 are skipped as well, so Space follows Escape with a gap in the numbers.
        /// </summary>
        [Description("LEERTASTE")]
        Space = 18,

        [Description("BILD-AUF")]
        PageUp = 19,

        [Description("BILD-AB")]
        PageDown = 20,

        [Description("ENDE")]
        End = 21,

        [Description("POS1")]
        Home = 22,

        [Description("NACH-LINKS")]
        Left = 23,

        [Description("NACH-OBEN")]
        Up = 24,

        [Description("NACH-RECHTS")]
        Right = 25,

        [Description("NACH-UNTEN")]
        Down = 26,

        [Description("SELECT")]
        Select = 27,

        [Description("DRUCKTASTE")]
        Print = 28,

        [Description("EXECUTE")]
        Execute = 29,

        [Description("DRUCK")]
        PrintScreen = 30,

        [Description("EINFG")]
        Insert = 31,

        [Description("ENTF")]
        Delete = 32,

        [Description("HILFE")]
        Help = 33,

        /// <summary>
        /// D0 to D9 are the digit keys of the main row and run 34 to 43. The keypad digits are the
        /// separate NumPad members.
        /// </summary>
        [Description("0 (Null)")]
        D0 = 34,

        [Description("1")]
        D1 = 35,

        [Description("2")]
        D2 = 36,

        [Description("3")]
        D3 = 37,

        [Description("4")]
        D4 = 38,

        [Description("5")]
        D5 = 39,

        [Description("6")]
        D6 = 40,

        [Description("7")]
        D7 = 41,

        [Description("8")]
        D8 = 42,

        [Description("9")]
        D9 = 43,

        [Description("A")]
        A = 44,

        [Description("B")]
        B = 45,

        [Description("C")]
        C = 46,

        [Description("D")]
        D = 47,

        [Description("E")]
        E = 48,

        [Description("F")]
        F = 49,

        [Description("G")]
        G = 50,

        [Description("H")]
        H = 51,

        [Description("I")]
        I = 52,

        [Description("J")]
        J = 53,

        [Description("K")]
        K = 54,

        [Description("L")]
        L = 55,

        [Description("M")]
        M = 56,

        [Description("N")]
        N = 57,

        [Description("O")]
        O = 58,

        [Description("P")]
        P = 59,

        [Description("Q")]
        Q = 60,

        [Description("R")]
        R = 61,

        [Description("S")]
        S = 62,

        [Description("T")]
        T = 63,

        [Description("U")]
        U = 64,

        [Description("V")]
        V = 65,

        [Description("W")]
        W = 66,

        [Description("X")]
        X = 67,

        [Description("Y")]
        Y = 68,

        [Description("Z")]
        Z = 69,

        [Description("linke WINDOWS")]
        LWin = 70,

        [Description("rechte WINDOWS")]
        RWin = 71,

        [Description("ANWENDUNGSTASTE")]
        Apps = 72,

        /// <summary>
        /// Value 73 is skipped. The keypad keys then run without gaps from NumPad0 at 74 to Divide
        /// at 89.
        /// </summary>
        [Description("0 auf der Zehnertastatur")]
        NumPad0 = 74,

        [Description("1 auf der Zehnertastatur")]
        NumPad1 = 75,

        [Description("2 auf der Zehnertastatur")]
        NumPad2 = 76,

        [Description("3 auf der Zehnertastatur")]
        NumPad3 = 77,

        [Description("4 auf der Zehnertastatur")]
        NumPad4 = 78,

        [Description("5 auf der Zehnertastatur")]
        NumPad5 = 79,

        [Description("6 auf der Zehnertastatur")]
        NumPad6 = 80,

        [Description("7 auf der Zehnertastatur")]
        NumPad7 = 81,

        [Description("8 auf der Zehnertastatur")]
        NumPad8 = 82,

        [Description("9 auf der Zehnertastatur")]
        NumPad9 = 83,

        [Description("MULTIPLIKATIONSTASTE")]
        Multiply = 84,

        [Description("ADDITIONSTASTE")]
        Add = 85,

        [Description("TRENNZEICHENTASTE")]
        Separator = 86,

        [Description("SUBTRAKTIONSTASTE")]
        Subtract = 87,

        [Description("KOMMATASTE")]
        Decimal = 88,

        [Description("DIVISIONSTASTE")]
        Divide = 89,

        /// <summary>
        /// F1 to F12 occupy 90 to 101. The following values up to 114 are not listed, so a Key
        /// there, such as F13, casts to an unnamed value.
        /// </summary>
        [Description("F1")]
        F1 = 90,

        [Description("F2")]
        F2 = 91,

        [Description("F3")]
        F3 = 92,

        [Description("F4")]
        F4 = 93,

        [Description("F5")]
        F5 = 94,

        [Description("F6")]
        F6 = 95,

        [Description("F7")]
        F7 = 96,

        [Description("F8")]
        F8 = 97,

        [Description("F9")]
        F9 = 98,

        [Description("F10")]
        F10 = 99,

        [Description("F11")]
        F11 = 100,

        [Description("F12")]
        F12 = 101,

        /// <summary>
        /// Scroll is 115. The values from 116 to 139 are absent, among them the shift, control and
        /// alt keys, so modifiers alone cannot be chosen as a hotkey.
        /// </summary>
        [Description("ROLLEN")]
        Scroll = 115,

        [Description("OEM-abhängige SEMIKOLONTASTE")]
        OemSemicolon = 140,

        [Description("OEM-abhängige ADDITIONSTASTE")]
        OemPlus = 141,

        [Description("OEM-abhängige KOMMATASTE")]
        OemComma = 142,

        [Description("OEM-abhängige MINUSTASTE")]
        OemMinus = 143,

        [Description("OEM-abhängige PUNKTTASTE")]
        OemPeriod = 144,

        [Description("OEM-abhängige FRAGEZEICHENTASTE")]
        OemQuestion = 145,

        [Description("OEM-abhängige TILDETASTE")]
        OemTilde = 146,

        /// <summary>
        /// Values 147 and 148 are skipped between OemTilde and this member.
        /// </summary>
        [Description("OEM-abhängige Taste mit der öffnenden Klammer")]
        OemOpenBrackets = 149,

        [Description("OEM-abhängige Taste mit dem senkrechten Balken")]
        OemPipe = 150,

        [Description("OEM-abhängige Taste mit der schließenden Klammer")]
        OemCloseBrackets = 151,

        [Description("OEM-abhängige ANFÜHRUNGSZEICHENTASTE")]
        OemQuotes = 152,

        [Description("OEM 8")]
        Oem8 = 153,

        [Description("OEM-abhängige Taste mit dem umgekehrten Schrägstrich")]
        OemBackslash = 154,

        /// <summary>
        /// WPF reports Key.System when a key is handled as a system key, for example while Alt is
        /// held, and puts the real key in SystemKey. A hotkey stored as System therefore stands for
        /// that state, not for one physical key.
        /// </summary>
        [Description("Maskierungstaste für die Taste, die als Systemtaste verarbeitet wird")]
        System = 156,

        [Description("OEM-abhängige ATTN")]
        OemAttn = 157,

        [Description("OEM-abhängige BEENDEN")]
        OemFinish = 158,

        [Description("OEM-abhängige COPY")]
        OemCopy = 159,

        [Description("OEM-abhängige AUTO")]
        OemAuto = 160,

        [Description("OEM-abhängige ENLW")]
        OemEnlw = 161,

        [Description("OEM-abhängige RÜCKWÄRTS-TAB")]
        OemBackTab = 162,

        [Description("ATTN")]
        Attn = 163,

        [Description("CRSEL")]
        CrSel = 164,

        [Description("EXSEL")]
        ExSel = 165,

        [Description("ERASE EOF")]
        EraseEof = 166,

        /// <summary>
        /// Values 167 to 169 are skipped before Pa1.
        /// </summary>
        [Description("PA1")]
        Pa1 = 170,

        /// <summary>
        /// OemClear is the highest value here at 171. A range check on this enum can use 0 and 171
        /// as its bounds, but the gaps inside that range still have no named member.
        /// </summary>
        [Description("OEM-abhängige CLEAR")]
        OemClear = 171
    }
}
