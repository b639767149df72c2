/*
 * Builds the applicant payload: a PISA whose renvarenteilnehmer record is filled from a person
 * with an address, after which callers can add optional sections to that same object. The three
 * Adapt overloads all end in the generic one, which takes person and address as a single object.
 * The other two first wrap a separate person and address, read the database name from
 * Configuration, or turn a contact person into text through Converter. Each later Adapt… method
 * changes the renvarenteilnehmer record of the PISA it is given, so it can only run after Adapt
 * has created that record. Most of these methods replace earlier data, while experience periods
 * are appended.
 */
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Data.Teilnehmer;

namespace Priletra.renvaren.Adapters {

    /// <summary>
    /// <inheritdoc cref="JobCenterUploader.Interface.API.IBewerberAPI"/>
    /// </summary>
    public class BewerberAdapter
    {

        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.IBewerberAPI.InsertBewerber">
        ///     <param name="PersonWithAdresse" />
        /// </inheritdoc>
        /// </summary>
        public static PISA Adapt<IPersonWithAdresse>(IPersonWithAdresse PersonWithAddress, string DatabaseName, string BAkundennummer, string AnsprechpartnerBA, DateTime? Maßnahmeende = null, string OrgZeichen = null, string Sec = null)
            where IPersonWithAdresse :
            IPerson,
            IAdresse
        {
            // The partner id has the form PID|database|person id, so the same person from two
            // databases gets distinct ids. MASSNAHMENENDESpecified is set together with the value,
            // following the XmlSerializer Specified convention, so the end date counts as present
            // only when one was given.
            PISA bw = new PISA()
            {
                renvarenteilnehmer = new PISARenvarenteilnehmer()
                {
                    PARTNER_ID = Converter.PersonIDConvert(DatabaseName, PersonWithAddress),

                    VORNAME = PersonWithAddress.Vorname.TrimString(255),
                    NACHNAME = PersonWithAddress.Nachname.TrimString(255),
                    GESCHLECHT = Converter.GeschlechtBewerberConvert(PersonWithAddress.Geschlecht),
                    KUNDENNUMMER = BAkundennummer,
                    ANSPRECHPARTNER_BA = AnsprechpartnerBA,
                    ORGZCH = OrgZeichen,
                    PASSWORT = Sec,
                    MASSNAHMENENDESpecified = Maßnahmeende.HasValue,
                }
            };
            if (Maßnahmeende.HasValue)
            {
                bw.renvarenteilnehmer.MASSNAHMENENDE = Maßnahmeende.Value;
            }

            // Address fields are added last, onto the already built participant record, by
            // AddressAdapter.
            AddressAdapter.Adapt(bw.renvarenteilnehmer, PersonWithAddress);

            return bw;
        }

        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.IBewerberAPI.InsertBewerber">
        ///     <param name="Person" />
        ///     <param name="Adresse" />
        ///     <param name="AnsprechpartnerBA" />
        /// </inheritdoc>
        /// </summary>
        public static PISA Adapt(IPerson Person, IAdresse Adresse, string BAkundennummer, IPersonSmall AnsprechpartnerBA, DateTime? Maßnahmeende = null, string OrgZeichen = null, string Sec = null)
        {
            // Person and address arrive as two objects, so a wrapper joins them to meet both
            // constraints of the generic overload. The contact person is formatted into multi-line
            // text, and the database name comes from Configuration.
            return Adapt(new PersonWithAdresseWrapper(Person, Adresse),
                Configuration.DatabaseName, BAkundennummer, Converter.AnsprechpartnerBaConvert(AnsprechpartnerBA), Maßnahmeende, OrgZeichen, Sec);
        }

        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.ITeilnehmerAPI.InsertTeilnehmer">
        ///     <param name="PersonWithAdresse" />
        ///     <param name="AnsprechpartnerBA" />
        /// </inheritdoc>
        /// </summary>
        public static PISA Adapt<IPersonWithAdresseAndPersonSmall>(IPersonWithAdresseAndPersonSmall PersonWithAddressAndAp, string DatabaseName, string BAkundennummer, DateTime? Maßnahmeende = null, string OrgZeichen = null, string Sec = null)
            where IPersonWithAdresseAndPersonSmall :
            IPerson,
            IAdresse,
            IPersonSmall
        {
            // Here the same object is also the contact person, so its own salutation, surname,
            // phone and e-mail become the ANSPRECHPARTNER_BA text.
            return Adapt(PersonWithAddressAndAp, DatabaseName, BAkundennummer, Converter.AnsprechpartnerBaConvert(PersonWithAddressAndAp), Maßnahmeende, OrgZeichen, Sec);
        }

        public static void AdaptArbeitszeiten(PISA Bewerber, string Arbeitszeiten)
        {
            // Always replaces the working-time list; a null or empty string yields an empty array,
            // not null.
            Bewerber.renvarenteilnehmer.ARBEITSZEIT = Converter.ArbeitszeitBewerberConverter(Arbeitszeiten);
        }

        public static void AdaptSprachen(PISA Bewerber, ISprache[] Sprachkenntnisse)
        {
            // Null or empty input leaves any earlier SPRACHEN value untouched.
            if (Sprachkenntnisse != null && Sprachkenntnisse.Any())
            {
                List<PISARenvarenteilnehmerSPRACHEN> speches = new List<PISARenvarenteilnehmerSPRACHEN>();
                foreach (var speech in Sprachkenntnisse)
                {
                    // Languages whose Bezeichnung matches no field name are skipped, so the array
                    // can end up empty even when input was given.
                    var fld = Converter.SpracheBewerberConvert(speech);
                    if (fld.HasValue)
                    {
                        PISARenvarenteilnehmerSPRACHEN pi = new PISARenvarenteilnehmerSPRACHEN()
                        {
                            FELD = fld.Value,
                            WERT = Converter.SprachwertBewerberConvert(speech),
                        };
                        speches.Add(pi);
                    }
                }
                // Replaces any earlier language array rather than merging with it.
                Bewerber.renvarenteilnehmer.SPRACHEN = speches.ToArray();
            }
        }

        public static void AdaptFührerscheinklassen(PISA Bewerber, string Führerscheinklassen, bool HatPkw)
        {
            // Always replaces the licence list; the PKW flag, when set, comes before the listed
            // classes.
            Bewerber.renvarenteilnehmer.FUEHRERSCHEIN = Converter.FührerscheinBewerberConvert(Führerscheinklassen, HatPkw);
        }

        public static void AdaptTätigkeiten(PISA Bewerber, ITätigkeit[] Tätigkeiten)
        {
            // Null or empty input keeps earlier activities; otherwise each activity becomes
            // "Bezeichnung/Auspraegung" text and replaces the previous array.
            if (Tätigkeiten != null && Tätigkeiten.Any())
            {
                Bewerber.renvarenteilnehmer.TAETIGKEITEN = Tätigkeiten.Select(d => Converter.TätigkeitenBewerberConvert(d)).ToArray();
            }
        }

        public static void AdaptBerufe(PISA Bewerber, string[] Berufe)
        {
            if(Berufe != null && Berufe.Any())
            {
                // Same rule as for activities: only a non-empty list replaces BKZ.
                Bewerber.renvarenteilnehmer.BKZ = Converter.BerufeBewerberConvert(Berufe);
            }
        }

        public static void AdaptBerufserfahrungszeitraum(PISA Bewerber, PISARenvarenteilnehmerBerufserfahrungszeitraumART Art, DateTime? Von, DateTime? Bis, string Bezeichnung = null, string Einrichtung = null)
        {
            // Von is required, because Von.Value throws InvalidOperationException when it is null.
            PISARenvarenteilnehmerBerufserfahrungszeitraum timeRange = new PISARenvarenteilnehmerBerufserfahrungszeitraum()
            {
                ALS = Bezeichnung,
                AB = Von.Value,
                ART = Art,
            };
            // BIS stays at its default when no end date is given.
            if (Bis.HasValue)
            {
                timeRange.BIS = Bis.Value;
            }

            PISARenvarenteilnehmerBerufserfahrungszeitraum[] timeRanges;
            // Periods are appended rather than replaced. With two stored periods the array is
            // resized to three and the new one goes to index 2; a first call creates a one-element
            // array.
            if (Bewerber.renvarenteilnehmer.Berufserfahrungszeitraum == null)
            {
                timeRanges = new PISARenvarenteilnehmerBerufserfahrungszeitraum[1];
            }
            else
            {
                timeRanges = Bewerber.renvarenteilnehmer.Berufserfahrungszeitraum;
                Array.Resize(ref timeRanges, timeRanges.Length + 1);
            }
            timeRanges[timeRanges.Length - 1] = timeRange;

            Bewerber.renvarenteilnehmer.Berufserfahrungszeitraum = timeRanges;
        }
    }
}
