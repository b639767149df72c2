// Stand-in for DevExpress.Data (DevExpress.XtraSpellChecker), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraSpellChecker
{
    public partial class FinishCheckingMainPartEventArgs : System.EventArgs
    {
        public bool NeedCheckRemainingPart { get; set; }
    }
    public partial class FormShowingEventArgs : System.EventArgs
    {
        public bool Handled { get; set; }
    }
    public partial class HunspellDictionary : DevExpress.XtraSpellChecker.ISpellCheckerDictionary
    {
        public HunspellDictionary() { }
        public global::System.Globalization.CultureInfo Culture { get; set; }
        public void LoadFromStream(object p0, object p1) { }
    }
    public partial interface ISpellChecker
    {
    }
    public partial interface ISpellCheckerDictionary
    {
    }
    public partial class SpellCheckerCustomDictionary : DevExpress.XtraSpellChecker.ISpellCheckerDictionary
    {
        public SpellCheckerCustomDictionary() { }
        public void AddWords(string[] p0) { }
        public global::System.Globalization.CultureInfo Culture { get; set; }
        public string DictionaryPath { get; set; }
        public void FillAlphabetFromStream(object p0) { }
        public void Load() { }
        public int WordCount { get; set; }
    }
    public partial class SpellCheckerUnhandledExceptionEventArgs : System.EventArgs
    {
        public bool Handled { get; set; }
    }
    public enum SpellingFormType { Outlook }
    public enum SpellCheckMode { OnDemand, AsYouType }
    public partial class OptionsSpelling
    {
        public event System.EventHandler OptionChanged;
        public global::DevExpress.Utils.DefaultBoolean IgnoreEmails { get; set; }
        public global::DevExpress.Utils.DefaultBoolean IgnoreMixedCaseWords { get; set; }
        public global::DevExpress.Utils.DefaultBoolean IgnoreRepeatedWords { get; set; }
        public global::DevExpress.Utils.DefaultBoolean IgnoreUpperCaseWords { get; set; }
        public global::DevExpress.Utils.DefaultBoolean IgnoreUri { get; set; }
        public global::DevExpress.Utils.DefaultBoolean IgnoreWordsWithNumbers { get; set; }
    }
    public partial class WordAddedEventArgs : System.EventArgs
    {
    }
}
