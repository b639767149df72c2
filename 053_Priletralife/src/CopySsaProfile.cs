/*
 * Copies chosen strengths/weaknesses profile templates, with their points, competencies,
 * indicators and forms, from one database context into another under the target client.
 * ShowSubData loads the source templates that are not deleted into Profile as checkable entries,
 * and Copy reads that list, so it must run afterwards. For each checked template, Copy builds a
 * new object graph. It links each competency to a target competency found by name, and it points
 * form indicators at the new indicators through a per-template dictionary. New templates are only
 * added to targetdb here, not saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;

using Raldero.Infrastructure.Extensions;


namespace Priletra.life
{
    public class CopySsaProfile : CopyMandantBase
    {
        public override bool NextEnabled => base.NextEnabled;

		public override bool AllowGlobal => false;

		/// <summary>
		/// Pairs a loaded source template with the user's choice; only entries with IsChecked set
		/// are copied.
		/// </summary>
		public class ProfileCheck
        {
            public ProfilingVorlagen Profil;

            public bool IsChecked
            {
                get;
                set;
            }

            /// <summary>
            /// A template without MandantID belongs to no client, so a template "Basis" with null
            /// MandantID shows as "Basis (mandantenübergreifend)".
            /// </summary>
            public string Bezeichnung => Profil.Bezeichnung + (!Profil.MandantID.HasValue ? " (mandantenübergreifend)" : "");
        }

        public IEnumerable<ProfileCheck> Profile
        {
            get;
            set;
        }

        public override string Bezeichnung => "Stärken-/Schwächenanalyse-Profile";

		public override bool SeltaniaIntern => false;

		public override void ShowSubData()
        {
            // Filtered includes drop soft-deleted competencies, indicators, forms and points, so
            // none of them are copied. The indicators of a form are not filtered here, but Copy
            // skips any that were not copied. AsSplitQuery loads each collection with its own
            // query.
            Profile =
                (from
                      x in sourcedb.ProfilingVorlagen
	                  .AsSplitQuery()
	                  .WhereNotDeleted().WhereOptionalClient(IdentityManager.ClientId)
	                  .Include(y => y.Kompetenzen.Where(k => k.TechDaten.Geloescht == false)).ThenInclude(k => k.Basiskompetenz)
	                  .Include(y => y.Kompetenzen.Where(k => k.TechDaten.Geloescht == false)).ThenInclude(k => k.Indikatoren.Where(i => i.TechDaten.Geloescht == false))
	                  .Include(y => y.Formulare.Where(k => k.TechDaten.Geloescht == false)).ThenInclude(k => k.Indikatoren)
	                  .Include(y => y.Punkte.Where(k => k.TechDaten.Geloescht == false))
                 select new ProfileCheck() { Profil = x }).ToArray();
            // Profile is a fresh array whose entries all start unchecked, so earlier choices are
            // discarded.
            Changed(nameof(Profile));
            Changed(nameof(NextEnabled));
        }

        public override void Copy()
        {
            var tClientId = MandantID;
            // The target competencies the target client can use are its own ones and global ones
            // with a null MandantID. They are loaded once and then matched in memory for each
            // profile competency.
            var tgtKomps = targetdb.Kompetenzen.WhereNotDeleted().Where(x => x.MandantID == tClientId || x.MandantID == null).ToArray();


            foreach (var s in Profile.Where(x => x.IsChecked).Select(x => x.Profil))
            {
                var t = new ProfilingVorlagen() { MandantID = tClientId };
                // Key, child collections and client fields are left out, so the new row gets its
                // own ID and keeps the target MandantID set above.
                s.CopyProperties(t, src => !new[] { nameof(ProfilingVorlagen.ID), nameof(ProfilingVorlagen.Kompetenzen), nameof(ProfilingVorlagen.Formulare), nameof(ProfilingVorlagen.Punkte), nameof(ProfilingVorlagen.Mandant), nameof(ProfilingVorlagen.MandantID) }.Contains(src.Name));

                // ProfilingVorlagenPunkte
                foreach (var sPoint in s.Punkte)
                {
                    var tPoint = new ProfilingVorlagenPunkte();
                    // The child is attached before its values are copied. Its key and
                    // back-reference are left out, so the link comes from the parent collection.
                    t.Punkte.Add(tPoint);
                    sPoint.CopyProperties(tPoint, src => !new[] { nameof(ProfilingVorlagenPunkte.ID), nameof(ProfilingVorlagenPunkte.Vorlage), nameof(ProfilingVorlagenPunkte.VorlageID) }.Contains(src.Name));
                }
                
                // Maps each source indicator of this template to its new copy, so form indicators
                // can be pointed at the copies. Dictionary.Add throws if the same source indicator
                // is seen twice.
                Dictionary<ProfilingVorlagenIndikatoren, ProfilingVorlagenIndikatoren> translations = new();

                // ProfilingVorlagenKompetenzen, ProfilingVorlagenIndikatoren
                foreach (var sKomp in s.Kompetenzen)
                {
                    var tKomp = new ProfilingVorlagenKompetenzen();
                    t.Kompetenzen.Add(tKomp);
                    sKomp.CopyProperties(tKomp, src => !new[] { nameof(ProfilingVorlagenKompetenzen.ID), nameof(ProfilingVorlagenKompetenzen.Profilvorlage), nameof(ProfilingVorlagenKompetenzen.ProfilvorlageID), nameof(ProfilingVorlagenKompetenzen.Basiskompetenz), nameof(ProfilingVorlagenKompetenzen.KompetenzID), nameof(ProfilingVorlagenKompetenzen.Indikatoren) }.Contains(src.Name));
                    // Names are compared ignoring case, so a source "Teamfähigkeit" matches a
                    // target "TEAMFÄHIGKEIT", and the first match wins. If no name matches, the
                    // exception ends Copy, and templates added earlier in the loop stay in
                    // targetdb unsaved.
                    var bkompo = tgtKomps.FirstOrDefault(x => string.Compare(x.Bezeichnung, sKomp.Basiskompetenz.Bezeichnung, StringComparison.OrdinalIgnoreCase) == 0) ?? throw new System.ArgumentException($"Die Basiskompetenz \"{sKomp.Basiskompetenz.Bezeichnung}\" existiert nicht im Ziel-Datenbestand oder ist für den Zielmandanten nicht zugreifbar. Alle im Profil verwendeten Kompetenzen müssen dort bereits angelegt und für den Zielmandanten zugreifbar sein. Verglichen wird die Bezeichnung der Kompetenz.");
                    if (bkompo.MandantID.HasValue && bkompo.MandantID != tClientId)
                        throw new System.ArgumentException($"Die Basiskompetenz \"{sKomp.Basiskompetenz.Bezeichnung}\" existiert im Ziel-Datenbestand, gehört aber nicht zum Zielmandanten. Alle im Profil verwendeten Kompetenzen müssen für den Zielmandanten zugreifbar sein.");
                    tKomp.Basiskompetenz = bkompo;
                    // Both the navigation and the foreign key are set to the target competency,
                    // not the source one.
                    tKomp.KompetenzID = bkompo.ID;
                    foreach (var sInd in sKomp.Indikatoren)
                    {
                        var tInd = new ProfilingVorlagenIndikatoren();
                        // The indicator is registered before the forms loop runs, because form
                        // indicators can only find indicators that were copied under a competency
                        // first.
                        translations.Add(sInd, tInd);
                        tKomp.Indikatoren.Add(tInd);
                        sInd.CopyProperties(tInd, src => !new[] { nameof(ProfilingVorlagenIndikatoren.ID), nameof(ProfilingVorlagenIndikatoren.Profilkompetenz), nameof(ProfilingVorlagenIndikatoren.ProfilkompetenzID), nameof(ProfilingVorlagenIndikatoren.ProfilingVorlagenFormulareIndikatoren) }.Contains(src.Name));
                    }
                }

                // ProfilingVorlagenFormulare, ProfilingVorlagenFormulareIndikatoren
                foreach (var sForm in s.Formulare)
                {
                    var tForm = new ProfilingVorlagenFormulare();
                    t.Formulare.Add(tForm);
                    sForm.CopyProperties(tForm, src => !new[] { nameof(ProfilingVorlagenFormulare.ID), nameof(ProfilingVorlagenFormulare.Profilvorlage), nameof(ProfilingVorlagenFormulare.ProfilvorlageID), nameof(ProfilingVorlagenFormulare.Indikatoren) }.Contains(src.Name));
                    foreach (var sFInd in sForm.Indikatoren)
                    {
                        // A form indicator that has no indicator, or whose indicator was not
                        // copied, is dropped rather than left pointing at a source row.
                        if (sFInd.Indikator == null || !translations.TryGetValue(sFInd.Indikator, out var tIndikator))
                            continue;
                        var tFInd = new ProfilingVorlagenFormulareIndikatoren();
                        tForm.Indikatoren.Add(tFInd);
                        tFInd.Formular = tForm;
                        // sFInd.Indikator is looked up in translations, so it must be one of the
                        // indicators loaded under this profile's competencies; a form indicator
                        // whose indicator is deleted or belongs to another profile was never added
                        // and is skipped above.
                        tFInd.Indikator = tIndikator;
                    }
                }

                // Only the root is added; points, competencies, indicators and forms reach the
                // context through its navigation collections.
                targetdb.ProfilingVorlagen.Add(t);
            }
        }
    }
}
