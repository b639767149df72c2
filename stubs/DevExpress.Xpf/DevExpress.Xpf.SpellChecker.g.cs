// Stand-in for DevExpress.Xpf (DevExpress.Xpf.SpellChecker), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.SpellChecker
{
    public partial class SpellChecker : object
    {
        public SpellChecker() { }
        public event System.EventHandler<global::DevExpress.XtraSpellChecker.FormShowingEventArgs> CheckCompleteFormShowing;
        public global::System.Globalization.CultureInfo Culture { get; set; }
        public dynamic Dictionaries { get; set; }
        public void Dispose() { }
        public event System.EventHandler<global::DevExpress.XtraSpellChecker.FinishCheckingMainPartEventArgs> FinishCheckingMainPart;
        public bool KeepFocusOnControl { get; set; }
        public event System.EventHandler<global::DevExpress.XtraSpellChecker.FormShowingEventArgs> OptionsFormShowing;
        public global::DevExpress.XtraSpellChecker.OptionsSpelling OptionsSpelling { get; } = new global::DevExpress.XtraSpellChecker.OptionsSpelling();
        public void RestoreFromStream(global::System.IO.MemoryStream p0) { }
        public void SaveToStream(global::System.IO.MemoryStream p0) { }
        public global::DevExpress.XtraSpellChecker.SpellCheckMode SpellCheckMode { get; set; }
        public global::DevExpress.XtraSpellChecker.SpellingFormType SpellingFormType { get; set; }
        public event System.EventHandler<global::DevExpress.XtraSpellChecker.SpellCheckerUnhandledExceptionEventArgs> UnhandledException;
        public event System.EventHandler<global::DevExpress.XtraSpellChecker.WordAddedEventArgs> WordAdded;
    }
    public partial class SpellingSettings
    {
        public static void SetCheckAsYouType(object p0, bool p1) { }
        public static void SetIgnoreEmails(object p0, object p1) { }
        public static void SetIgnoreMixedCaseWords(object p0, object p1) { }
        public static void SetIgnoreRepeatedWords(object p0, object p1) { }
        public static void SetIgnoreUpperCaseWords(object p0, object p1) { }
        public static void SetIgnoreUri(object p0, object p1) { }
        public static void SetIgnoreWordsWithNumbers(object p0, object p1) { }
        public static void SetShowSpellCheckMenu(object p0, bool p1) { }
        public static void SetSpellChecker(object p0, global::DevExpress.Xpf.SpellChecker.SpellChecker p1) { }
        public static void SetSpellChecker(object p0, object p1) { }
    }
}
