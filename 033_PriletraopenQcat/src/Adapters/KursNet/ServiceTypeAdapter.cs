/*
 * Converts a KursNet course record and its scheduled events into openQcat V1.1 service objects for
 * publishing and for deletion. AdaptNew builds one main service from the course and its first
 * non-deleted event, then one child service for each later non-deleted event, and each child
 * points back to the main PRODUCT_ID through COURSE_ID. AdaptDeleted emits deletion entries for
 * archived events and, under extra conditions, for the course itself. Course IDs use the prefix
 * "QLKURS." and event IDs use "QLKNV.", so a deletion entry and the earlier new entry share the
 * same PRODUCT_ID. Main and child services both get their module course entries from
 * AdaptVeranstaltungsablauf.
 */
using System;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.openQcat.Enumerations;
using Priletra.openQcat.Models.V1_1;
using Priletra.openQcat.Controllers;
using Raldero.Enums;
using Raldero.Infrastructure;

namespace Priletra.openQcat.Adapters.KursNet
{
    /// <summary>
    /// Stateless static mapping helpers; every method builds fresh output objects from the entity
    /// graph passed in and keeps nothing between calls.
    /// </summary>
    internal class ServiceTypeAdapter
    {
        /// <summary>
        /// Event deletions come first in the returned array and the course deletion, if any, is
        /// appended last; an empty array is returned when nothing qualifies.
        /// </summary>
        internal static typeSERVICE_DELETION[] AdaptDeleted(AuftraegeKursNet Kurs)
        {
            // Built the same way as in AdaptMain, so the deletion targets the main service that
            // was published for this course.
            var id = "QLKURS." + Kurs.ID.ToString();

            // Only events that are archived but not yet marked deleted produce a deletion entry;
            // events already flagged Geloescht are skipped entirely.
            var result = Kurs.Veranstaltungen
                .Where(x => x.TechDaten.Archiviert && !x.TechDaten.Geloescht)
                .Select(x => AdaptDeletedChild(x))
                .ToList();

            // The course entry is deleted only when the course is archived, not deleted and its
            // Status value is exactly 1; any other status leaves the course entry in place.
            if (Kurs.TechDaten.Archiviert && !Kurs.TechDaten.Geloescht)
            {
                // Nur bei verfügbaren Kursen (nicht bei noch laufendem Angebotsprozess)

                if (Kurs.Status.Value == 1)
                    result.Add(new typeSERVICE_DELETION() { PRODUCT_ID = id });
            }

            return result.ToArray();
        }
        /// <summary>
        /// Uses the same "QLKNV." prefix as AdaptChilds; for example event ID 42 yields PRODUCT_ID
        /// "QLKNV.42", matching the child service that was published for it.
        /// </summary>
        internal static typeSERVICE_DELETION AdaptDeletedChild(AuftraegeKursNetVeranstaltungen Termin)
        {
            var id = "QLKNV." + Termin.ID.ToString();

            return new typeSERVICE_DELETION() { PRODUCT_ID = id };
        }

        /// <summary>
        /// The result always has at least one element, the main service, even when the course has
        /// no events at all.
        /// </summary>
        internal static typeSERVICE[] AdaptNew(AuftraegeKursNet Kurs)
        {
            // Materialised once because the first element goes to AdaptMain and the rest become
            // children; deleted events never appear in the output.
            var termine = Kurs.Veranstaltungen
                .Where(x => !x.TechDaten.Geloescht)
                .ToArray();

            // With no remaining events FirstOrDefault yields null, and AdaptMain then fills every
            // event-based field from its null fallbacks.
            var MainService = AdaptMain(Kurs, termine.FirstOrDefault());

            // Skip(1) drops the event already merged into the main service, so with three live
            // events the result holds one main service and two children.
            var result = termine
                .Skip(1)
                .Where(x => !x.TechDaten.Geloescht)
                .Select(x => AdaptChilds(x, MainService.PRODUCT_ID))
                .ToArray();

            // The main service is placed first, ahead of every child that refers to its
            // PRODUCT_ID.
            return new[] { MainService }.Concat(result).ToArray();
        }
        /// <summary>
        /// ErsteVeranstaltung may be null, so every event field is read with null-conditional
        /// access and falls back to DateTime.MinValue, false, "0" or null, with the matching
        /// Specified flag false.
        /// </summary>
        internal static typeSERVICE AdaptMain(AuftraegeKursNet Kurs, AuftraegeKursNetVeranstaltungen ErsteVeranstaltung)
        {
            var id = "QLKURS." + Kurs.ID.ToString();
            // The deserialized properties are used only for EXECUTION_FORM; a null result is
            // replaced by a default instance so that read never fails.
            var props = PropertyManager.Instance.Deserialize<KursnetVeranstaltungProperties>(ErsteVeranstaltung?.Eigenschaften) ?? new();

            // Only the main service sets mode to "new"; AdaptChilds leaves mode unset.
            var result = new typeSERVICE()
            {
                mode = "new",
                PRODUCT_ID = id,
                COURSE_TYPE = GetCourseType(Kurs),
            };

            // Each Specified flag mirrors whether the source date exists, so a missing Von gives
            // START_DATE MinValue with START_DATESpecified false.
            var services = new typeSERVICE_DETAILS
            {
                TITLE = Kurs.Kurstitel,
                DESCRIPTION_LONG = Kurs.Inhalte,
                SERVICE_DATE = new()
                {
                    START_DATE = ErsteVeranstaltung?.Zeitraum?.Von ?? DateTime.MinValue,
                    START_DATESpecified = ErsteVeranstaltung?.Zeitraum?.Von != null,
                    END_DATE = ErsteVeranstaltung?.Zeitraum?.Bis ?? DateTime.MinValue,
                    END_DATESpecified = ErsteVeranstaltung?.Zeitraum?.Bis != null,
                    DATE_REMARKS = ErsteVeranstaltung?.UnterrichtBemerkungen,
                },

            };

            var module = new typeSERVICE_DETAILSSERVICE_MODULE();

            // type true marks the main course entry, while children use false. INSTRUCTION_TIME is
            // emitted only for Kurstyp 1 or 5 when the event has an Unterrichtszeit; for example
            // Kurstyp 5 with Unterrichtszeit 2 gives type "2", while Kurstyp 3 gives null.
            // EXECUTION_FORM is emitted only for Kurstyp 3. Funding entries carry the numeric enum
            // value as type and its description text as Value. DEGREE_EXAM is omitted when the
            // course has no Abschlussart.
            var education = new typeEDUCATION()
            {
                COURSE_ID = id,
                type = true,
                typeSpecified = true,
                Items = AdaptVeranstaltungsablauf(ErsteVeranstaltung),
                REGISTRATION_DATE = ErsteVeranstaltung?.Anmeldeschluss ?? DateTime.MinValue,
                REGISTRATION_DATESpecified = ErsteVeranstaltung?.Anmeldeschluss != null,
                EXTENDED_INFO = new()
                {
                    INSTRUCTION_FORM = new() { type = ErsteVeranstaltung == null ? "0" : ErsteVeranstaltung.Unterrichtsform.ToString() },
                    INSTRUCTION_FORM_NAME = !string.IsNullOrEmpty(ErsteVeranstaltung?.UnterrichtsformText) ? ErsteVeranstaltung.UnterrichtsformText : null,
                    INHOUSE_SEMINAR = ErsteVeranstaltung == null ? default : ErsteVeranstaltung.IstInhouse,
                    EXTRA_OCCUPATIONAL = ErsteVeranstaltung == null ? default : ErsteVeranstaltung.IstBerufsbegleitend,
                    PRACTICAL_PART = ErsteVeranstaltung == null ? default : ErsteVeranstaltung.HatPraxisanteil,
                    TRAINEE_SUITABLE = ErsteVeranstaltung == null ? default : ErsteVeranstaltung.FürAzubisGeeignet,
                    EMPLOYEE_SUITABLE = ErsteVeranstaltung == null ? default : ErsteVeranstaltung.EnhancedProps.IsBerufstaetigeGeeignet,
                    TEACHING_LANGUAGES = ErsteVeranstaltung?.EnhancedProps.Unterrichtssprachen.Select(x => x.ToString()).ToArray(),
                    TEACHING_LANGUAGES_REMARKS = ErsteVeranstaltung?.EnhancedProps.UnterrichtssprachenBemerkung,
                    DIGITAL_ACCESSIBILITYSpecified = ErsteVeranstaltung?.EnhancedProps.DigiBarrierefrei != null,
                    DIGITAL_ACCESSIBILITY = ErsteVeranstaltung?.EnhancedProps.DigiBarrierefrei ?? false,
                    DIGITAL_ACCESSIBILITY_REMARKS = ErsteVeranstaltung?.EnhancedProps.DigiBarrierefreiBemerkung,
                    FUNDING_TYPES_FEDERAL = ErsteVeranstaltung?.EnhancedProps.FoerderartenBund.Select(x => new typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_FEDERAL { type = ((int)x).ToString(), Value = EnumHelper<Raldero.Types.Enums.FörderartenBund>.GetDescription(x) }).ToArray(),
                    FUNDING_TYPES_REGIONAL = ErsteVeranstaltung?.EnhancedProps.FoerderartenLand.Select(x => new typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_REGIONAL { type = ((int)x).ToString(), Value = EnumHelper<Raldero.Types.Enums.FörderartenLand>.GetDescription(x) }).ToArray(),
                    FUNDING_TYPES_REMARKS = ErsteVeranstaltung?.EnhancedProps.FoerderartBemerkung,
                    INSTITUTION = new() { type = Kurs.Schulart.Value.ToString() },
                    EXECUTION_FORM = Kurs.Kurstyp != 3 ? null : new() { type = ((int)props.Durchführungsform).ToString() },
                    EDUCATION_TYPE = new() { type = Kurs.Bildungsart.Value.ToString() },
                    INSTRUCTION_TIME = ErsteVeranstaltung?.Unterrichtszeit == null || (Kurs.Kurstyp != 1 && Kurs.Kurstyp != 5) ? null : new() { type = (ErsteVeranstaltung.Unterrichtszeit ?? 1).ToString() },
                    MEASURE_NUMBER = ErsteVeranstaltung?.Maßnahmenummer
                },
                SUBSIDY = !string.IsNullOrWhiteSpace(Kurs.Förderung) ? [new() { SUBSIDY_DESCRIPTION = Kurs.Förderung }] : null,
                DEGREE = new()
                {
                    DEGREE_EXAM = Kurs.Abschlussart == null ? null : new()
                    {
                        EXAMINER = ErsteVeranstaltung?.PrüfendeStelle,
                        type = Kurs.Abschlussart,
                    },
                    DEGREE_TITLE = Kurs.Abschlussbezeichnung,
                    DEGREE_ENTITLED = [Kurs.Berechtigung],
                    DEGREE_ADD_QUALIFICATION = [Kurs.Zusatzqualifikationen],
                },
                CREDITS= Kurs.Anrechnung,
                HANDICAP = HandicapTypeAdapter.Adapt(Kurs.Behinderungen),
                CERTIFICATE = CertificateTypeAdapter.Adapt(Kurs.Zertifizierungen, ErsteVeranstaltung?.ZulassungFörderung ?? 0),
                MIME_INFO = string.IsNullOrWhiteSpace(ErsteVeranstaltung?.LinkInfomaterial) ? null : [ new() { MIME_SOURCE = ErsteVeranstaltung.LinkInfomaterial } ],
            };

            // Wires the education block into the module and the module into the service details;
            // the object is built before this assignment.
            module.Item = education;
            services.SERVICE_MODULE = module;
            services.TARGET_GROUP = !string.IsNullOrWhiteSpace(Kurs.Zielgruppe) ? [new() { TARGET_GROUP_TEXT = Kurs.Zielgruppe }] : null;
            services.REQUIREMENTS = Kurs.Zugang;
            services.KEYWORD = Converter.Suchworte(Kurs.Suchworte);
            // Dates fall back from Freigabedatum or Ablaufdatum to the event period, but the
            // Specified flags are true only when the explicit release or expiry date exists. So
            // with no Freigabedatum, START_DATE carries the event start while START_DATESpecified
            // stays false.
            services.ANNOUNCEMENT = new()
            {
                START_DATE = ErsteVeranstaltung?.Freigabedatum ?? ErsteVeranstaltung?.Zeitraum?.Von ?? DateTime.MinValue,
                START_DATESpecified = ErsteVeranstaltung?.Freigabedatum != null,
                END_DATE = ErsteVeranstaltung?.Ablaufdatum ?? ErsteVeranstaltung?.Zeitraum?.Bis ?? DateTime.MinValue,
                END_DATESpecified = ErsteVeranstaltung?.Ablaufdatum != null
            };
            // Null when there is no first event.
            services.SUPPLIER_ALT_PID = ErsteVeranstaltung?.BestellnummerIntern;
            // Always a one-element array; the element is null when there is no first event or it
            // has no Kommentar.
            services.TERMS_AND_CONDITIONS = [ErsteVeranstaltung?.Kommentar];
            // Contacts are taken only from the first event and must not be deleted, must have a
            // KursNet role and Status 0, and their period must lie within the event period with
            // time parts removed. The role value is cast straight to AnsprechpartnerRollen.
            // Without a first event CONTACT is null rather than empty.
            services.CONTACT = ErsteVeranstaltung != null ? ErsteVeranstaltung
                .Ansprechpartner
                .Where(x => !x.TechDaten.Geloescht &&
                       x.KursNetRolle.HasValue &&
                       x.Status == 0 &&
                       ErsteVeranstaltung.Zeitraum.WithoutTime().Contains(x.Zeitraum))
                .Select(x => ContactTypeAdapter.Adapt(x.Mitarbeiter, (AnsprechpartnerRollen)x.KursNetRolle.Value))
                .ToArray() : null;

            result.SERVICE_DETAILS = services;
            // Course-level info link, separate from the event-level MIME_INFO set inside the
            // education block.
            result.MIME_INFO = string.IsNullOrWhiteSpace(Kurs.LinkInfomaterial) ? null : [new() { MIME_SOURCE = Kurs.LinkInfomaterial }];
            result.SERVICE_CLASSIFICATION = ServiceClassificationTypeAdapter.Adapt(Kurs.Systematik);
            result.SERVICE_REFERENCE = ServiceReferenceTypeAdapter.Adapt(Kurs.Serienelemente);
            // Price details are omitted when there is neither an amount nor a remark, which is
            // always the case with no first event; that is why the later member accesses without
            // null checks are reached only with a non-null event. The currency is matched by name
            // from KostenWährung through Enum.Parse, which throws when the text names no
            // typeCURRENCIES member. The amount is narrowed to float.
            result.SERVICE_PRICE_DETAILS = (ErsteVeranstaltung?.KostenBetrag == null && string.IsNullOrWhiteSpace(ErsteVeranstaltung?.KostenBemerkungen)) ? null : new()
            {
                SERVICE_PRICE = ErsteVeranstaltung?.KostenBetrag == null ? null : new()
                {
                    PRICE_AMOUNT = (float)(ErsteVeranstaltung.KostenBetrag ?? 0),
                    PRICE_CURRENCY = (typeCURRENCIES)Enum.Parse(typeof(typeCURRENCIES), ErsteVeranstaltung.KostenWährung),
                    PRICE_CURRENCYSpecified = true,
                },
                REMARKS = ErsteVeranstaltung.KostenBemerkungen
            };


            return result;
        }

        /// <summary>
        /// Passes Kurstyp through unchanged; both main and child services get their COURSE_TYPE
        /// here.
        /// </summary>
        private static int GetCourseType(AuftraegeKursNet kurs)
        {
           return kurs.Kurstyp;
        }
        /// <summary>
        /// Builds the service for a later event. Course-level data such as Kurstyp, Abschlussart
        /// and Zertifizierungen is read through Termin.AuftragKursNet, so that navigation must be
        /// loaded. Unlike AdaptMain, this method assumes Termin is non-null and does not set title
        /// text, classification, references, target group or keywords.
        /// </summary>
        internal static typeSERVICE AdaptChilds(AuftraegeKursNetVeranstaltungen Termin, string CourseID)
        {
            var id = "QLKNV." + Termin.ID.ToString();

            // Uses the Deserialize overload that takes the event itself rather than its
            // Eigenschaften string; a null result becomes a default instance, and the value is
            // read only for Kurstyp 3.
            var props = PropertyManager.Instance.Deserialize<KursnetVeranstaltungProperties>(Termin) ?? new();

            var result = new typeSERVICE()
            {
                PRODUCT_ID = id,
                COURSE_TYPE = GetCourseType(Termin.AuftragKursNet),
            };

            // Zeitraum is dereferenced without a null check, so every child event needs a period
            // object, though Von and Bis may be null.
            var services = new typeSERVICE_DETAILS
            {
                SERVICE_DATE = new()
                {
                    START_DATE = Termin.Zeitraum.Von ?? DateTime.MinValue,
                    START_DATESpecified = Termin.Zeitraum.Von != null,
                    END_DATE = Termin.Zeitraum.Bis ?? DateTime.MinValue,
                    END_DATESpecified = Termin.Zeitraum.Bis != null,
                    DATE_REMARKS = Termin.UnterrichtBemerkungen,
                },
            };

            var module = new typeSERVICE_DETAILSSERVICE_MODULE();

            // type false marks this as an event entry under the course named by CourseID.
            // INSTITUTION and EDUCATION_TYPE are fixed to "0" instead of the course values used in
            // the main service. The INSTRUCTION_TIME and EXECUTION_FORM rules match AdaptMain.
            var education = new typeEDUCATION()
            {
                COURSE_ID = CourseID,
                type = false,
                typeSpecified = true,
                Items = AdaptVeranstaltungsablauf(Termin),
                REGISTRATION_DATE = Termin.Anmeldeschluss ?? DateTime.MinValue,
                REGISTRATION_DATESpecified = Termin.Anmeldeschluss != null,
                EXTENDED_INFO = new()
                {
                    EXECUTION_FORM = Termin.AuftragKursNet.Kurstyp != 3 ? null : new() { type = ((int)props.Durchführungsform).ToString() },
                    INSTRUCTION_FORM = new() { type = Termin.Unterrichtsform.ToString() },
                    INSTRUCTION_FORM_NAME = !string.IsNullOrEmpty(Termin.UnterrichtsformText) ? Termin.UnterrichtsformText : null,
                    INSTRUCTION_TIME = Termin.Unterrichtszeit.HasValue && (Termin.AuftragKursNet.Kurstyp == 1 || Termin.AuftragKursNet.Kurstyp == 5) ? new() { type = Termin.Unterrichtszeit.Value.ToString() } : null,
                    INHOUSE_SEMINAR = Termin.IstInhouse,
                    EXTRA_OCCUPATIONAL = Termin.IstBerufsbegleitend,
                    PRACTICAL_PART = Termin.HatPraxisanteil,
                    TRAINEE_SUITABLE = Termin.FürAzubisGeeignet,
                    EMPLOYEE_SUITABLE = Termin.EnhancedProps.IsBerufstaetigeGeeignet,
                    TEACHING_LANGUAGES = Termin.EnhancedProps.Unterrichtssprachen.Select(x => x.ToString()).ToArray(),
                    TEACHING_LANGUAGES_REMARKS = Termin.EnhancedProps.UnterrichtssprachenBemerkung,
                    DIGITAL_ACCESSIBILITYSpecified = Termin.EnhancedProps.DigiBarrierefrei != null,
                    DIGITAL_ACCESSIBILITY = Termin.EnhancedProps.DigiBarrierefrei ?? false,
                    DIGITAL_ACCESSIBILITY_REMARKS = Termin.EnhancedProps.DigiBarrierefreiBemerkung,
                    FUNDING_TYPES_FEDERAL = Termin.EnhancedProps.FoerderartenBund.Select(x => new typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_FEDERAL { type = ((int)x).ToString(), Value = EnumHelper<Raldero.Types.Enums.FörderartenBund>.GetDescription(x) }).ToArray(),
                    FUNDING_TYPES_REGIONAL = Termin.EnhancedProps.FoerderartenLand.Select(x => new typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_REGIONAL { type = ((int)x).ToString(), Value = EnumHelper<Raldero.Types.Enums.FörderartenLand>.GetDescription(x) }).ToArray(),
                    FUNDING_TYPES_REMARKS = Termin.EnhancedProps.FoerderartBemerkung,
                    INSTITUTION = new() { type = "0" },
                    EDUCATION_TYPE = new() { type = "0" },
                    MEASURE_NUMBER = Termin.Maßnahmenummer
                },
                DEGREE = new()
                {
                    DEGREE_EXAM = Termin.AuftragKursNet.Abschlussart == null ? null : new()
                    {
                        EXAMINER = Termin.PrüfendeStelle,
                        type = Termin.AuftragKursNet.Abschlussart,
                    },
                },
                CERTIFICATE = CertificateTypeAdapter.Adapt(Termin.AuftragKursNet.Zertifizierungen, Termin.ZulassungFörderung ?? 0),
                MIME_INFO = string.IsNullOrWhiteSpace(Termin.LinkInfomaterial) ? null : [new() { MIME_SOURCE = Termin.LinkInfomaterial }],
            };

            module.Item = education;
            services.SERVICE_MODULE = module;
            // Children get an empty title instead of the course title.
            services.TITLE = string.Empty;
            // Same fallback-versus-Specified rule as in AdaptMain: the date falls back to the
            // event period, but Specified is true only for explicit Freigabedatum or Ablaufdatum
            // values.
            services.ANNOUNCEMENT = new()
            {
                START_DATE = Termin.Freigabedatum ?? Termin?.Zeitraum?.Von ?? DateTime.MinValue,
                START_DATESpecified = Termin.Freigabedatum != null,
                END_DATE = Termin.Ablaufdatum ?? Termin?.Zeitraum?.Bis ?? DateTime.MinValue,
                END_DATESpecified = Termin.Ablaufdatum != null
            };
            services.SUPPLIER_ALT_PID = Termin.BestellnummerIntern;
            services.TERMS_AND_CONDITIONS = [Termin.Kommentar];
            // Same contact filter as AdaptMain, but the result is never null; when no contact
            // qualifies it is an empty array.
            services.CONTACT = Termin.Ansprechpartner
                .Where(x => !x.TechDaten.Geloescht && 
                       x.KursNetRolle.HasValue &&
                       x.Status == 0 &&
                       Termin.Zeitraum.WithoutTime().Contains(x.Zeitraum))
                .Select(x => ContactTypeAdapter.Adapt(x.Mitarbeiter, (AnsprechpartnerRollen)x.KursNetRolle.Value))
                .ToArray();

            result.SERVICE_DETAILS = services;
            // Price rules as in AdaptMain. The amount is unwrapped with an explicit decimal cast,
            // which is reached only after the null check, then narrowed to float.
            result.SERVICE_PRICE_DETAILS = (Termin.KostenBetrag == null && string.IsNullOrWhiteSpace(Termin.KostenBemerkungen)) ? null : new()
            {
                SERVICE_PRICE = Termin.KostenBetrag == null ? null : new()
                {
                    PRICE_AMOUNT = (float)(decimal)Termin.KostenBetrag,
                    PRICE_CURRENCY = (typeCURRENCIES)Enum.Parse(typeof(typeCURRENCIES), Termin.KostenWährung),
                    PRICE_CURRENCYSpecified = true
                },
                REMARKS = Termin.KostenBemerkungen
            };


            return result;
        }

        /// <summary>
        /// Accepts a null event, in which case it returns a single module course built only from
        /// defaults: DURATION "0", FLEXIBLE_START false with its Specified flag set, participant
        /// limits null and SEGMENT_TYPE "0".
        /// </summary>
        private static typeMODULE_COURSE[] AdaptVeranstaltungsablauf(AuftraegeKursNetVeranstaltungen Termin)
        {
            var x = new typeMODULE_COURSE()
            {
                DURATION = new() { type = (Termin?.Zeitrahmen ?? 0).ToString() },
                FLEXIBLE_START = Termin?.IndividuellerEinstieg ?? false,
                FLEXIBLE_STARTSpecified = true,
                INSTRUCTION_REMARKS = Termin?.Unterrichtszeiten,
                MIN_PARTICIPANTS = Termin?.TnMin == null ? null : Termin.TnMin.ToString(),
                MAX_PARTICIPANTS = Termin?.TnMax == null ? null : Termin.TnMax.ToString(),
                EXTENDED_INFO = new()
                {
                    SEGMENT_TYPE = new() { type = "0" }
                },
                LOCATION = AddressTypeAdapter.Adapt(Termin?.Veranstaltungsort)
            };
            // Barrier-free flags are set only when AddressTypeAdapter produced a location; a null
            // IstVeranstaltungsortBarrierefrei gives false with Specified false.
            if (x.LOCATION != null)
            {
                x.LOCATION.BARRIER_FREE_LOCATION = Termin.EnhancedProps.IstVeranstaltungsortBarrierefrei ?? false;
                x.LOCATION.BARRIER_FREE_LOCATIONSpecified = Termin.EnhancedProps.IstVeranstaltungsortBarrierefrei != null;
            }
            // With an event, the built entry is passed together with the event's
            // Veranstaltungsablauf to CourseProcedureAdapter, which returns the final array.
            return Termin == null ? new[] { x } : CourseProcedureAdapter.Adapt(x, Termin.Veranstaltungsablauf);
        }
    }
}
