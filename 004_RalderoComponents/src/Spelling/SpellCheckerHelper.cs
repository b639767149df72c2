/*
 * Keeps one shared DevExpress WPF SpellChecker in static state and lets the application switch it
 * on and off. Setting IsSpellCheckingAllowed to true builds the checker, hooks its events, adds
 * the dictionaries and restores saved options; setting it to false unhooks and disposes it.
 * Options are stored as a Base64 string in SpellcheckingOptions, restored when the checker is
 * built and rewritten whenever an option changes, after which the SpellcheckerApplyOptions
 * callback receives the checker. Dictionaries are built once and cached: a German Hunspell
 * dictionary from resources, and a per-user custom dictionary file that is seeded with a word list
 * when empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.XtraSpellChecker;
using DevExpress.Xpf.RichEdit;
using Priletra.life.Infrastructure.Base;
using System.Globalization;

namespace Raldero.Components.Spelling
{
    public sealed class SpellCheckerHelper
    {
        /// <summary>
        /// Private so the class cannot be instantiated; all its state is static and shared by every
        /// caller.
        /// </summary>
        private SpellCheckerHelper()
        {
        }

        static DevExpress.Xpf.SpellChecker.SpellChecker _SpellChecker;
        public static DevExpress.Xpf.SpellChecker.SpellChecker SpellChecker
        {
            get
            {
                return _SpellChecker;
            }
        }

        public static string SpellcheckingOptions { get; set; }

        /// <summary>
        /// Invoked after every option change made outside loading, without a null check, so it must
        /// be assigned before such a change can occur.
        /// </summary>
        public static Action<DevExpress.Xpf.SpellChecker.SpellChecker> SpellcheckerApplyOptions;

        static bool _IsSpellCheckingAllowed = false;
        /// <summary>
        /// Every set calls UpdateSpellChecker, which creates a checker only when none exists and
        /// disposes one only when one exists, so setting the same value twice has no further
        /// effect.
        /// </summary>
        public static bool IsSpellCheckingAllowed
        {
            get
            {
                return _IsSpellCheckingAllowed;
            }
            set
            {
                _IsSpellCheckingAllowed = value;
                UpdateSpellChecker(_IsSpellCheckingAllowed);

            }
        }

        private static void UpdateSpellChecker(bool Activate)
        {
            
            // Handlers are attached before LoadSpellingOptions runs, so any OptionChanged raised
            // while restoring reaches the handler, where IsLoadingSpellcheckingOptions prevents a
            // save. The mode comes from IsSpellCheckingAsYouType, so a value set before enabling
            // is applied.
            if (Activate && SpellChecker == null)
            {
                _SpellChecker = new DevExpress.Xpf.SpellChecker.SpellChecker();
                _SpellChecker.UnhandledException += SpellCheckerUnhandledException;
                _SpellChecker.WordAdded += SpellCheckerWordAdded;
                _SpellChecker.OptionsFormShowing += SpellCheckerOptionsFormShowing;
                _SpellChecker.OptionsSpelling.OptionChanged += SpellcheckerOptionChanged;
                RegisterDefaultDictionaries(_SpellChecker);
                _SpellChecker.SpellCheckMode = IsSpellCheckingAsYouType ? SpellCheckMode.AsYouType : SpellCheckMode.OnDemand;
                _SpellChecker.Culture = new System.Globalization.CultureInfo("de-DE");
                _SpellChecker.SpellingFormType = SpellingFormType.Outlook;
                _SpellChecker.KeepFocusOnControl = true;
                LoadSpellingOptions(SpellChecker);
                
            }
            else if (!Activate && SpellChecker != null)
            {
                // After the handlers are removed and the checker is disposed, the field is set to
                // null, so a later enable builds a fresh checker, which is filled with the cached
                // dictionaries.
                _SpellChecker.UnhandledException -= SpellCheckerUnhandledException;
                _SpellChecker.WordAdded -= SpellCheckerWordAdded;
                _SpellChecker.OptionsFormShowing -= SpellCheckerOptionsFormShowing;
                _SpellChecker.OptionsSpelling.OptionChanged -= SpellcheckerOptionChanged;
                _SpellChecker.Dispose();
                _SpellChecker = null;

                
            }


        }

        public static bool IsLoadingSpellcheckingOptions = false;

        private static void SpellcheckerOptionChanged(object sender, EventArgs e)
        {
            if (!IsLoadingSpellcheckingOptions)
            {
                SaveSpellingOptions(SpellChecker);
                SpellcheckerApplyOptions.Invoke(SpellChecker);
            }
        }

        private static void SpellCheckerOptionsFormShowing(object sender, FormShowingEventArgs e)
        {
        }

        private static void SpellCheckerWordAdded(object sender, WordAddedEventArgs e)
        {
        }

        /// <summary>
        /// Marks every spell checker exception as handled, so such errors are not propagated
        /// further.
        /// </summary>
        private static void SpellCheckerUnhandledException(object sender, SpellCheckerUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
        }


        static bool _IsSpellCheckingAsYouType = false;
        /// <summary>
        /// Can be set with or without a live checker: a live checker's SpellCheckMode changes at
        /// once; otherwise UpdateSpellChecker reads the stored value when it builds one.
        /// </summary>
        public static bool IsSpellCheckingAsYouType
        {
            get
            {
                return _IsSpellCheckingAsYouType;
            }
            set
            {
                _IsSpellCheckingAsYouType = value;
                if (SpellChecker != null)
                    SpellChecker.SpellCheckMode = _IsSpellCheckingAsYouType ? SpellCheckMode.AsYouType : SpellCheckMode.OnDemand;

                
            }
        }

        /// <summary>
        /// Does nothing when SpellcheckingOptions is null, empty or whitespace, so a first run
        /// keeps the checker's own defaults.
        /// </summary>
        public static void LoadSpellingOptions(DevExpress.Xpf.SpellChecker.SpellChecker Spellchecker)
        {
            
            if (!string.IsNullOrWhiteSpace(SpellcheckingOptions))
            {
                IsLoadingSpellcheckingOptions = true;
                using (var TemporaryStream = new MemoryStream(Convert.FromBase64String(SpellcheckingOptions)))
                {
                    Spellchecker.RestoreFromStream(TemporaryStream);
                }
                IsLoadingSpellcheckingOptions = false;
            }


            
            
        }

        /// <summary>
        /// Produces the same Base64 format that LoadSpellingOptions decodes; ToArray copies the
        /// whole buffer whatever the Position is.
        /// </summary>
        public static void SaveSpellingOptions(DevExpress.Xpf.SpellChecker.SpellChecker Spellchecker)
        {
            using (var TemporaryStream = new MemoryStream())
            {
                Spellchecker.SaveToStream(TemporaryStream);
                TemporaryStream.Position = 0;
                SpellcheckingOptions = Convert.ToBase64String(TemporaryStream.ToArray());
            }
            
        }

        static ISpellCheckerDictionary DefaultDictionary;
        static ISpellCheckerDictionary CustomDictionary;
        /// <summary>
        /// Each new checker receives the same cached dictionary instances. A null CustomDictionary
        /// is retried on the next call, and until a retry succeeds the checker has only the default
        /// dictionary.
        /// </summary>
        public static void RegisterDefaultDictionaries(DevExpress.Xpf.SpellChecker.SpellChecker spellChecker)
        {
            if (DefaultDictionary == null)
                DefaultDictionary = GetDefaultDictionary();

            spellChecker.Dictionaries.Add(DefaultDictionary);


            if (CustomDictionary == null)
                CustomDictionary = GetCustomDictionary();
                
            if(CustomDictionary != null)
                spellChecker.Dictionaries.Add(CustomDictionary);

        }

        /// <summary>
        /// Cached in defaultDict, so the two resource streams are read only on the first call.
        /// </summary>
        internal static ISpellCheckerDictionary GetDefaultDictionary()
	    {
            if (defaultDict == null)
            {
                defaultDict = new HunspellDictionary();
                defaultDict.LoadFromStream(Priletra.Resources.Dictionaries.GetOpenOfficeDictionary(), Priletra.Resources.Dictionaries.GetOpenOfficeGrammar());
                defaultDict.Culture = new System.Globalization.CultureInfo("de-DE");
            }
            
		    return defaultDict;
	    }

        /// <summary>
        /// Seed words that are added only when the user's dictionary holds no words after loading,
        /// so a file with at least one word is kept as saved.
        /// </summary>
        static readonly string[] SpecialWords =
        {
            "Priletra.life",
            "Seltania",
            "EMAW",
            "Maßnahmeabwicklung",
            "Tn",
            "gE",
            "MaE",
            "abH",
            "BvB",
            "BaE",
            "AGH",
            "BA",
            "Jobcenter",
            "AfA",
            "ARGE",
            "BAMF",
            "InGe",
            "BerEb",
            "BK",
            "Bfk",
            "BiBgl",
            "LuV",
            "PDF",
            "Bildungsträger",
            "AsA",
            "AsA-flex",
            "Maßnahmeeinstieg",
            "Maßnahmeausstieg",
            "Maßnahmebericht",
            "Maßnahmeabbruch",
            "Maßnahmeende",
            "Reha",
            "AuW",			
            "IntK",
            "bzw.",
            "ggfs."
        };
        static HunspellDictionary defaultDict;
        /// <summary>
        /// Returns null instead of throwing when the folder under the user's roaming application
        /// data cannot be created, or when the alphabet or dictionary file cannot be loaded.
        /// </summary>
        internal static ISpellCheckerDictionary GetCustomDictionary()
        {
            
            var SpecialDictionary = new SpellCheckerCustomDictionary();

            
            var UserDatapath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Seltania GmbH\Priletra.life 6\SpellChecking");

            // create user application data directory
            if (!Directory.Exists(UserDatapath))
            {
                try
                {
                    Directory.CreateDirectory(UserDatapath);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            try
            {
                SpecialDictionary.DictionaryPath = Path.Combine(UserDatapath, @"UserDictionary.de-DE.dic");

                //use alphabet
                SpecialDictionary.FillAlphabetFromStream(Priletra.Resources.Dictionaries.GetGermanAlphabet());

                SpecialDictionary.Load();
                

				
				if (SpecialDictionary.WordCount == 0)
					SpecialDictionary.AddWords(SpecialWords);

                
            }
            catch (Exception)
            {
                return null;
            }

            SpecialDictionary.Culture = new System.Globalization.CultureInfo("de-DE");
            return SpecialDictionary;
        }


    }
}
