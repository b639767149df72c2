/*
 * Fills the emaw218 message M about hour changes (Aufstockung/Reduzierung). It draws on two
 * sources: the referenced event stored as EMAW data, and any hour-change items the window holds
 * that are not yet tied to an event. Prepare parses M.bezugsid, loads the event's document, parses
 * it, and branches on the version string of that data. Before branching it decides whether the
 * current order is orthopaedic and picks the pending items per product group. Each version case
 * then sets direction, hours and Specified flags on M, and attaches the referenced event converted
 * to the 2.18 event type. The method relies on the window state db, AuftragId and
 * AblehnungGegenvorschlagItems being set before it is called.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Windows;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using emaw212=Priletra.emaw.Core.emaw212;
using emaw214=Priletra.emaw.Core.emaw214;
using emaw215=Priletra.emaw.Core.emaw215;
using emaw216=Priletra.emaw.Core.emaw216;
using emaw218=Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi
{
    public partial class EmawWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Fills M in place and returns false on every path that returns; any other outcome is an
        /// exception. M.bezugsid must hold a GUID string. AuftragId must match exactly one order in
        /// db. The referenced document must contain EMAW data of version 2.12, 2.14, 2.15, 2.16 or
        /// 2.18.
        /// </summary>
        private bool Prepare(emaw218.AsAAblehnungAenderungStundenanzahlTyp M)
        {
            // new Guid(string) throws FormatException for a malformed id and ArgumentNullException
            // for null, so a message without a usable bezugsid fails here before anything is
            // loaded.
            var bezugsId = new Guid(M.bezugsid);
            // Only DokumentID is used from the returned event: it is the key under which the
            // stored EMAW document is fetched.
            var ereignis = GetEreignis(bezugsId);
            IEmawData currEmawData;

            // The stream is disposed as soon as CreateEmawData returns, so the EMAW data must be
            // read completely within that call; nothing later in the method touches the stream.
            using (MemoryStream ms = Library.GetFileByID(ereignis.DokumentID).ToStream())
                currEmawData = EmawData.CreateEmawData(ms);

            // Bestimme, ob der Lieferkreis, bezüglich dem gerade eine Aufstockung erfolgt, orthopädisch ist
            var isOrthopaedisch = Priletra.life.Managers.AufträgeManager.GetAuftragstyp(db.Auftraege.Include(nameof(Auftraege.Typ)).Single(x => x.ID == AuftragId).Typ) == global::Raldero.Types.Enums.Auftragstyp.Orthopädie;

            // Ermittele Aufstockung-/Reduzierung-Einträge, die noch keinem Ereignis zugeordnet sind
            var aufstockungReduzierungEreignisseNicht = AblehnungGegenvorschlagItems?.Where(x => !x.Kontingent.EreignisId.HasValue) ?? [];
            // The Where above is deferred, so its filter runs again on this Any and on each Single
            // below; the item list must not change in between. This one flag drives every later
            // branch: true means the pending items supply direction and hours, false means only
            // versions 2.12 and 2.14 fall back to the referenced event's values.
            var hasAufstockungReduzierungEreignisseNicht = aufstockungReduzierungEreignisseNicht.Any();

            // Aufstockung-/Reduzierung für den (nicht-orthopädischen) Lieferkreis:
            var khpAufstockungReduzierung = !isOrthopaedisch && hasAufstockungReduzierungEreignisseNicht
                ? aufstockungReduzierungEreignisseNicht.Single(x => x.ProduktId == Priletra.life.Managers.AufträgeManager.GetEnhancedProperties(x.Kontingent.AuftragId ?? default).AsaProductSuf)
                : null;

            // Aufstockung-/Reduzierung für den (nicht-orthopädischen) Sonderbedarf:
            var sonderbedarfAufstockungReduzierung = !isOrthopaedisch && hasAufstockungReduzierungEreignisseNicht
                ? aufstockungReduzierungEreignisseNicht.Single(x => x.ProduktId == Priletra.life.Managers.AufträgeManager.GetEnhancedProperties(x.Kontingent.AuftragId ?? default).AsaProductSbb)
                : null;

            // Aufstockung-/Reduzierung für den orthopädischen Lieferkreis:
            var owAufstockungReduzierung = isOrthopaedisch && hasAufstockungReduzierungEreignisseNicht
                ? aufstockungReduzierungEreignisseNicht.Single()
                : null;

            // Each of the three selections above runs only when its guard holds, and each uses
            // Single, so it throws unless exactly one pending item matches. A non-orthopaedic
            // order needs exactly one item whose ProduktId equals AsaProductSuf and exactly one
            // equal to AsaProductSbb of that item's order, with AuftragId falling back to its
            // default when null. An orthopaedic order needs exactly one pending item in total.
            // Example: two pending items, one per product, yield khp and sb; a third item with the
            // Suf product makes the khp selection throw.
            switch (currEmawData.Version)
            {
                // The version string read from the stored data picks the event type; the 2.12 and
                // 2.14 cases handle only the stabilisierungberuf and stuetzfoerderunterricht
                // groups and never read owAufstockungReduzierung.
                case "2.12":
                    {
                        // Reads the referenced event from the parsed data typed as the 2.12 event,
                        // matching the version chosen by this case label.
                        var currEvt = currEmawData.Ereignis<emaw212.AsAMitteilungAenderungStundenanzahlTyp>();
                        
                        // With pending items the message takes direction and hours from them;
                        // without them it mirrors the referenced event's values.
                        if (hasAufstockungReduzierungEreignisseNicht)
                        {
                            // The ! operators only silence nullable warnings and add no runtime
                            // check; khp and sb hold values only when the order is not
                            // orthopaedic, because both selections above are guarded by
                            // !isOrthopaedisch.
                            var khp = khpAufstockungReduzierung!;
                            var sb = sonderbedarfAufstockungReduzierung!;

                            // sb, chosen by AsaProductSbb, feeds the stabilisierungberuf fields,
                            // while khp, chosen by AsaProductSuf, feeds the
                            // stuetzfoerderunterricht fields.
                            M.stabilisierungberufaufstockungreduzierung = sb.AufstockungReduzierung;
                            M.stuetzfoerderunterrichtaufstockungreduzierung = khp.AufstockungReduzierung;
                            // Math.Abs keeps only the magnitude because the direction already sits
                            // in the matching aufstockungreduzierung field; an item with
                            // Stundenanzahl -1.5 and Reduzierung yields hours 1.5 with direction
                            // Reduzierung.
                            M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(sb.Stundenanzahl));
                            M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(khp.Stundenanzahl));
                        }
                        else
                        {
                            // This ternary checks only for Aufstockung, so every other 2.12 value,
                            // Reduzierung included, becomes Reduzierung; the switch expressions
                            // further down throw for unknown values instead.
                            M.stabilisierungberufaufstockungreduzierung = currEvt.stabilisierungberufaufstockungreduzierung == emaw212.AufstockungReduzierungTyp.Aufstockung ? emaw218.AufstockungReduzierungTyp.Aufstockung : emaw218.AufstockungReduzierungTyp.Reduzierung;
                            M.stuetzfoerderunterrichtaufstockungreduzierung = currEvt.stuetzfoerderunterrichtaufstockungreduzierung == emaw212.AufstockungReduzierungTyp.Aufstockung ? emaw218.AufstockungReduzierungTyp.Aufstockung : emaw218.AufstockungReduzierungTyp.Reduzierung;
                            // The 2.12 hours value goes through ToDecimal because
                            // VorkommaNachkommaTyp is built from a decimal here, exactly as in the
                            // pending-item branch.
                            M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(currEvt.stabilisierungberufstundenanzahl.ToDecimal());
                            M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(currEvt.stuetzfoerderunterrichtstundenanzahl.ToDecimal());
                        }

                        // Both flags follow only whether pending items exist, not which branch
                        // filled the values, so after the fallback branch the copied direction
                        // fields are set yet flagged as not specified.
                        M.stabilisierungberufaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        M.stuetzfoerderunterrichtaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;

                        // The referenced event is rebuilt as a new 2.18 event whatever the pending
                        // items say. Hour pairs are copied through vorkomma and nachkomma and stay
                        // null when the source is null. The direction fields go through switch
                        // expressions that throw ArgumentOutOfRangeException for anything other
                        // than Aufstockung or Reduzierung. datum is read without a null check, so
                        // the referenced event must carry a date. No unterstuetzungsbudget fields
                        // are set in this copy.
                        M.ereignis = new emaw218.AsAMitteilungAenderungStundenanzahlTyp
                        {
                            stabilisierungberufaufstockungreduzierung = currEvt.stabilisierungberufaufstockungreduzierung switch
                            {
                                emaw212.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw212.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stabilisierungberufaufstockungreduzierungSpecified = currEvt.stabilisierungberufaufstockungreduzierungSpecified,
                            stabilisierungberufmnjahr = currEvt.stabilisierungberufmnjahr,
                            stabilisierungberufstundenanzahl = currEvt.stabilisierungberufstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stabilisierungberufstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stabilisierungberufstundenanzahl.nachkomma
                                },
                            stuetzfoerderunterrichtaufstockungreduzierung = currEvt.stuetzfoerderunterrichtaufstockungreduzierung switch
                            {
                                emaw212.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw212.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stuetzfoerderunterrichtaufstockungreduzierungSpecified = currEvt.stuetzfoerderunterrichtaufstockungreduzierungSpecified,
                            stuetzfoerderunterrichtmnjahr = currEvt.stuetzfoerderunterrichtmnjahr,
                            stuetzfoerderunterrichtstundenanzahl = currEvt.stuetzfoerderunterrichtstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.nachkomma
                                },
                            bemerkung = currEvt.bemerkung,
                            ereignisid = currEvt.ereignisid,
                            bezugsid = currEvt.bezugsid,
                            datum = new ()
                            {
                                jahr = currEvt.datum.jahr,
                                monat = currEvt.datum.monat,
                                tag = currEvt.datum.tag,
                            }
                        };
                        // Leaving the case here avoids the unsupported-version throw, and control
                        // goes on to the final return.
                        break;
                    }
                // Same steps as 2.12 with the 2.14 event type; this case also handles only the
                // stabilisierungberuf and stuetzfoerderunterricht groups.
                case "2.14":
                    {
                        var currEvt = currEmawData.Ereignis<emaw214.AsAMitteilungAenderungStundenanzahlTyp>();

                        // As in 2.12, pending items take precedence over the referenced event, and
                        // the roles match: the Sbb item feeds stabilisierungberuf and the Suf item
                        // feeds stuetzfoerderunterricht.
                        if (hasAufstockungReduzierungEreignisseNicht)
                        {
                            var khp = khpAufstockungReduzierung!;
                            var sb = sonderbedarfAufstockungReduzierung!;

                            M.stabilisierungberufaufstockungreduzierung = sb.AufstockungReduzierung;
                            M.stuetzfoerderunterrichtaufstockungreduzierung = khp.AufstockungReduzierung;
                            M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(sb.Stundenanzahl));
                            M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(khp.Stundenanzahl));
                        }
                        else
                        {
                            // The fallback maps every 2.14 direction other than Aufstockung to
                            // Reduzierung, in contrast to the throwing switches in the event copy
                            // below.
                            M.stabilisierungberufaufstockungreduzierung = currEvt.stabilisierungberufaufstockungreduzierung == emaw214.AufstockungReduzierungTyp.Aufstockung ? emaw218.AufstockungReduzierungTyp.Aufstockung : emaw218.AufstockungReduzierungTyp.Reduzierung;
                            M.stuetzfoerderunterrichtaufstockungreduzierung = currEvt.stuetzfoerderunterrichtaufstockungreduzierung == emaw214.AufstockungReduzierungTyp.Aufstockung ? emaw218.AufstockungReduzierungTyp.Aufstockung : emaw218.AufstockungReduzierungTyp.Reduzierung;
                            M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(currEvt.stabilisierungberufstundenanzahl.ToDecimal());
                            M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(currEvt.stuetzfoerderunterrichtstundenanzahl.ToDecimal());
                        }

                        // As in 2.12, these flags track only the presence of pending items, so
                        // fallback values end up flagged as not specified.
                        M.stabilisierungberufaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        M.stuetzfoerderunterrichtaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;

                        // The 2.14 event is copied field by field into a new 2.18 event. Null hour
                        // pairs stay null, the direction switches throw on unknown values, and
                        // datum must be present, all as in 2.12; the unterstuetzungsbudget fields
                        // stay unset.
                        M.ereignis = new emaw218.AsAMitteilungAenderungStundenanzahlTyp
                        {
                            stabilisierungberufaufstockungreduzierung = currEvt.stabilisierungberufaufstockungreduzierung switch
                            {
                                emaw214.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw214.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stabilisierungberufaufstockungreduzierungSpecified = currEvt.stabilisierungberufaufstockungreduzierungSpecified,
                            stabilisierungberufmnjahr = currEvt.stabilisierungberufmnjahr,
                            stabilisierungberufstundenanzahl = currEvt.stabilisierungberufstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stabilisierungberufstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stabilisierungberufstundenanzahl.nachkomma
                                },
                            stuetzfoerderunterrichtaufstockungreduzierung = currEvt.stuetzfoerderunterrichtaufstockungreduzierung switch
                            {
                                emaw214.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw214.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stuetzfoerderunterrichtaufstockungreduzierungSpecified = currEvt.stuetzfoerderunterrichtaufstockungreduzierungSpecified,
                            stuetzfoerderunterrichtmnjahr = currEvt.stuetzfoerderunterrichtmnjahr,
                            stuetzfoerderunterrichtstundenanzahl = currEvt.stuetzfoerderunterrichtstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.nachkomma
                                },
                            bemerkung = currEvt.bemerkung,
                            ereignisid = currEvt.ereignisid,
                            bezugsid = currEvt.bezugsid,
                            datum = new()
                            {
                                jahr = currEvt.datum.jahr,
                                monat = currEvt.datum.monat,
                                tag = currEvt.datum.tag,
                            }
                        };
                        break;
                    }
                // From 2.15 on, the case also covers the unterstuetzungsbudget group and splits by
                // order type: orthopaedic orders use only that group, other orders only the two
                // older groups. There is no fallback branch, so without pending items M's
                // direction and hour fields keep whatever values they had on entry.
                case "2.15":
                    {
                        // Reads the referenced event as the 2.15 type, whose three groups are all
                        // copied into the 2.18 event below.
                        var currEvt = currEmawData.Ereignis<emaw215.AsAMitteilungAenderungStundenanzahlTyp>();

                        if (hasAufstockungReduzierungEreignisseNicht)
                        {
                            var khp = khpAufstockungReduzierung!;
                            var sb = sonderbedarfAufstockungReduzierung!;

                            // For an orthopaedic order khp and sb are null at this point, which
                            // causes no error because the orthopaedic branch never reads them and
                            // ! adds no runtime check.
                            if (isOrthopaedisch)
                            {
                                // ow is the one pending item selected without any product filter.
                                // Its direction and absolute hours go only to the
                                // unterstuetzungsbudget fields, leaving the other two groups
                                // untouched. Example: an item with Aufstockung and Stundenanzahl 3
                                // sets unterstuetzungsbudget to Aufstockung with 3 hours.
                                var ow = owAufstockungReduzierung!;
                                M.unterstuetzungsbudgetaufstockungreduzierung = ow.AufstockungReduzierung;
                                M.unterstuetzungsbudgetstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(ow.Stundenanzahl));
                            }
                            else
                            {
                                M.stabilisierungberufaufstockungreduzierung = sb.AufstockungReduzierung;
                                M.stuetzfoerderunterrichtaufstockungreduzierung = khp.AufstockungReduzierung;
                                M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(sb.Stundenanzahl));
                                M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(khp.Stundenanzahl));
                            }
                        }

                        // Only the flags of the group matching the order type are set, with or
                        // without pending items; the other group's flags keep the values M arrived
                        // with.
                        if (isOrthopaedisch)
                        {
                            M.unterstuetzungsbudgetaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        }
                        else
                        {
                            M.stabilisierungberufaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                            M.stuetzfoerderunterrichtaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        }

                        // Compared with the older copies, this one adds the unterstuetzungsbudget
                        // direction, its Specified flag, its mnjahr and its hours. All three
                        // direction switches run even where the matching Specified flag is false,
                        // so an unknown value in any group throws ArgumentOutOfRangeException.
                        M.ereignis = new emaw218.AsAMitteilungAenderungStundenanzahlTyp
                        {
                            stabilisierungberufaufstockungreduzierung = currEvt.stabilisierungberufaufstockungreduzierung switch
                            {
                                emaw215.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw215.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stabilisierungberufaufstockungreduzierungSpecified = currEvt.stabilisierungberufaufstockungreduzierungSpecified,
                            stabilisierungberufmnjahr = currEvt.stabilisierungberufmnjahr,
                            stabilisierungberufstundenanzahl = currEvt.stabilisierungberufstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stabilisierungberufstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stabilisierungberufstundenanzahl.nachkomma
                                },
                            stuetzfoerderunterrichtaufstockungreduzierung = currEvt.stuetzfoerderunterrichtaufstockungreduzierung switch
                            {
                                emaw215.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw215.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stuetzfoerderunterrichtaufstockungreduzierungSpecified = currEvt.stuetzfoerderunterrichtaufstockungreduzierungSpecified,
                            stuetzfoerderunterrichtmnjahr = currEvt.stuetzfoerderunterrichtmnjahr,
                            stuetzfoerderunterrichtstundenanzahl = currEvt.stuetzfoerderunterrichtstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.nachkomma
                                },
                            unterstuetzungsbudgetaufstockungreduzierung = currEvt.unterstuetzungsbudgetaufstockungreduzierung switch
                            {
                                emaw215.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw215.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            unterstuetzungsbudgetaufstockungreduzierungSpecified = currEvt.unterstuetzungsbudgetaufstockungreduzierungSpecified,
                            unterstuetzungsbudgetmnjahr = currEvt.unterstuetzungsbudgetmnjahr,
                            unterstuetzungsbudgetstundenanzahl = currEvt.unterstuetzungsbudgetstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.unterstuetzungsbudgetstundenanzahl.vorkomma,
                                    nachkomma = currEvt.unterstuetzungsbudgetstundenanzahl.nachkomma
                                },
                            bemerkung = currEvt.bemerkung,
                            ereignisid = currEvt.ereignisid,
                            bezugsid = currEvt.bezugsid,
                            datum = new()
                            {
                                jahr = currEvt.datum.jahr,
                                monat = currEvt.datum.monat,
                                tag = currEvt.datum.tag,
                            }
                        };
                        break;
                    }
                // 2.16 follows the 2.15 case step for step with the 2.16 event type: a split by
                // order type, no fallback without pending items, and a full three-group copy.
                case "2.16":
                    {
                        var currEvt = currEmawData.Ereignis<emaw216.AsAMitteilungAenderungStundenanzahlTyp>();

                        // Pending items fill only one set of groups, chosen by isOrthopaedisch
                        // exactly as in 2.15.
                        if (hasAufstockungReduzierungEreignisseNicht)
                        {
                            var khp = khpAufstockungReduzierung!;
                            var sb = sonderbedarfAufstockungReduzierung!;

                            if (isOrthopaedisch)
                            {
                                var ow = owAufstockungReduzierung!;
                                M.unterstuetzungsbudgetaufstockungreduzierung = ow.AufstockungReduzierung;
                                M.unterstuetzungsbudgetstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(ow.Stundenanzahl));
                            }
                            else
                            {
                                M.stabilisierungberufaufstockungreduzierung = sb.AufstockungReduzierung;
                                M.stuetzfoerderunterrichtaufstockungreduzierung = khp.AufstockungReduzierung;
                                M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(sb.Stundenanzahl));
                                M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(khp.Stundenanzahl));
                            }
                        }

                        // The flags of the chosen group follow the presence of pending items, and
                        // the other group's flags stay as they were.
                        if (isOrthopaedisch)
                        {
                            M.unterstuetzungsbudgetaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        }
                        else
                        {
                            M.stabilisierungberufaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                            M.stuetzfoerderunterrichtaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        }

                        // Same field-by-field conversion as in 2.15, now reading 2.16 enums and
                        // hour pairs; datum again must be present on the referenced event.
                        M.ereignis = new emaw218.AsAMitteilungAenderungStundenanzahlTyp
                        {
                            stabilisierungberufaufstockungreduzierung = currEvt.stabilisierungberufaufstockungreduzierung switch
                            {
                                emaw216.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw216.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stabilisierungberufaufstockungreduzierungSpecified = currEvt.stabilisierungberufaufstockungreduzierungSpecified,
                            stabilisierungberufmnjahr = currEvt.stabilisierungberufmnjahr,
                            stabilisierungberufstundenanzahl = currEvt.stabilisierungberufstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stabilisierungberufstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stabilisierungberufstundenanzahl.nachkomma
                                },
                            stuetzfoerderunterrichtaufstockungreduzierung = currEvt.stuetzfoerderunterrichtaufstockungreduzierung switch
                            {
                                emaw216.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw216.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            stuetzfoerderunterrichtaufstockungreduzierungSpecified = currEvt.stuetzfoerderunterrichtaufstockungreduzierungSpecified,
                            stuetzfoerderunterrichtmnjahr = currEvt.stuetzfoerderunterrichtmnjahr,
                            stuetzfoerderunterrichtstundenanzahl = currEvt.stuetzfoerderunterrichtstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                                    nachkomma = currEvt.stuetzfoerderunterrichtstundenanzahl.nachkomma
                                },
                            unterstuetzungsbudgetaufstockungreduzierung = currEvt.unterstuetzungsbudgetaufstockungreduzierung switch
                            {
                                emaw216.AufstockungReduzierungTyp.Aufstockung => emaw218.AufstockungReduzierungTyp.Aufstockung,
                                emaw216.AufstockungReduzierungTyp.Reduzierung => emaw218.AufstockungReduzierungTyp.Reduzierung,
                                _ => throw new ArgumentOutOfRangeException()
                            },
                            unterstuetzungsbudgetaufstockungreduzierungSpecified = currEvt.unterstuetzungsbudgetaufstockungreduzierungSpecified,
                            unterstuetzungsbudgetmnjahr = currEvt.unterstuetzungsbudgetmnjahr,
                            unterstuetzungsbudgetstundenanzahl = currEvt.unterstuetzungsbudgetstundenanzahl is null
                                ? null
                                : new()
                                {
                                    vorkomma = currEvt.unterstuetzungsbudgetstundenanzahl.vorkomma,
                                    nachkomma = currEvt.unterstuetzungsbudgetstundenanzahl.nachkomma
                                },
                            bemerkung = currEvt.bemerkung,
                            ereignisid = currEvt.ereignisid,
                            bezugsid = currEvt.bezugsid,
                            datum = new()
                            {
                                jahr = currEvt.datum.jahr,
                                monat = currEvt.datum.monat,
                                tag = currEvt.datum.tag,
                            }
                        };
                        break;
                    }
                // For 2.18 the referenced event already has the message's event type, so no
                // conversion is needed; the pending-item handling and flag setting match 2.15 and
                // 2.16.
                case "2.18":
                    {
                        var currEvt = currEmawData.Ereignis<emaw218.AsAMitteilungAenderungStundenanzahlTyp>();

                        // The khp and sb null rules from the earlier cases hold here too: only the
                        // non-orthopaedic branch reads them.
                        if (hasAufstockungReduzierungEreignisseNicht)
                        {
                            var khp = khpAufstockungReduzierung!;
                            var sb = sonderbedarfAufstockungReduzierung!;

                            if (isOrthopaedisch)
                            {
                                var ow = owAufstockungReduzierung!;
                                M.unterstuetzungsbudgetaufstockungreduzierung = ow.AufstockungReduzierung;
                                M.unterstuetzungsbudgetstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(ow.Stundenanzahl));
                            }
                            else
                            {
                                M.stabilisierungberufaufstockungreduzierung = sb.AufstockungReduzierung;
                                M.stuetzfoerderunterrichtaufstockungreduzierung = khp.AufstockungReduzierung;
                                M.stabilisierungberufstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(sb.Stundenanzahl));
                                M.stuetzfoerderunterrichtstundenanzahl = new emaw218.VorkommaNachkommaTyp(Math.Abs(khp.Stundenanzahl));
                            }
                        }

                        if (isOrthopaedisch)
                        {
                            M.unterstuetzungsbudgetaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        }
                        else
                        {
                            M.stabilisierungberufaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                            M.stuetzfoerderunterrichtaufstockungreduzierungSpecified = hasAufstockungReduzierungEreignisseNicht;
                        }

                        // The event read from the data is assigned as it is, so the throwing
                        // direction switches of the other versions are not applied, and any
                        // direction value passes through unchanged.
                        M.ereignis = currEvt;

                        break;
                    }
                // Any other version string reaches this throw, including 2.13, 2.17 or a value
                // that differs from a case label only in formatting, because the labels match
                // exact strings.
                default:
                    throw new NotSupportedException("Das Bezugsereignis in der EMAW-Version " + currEmawData.Version + " wird nicht (mehr) unterstützt.");
            }

            // Reached only after a supported case; the result is false for every version, so
            // callers cannot use it to tell outcomes apart, and all output travels through M.
            return false;
        }
    }
}
