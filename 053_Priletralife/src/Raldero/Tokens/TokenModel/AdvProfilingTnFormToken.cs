/*
 * Loads one participant profiling form, identified by its primary key, into the analysis view
 * model that the sub-tokens read. LoadData first looks the key up in a CacheManager. On a miss it
 * finds the form's profile, loads the page view model, selects the form, loads its indicators,
 * caches the analysis and sets Entry from the first selected form. Bereich, Punkte and Profil wrap
 * parts of that analysis, so LoadData has to run before them to have any data. Used bare, the
 * token throws unless the tokenizer suppresses exceptions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Raldero.Types.Attributes;
using Raldero.Infrastructure.Caching;

namespace Raldero.Tokens.TokenModel
{
    [DataType("St./Schw.-Analyse", "St./Schw.-Analysen"), Description("Hiermit können Daten zu Stärken-Schwächen-Analysen abgerufen werden. Wird im Kontext Eigener Seiten verwendet.", null)]
    public class AdvProfilingTnFormToken : ProfilingTnFormToken
    {
        // Daten holen...
        private AnalysisViewModel? Data;

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "ProfilingTnFormAdv"; }
        }

        /// <summary>
        /// The form's own ID becomes the primary key that LoadData later queries and caches by.
        /// </summary>
        public override long RequestPrimaryKey(ProfilingTnFormulare Entry)
        {
            return Entry.ID;
        }

        [DontShowInReport]
        public override bool SupportsLoadData { get { return true; } }

        [DontShowInReport]
        public override bool IsRootToken { get { return false; } }

        /// <summary>
        /// Cache for loaded analyses, keyed by the primary key's string form.
        /// </summary>
        CacheManager<AnalysisViewModel> DataCache = new CacheManager<AnalysisViewModel>(30);

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.ProfilingTnFormulare;

        public AdvProfilingTnFormToken() : base() { }
        public AdvProfilingTnFormToken(Tokenizer tokenizer) : base(tokenizer) 
        { }
        public AdvProfilingTnFormToken(Tokenizer tokenizer, long TnFormId) : base(tokenizer)
        {
            PrimaryKey = TnFormId;
        }

        public override async Task LoadData(object UnusedPrimaryKey)
        {
            // On a cache hit, Data and Entry are both set here and the database branch below is
            // skipped.
            Data = DataCache.Get(PrimaryKey.ToString());
            Entry = Data?.SelectedForms?.FirstOrDefault()?.OriginalItem;

            if (Data == null)
            {
                var db = Priletra.life.ConnectionManager.NewDataContext("LoadData");
                try
                {
                    // SingleAsync throws if no form row or more than one row has this ID, and the
                    // finally block still disposes the context.
                    long profilingId = await db.ProfilingTnFormulare.Where(x => x.ID == PrimaryKeyLong).Select(x => x.ProfilTnID).SingleAsync();

                    ProfilingPageViewModel profilVm = new ProfilingPageViewModel();
                    await profilVm.LoadDataAsync(profilingId);

                    // Single throws unless exactly one form in the loaded full analysis has this
                    // ID.
                    profilVm.SelectedForm = profilVm.SelectedFullAnalysis.Formulare.Single(x => x.Id == PrimaryKeyLong);
                    profilVm.SelectedForm.IsSelected = true;

                    Data = profilVm.SelectedFullAnalysis;

                    // Das Laden der Bewertungsangaben (Indikatoren) erfolgt im FormsViewModel
                    var formsViewmodel = new FormsViewModel() { NavigationViewModel = profilVm };
                    // The indicator values are loaded only here, so the analysis would be cached
                    // without them if this step came after SaveInCache.
                    await formsViewmodel.LoadFormAsync(profilVm.SelectedForm.Id);

                    profilVm.SelectedForm.Forms = formsViewmodel;

                    // The analysis is cached only after its form and indicators are attached, so
                    // later hits return the complete object.
                    DataCache.SaveInCache(PrimaryKey.ToString(), Data, null);

                    // First throws if the analysis has no selected form.
                    Entry = Data.SelectedForms.First().OriginalItem;
                }
                finally
                {
                    if (db != null)
                    {
                        await db.DisposeAsync();
                    }
                }
            }
        }

        // Eigenschaften (Properties)

        [Description("Dient dem Abruf von Kompetenzbereichen über ihre Bezeichnung oder der internen Id. z.B. Bereich(\"Lesen\") oder Bereich(2345).", null)]
        public AdvProfilingCompetenciesToken Bereich { get { return new AdvProfilingCompetenciesToken(Tokenizer, this.Data); } }

        [Description("Enthält die Bewertungsskala für das Stärken-/Schwächen-Analyseprofil.", null)]
        public ListToken<ProfilingPunktToken> Punkte
        {
            get
            {
                // Orders the scale points by Reihenfolge; with no loaded analysis the list
                // receives a null array.
                return new ListToken<ProfilingPunktToken>(this.Tokenizer,
                    Data?.Profilvorlage.Punkte.OrderBy(x => x.Reihenfolge).Select(x => new ProfilingPunktToken(Tokenizer, x.OriginalItem)).ToArray());
            }
        }

        [Description("Beinhaltet die Einstellungen des Stärken-/Schwächenanalyse-Profils.", null)]
        public ProfilingProfilToken Profil
        {
            // A missing analysis gives the profile token a null entity instead of throwing.
            get { return new ProfilingProfilToken(Tokenizer, this.Data?.Profilvorlage.OriginalItem); }
        }

        public override string ToString()
        {
            // A null Tokenizer counts as not suppressing, so the exception below is thrown.
            if (Tokenizer?.SuppressExceptions ?? false)
            {
                return null;
            }

            throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bereich(\"Kompetenzbereich\").");
        }
    }
}
