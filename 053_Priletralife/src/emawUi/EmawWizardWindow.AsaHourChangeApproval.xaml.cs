/*
 * Prepare fills in the earlier event that an approval for an hour-count change refers to, so the
 * approval carries the full notice it answers. It takes the id in M.bezugsid, finds the matching
 * event, loads that event's stored document from the library and parses it into an IEmawData. It
 * then reads the document's version and, for 2.12 to 2.16, copies the notice field by field into
 * the unqualified AsAMitteilungAenderungStundenanzahlTyp. A 2.18 notice is read as that type
 * directly. The result is written into M.ereignis, so the method works by changing its argument,
 * and any other version throws.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Schema;
using System.Xml.Serialization;
using DevExpress.Xpf.RichEdit;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;

using Priletra.life.Types;
using Priletra.ai.Desktop;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Hierarchy;
using DevExpress.Data.Filtering;
using Priletra.life.Reporting;
using Priletra.Resources;
using DevExpress.Xpf.Scheduling.Customization;
using DevExpress.Xpf.Scheduling.DragDrop;
using Microsoft.OData.Client;
using Priletra.ai.Desktop.WmlServices;
using Priletra.life.TreeViewItems;
using Priletra.life.Images;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing;
using Microsoft.WindowsAPICodePack.Dialogs;
using FileAttributes = System.IO.FileAttributes;
using Microsoft.Extensions.DependencyInjection;
using Priletra.connect.core.http;
using emaw212 = Priletra.emaw.Core.emaw212;
using emaw214 = Priletra.emaw.Core.emaw214;
using emaw215 = Priletra.emaw.Core.emaw215;
using emaw216 = Priletra.emaw.Core.emaw216;

namespace Priletra.life.emawUi {
    public partial class EmawWizardWindow : Raldero.Components.Windows.ThemedWindow {

        /// <summary>
        /// M is changed in place: on success M.ereignis holds the converted notice, and the return
        /// value is false on every path that does not throw. M.bezugsid must hold a GUID string. A
        /// null value, a malformed value, an unknown version or an out-of-range enum value each end
        /// in an exception rather than a false result.
        /// </summary>
        private bool Prepare(AsAZustimmungAenderungStundenanzahlTyp M) {
            // new Guid(string) throws ArgumentNullException for null and FormatException for text
            // that is not a GUID, so a bad reference stops here before any lookup.
            var ereignisguid = new Guid(M.bezugsid);
            // E.DokumentID is then used to fetch the stored document holding the notice, so the
            // event found here must carry the document that was sent with it.
            var E = GetEreignis(ereignisguid);
            IEmawData EM;
            // The stream is disposed when this block ends, so CreateEmawData has to finish reading
            // it inside the block. Only the parsed EM is used after that.
            using (var S = Library.GetFileByID(E.DokumentID).ToStream()) {
                EM = EmawData.CreateEmawData(S);
            }
            // The version is matched as an exact string. Any value not listed, such as "2.17" or
            // "2.1", goes to the default branch and throws.
            switch (EM.Version) {
                case "2.12": {

                    // The notice is read with the 2.12 type, whose enum and nested types differ
                    // from the target ones, so every member is copied across by hand.
                    var X = EM.Ereignis<emaw212.AsAMitteilungAenderungStundenanzahlTyp>(false);
                    // D and M are the same object, so setting D.ereignis below sets M.ereignis.
                    var D = M;
                    var N = new AsAMitteilungAenderungStundenanzahlTyp();
                    // Each 2.12 enum value is mapped to the target enum by name, and any other
                    // value throws. The mapping runs whether or not the Specified flag is set,
                    // because the field always holds some enum value.
                    var isf = X.stabilisierungberufaufstockungreduzierung switch {
                        emaw212.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw212.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stabilisierungberufaufstockungreduzierung = isf;
                    // XmlSerializer writes a value type only when its matching ...Specified
                    // property is true. Copying the flag keeps an element that was missing in the
                    // source missing in the converted notice.
                    N.stabilisierungberufaufstockungreduzierungSpecified = X.stabilisierungberufaufstockungreduzierungSpecified;
                    N.stabilisierungberufmnjahr = X.stabilisierungberufmnjahr;
                    // A missing hour count stays null. Otherwise a new target object gets both
                    // parts unchanged; for example, vorkomma 12 and nachkomma 5 become a
                    // VorkommaNachkommaTyp with vorkomma 12 and nachkomma 5.
                    N.stabilisierungberufstundenanzahl = X.stabilisierungberufstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stabilisierungberufstundenanzahl.vorkomma,
                        nachkomma = X.stabilisierungberufstundenanzahl.nachkomma
                    };
                    // This is the same enum mapping and throw rule as above, applied to the
                    // support-lesson figure.
                    var sf = X.stuetzfoerderunterrichtaufstockungreduzierung switch {
                        emaw212.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw212.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stuetzfoerderunterrichtaufstockungreduzierung = sf;
                    N.stuetzfoerderunterrichtaufstockungreduzierungSpecified = X.stuetzfoerderunterrichtaufstockungreduzierungSpecified;
                    N.stuetzfoerderunterrichtmnjahr = X.stuetzfoerderunterrichtmnjahr;
                    N.stuetzfoerderunterrichtstundenanzahl = X.stuetzfoerderunterrichtstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                        nachkomma = X.stuetzfoerderunterrichtstundenanzahl.nachkomma
                    };
                    // The remark and both ids are copied as they are. The copied bezugsid points
                    // at whatever event the notice itself referred to, not at this approval.
                    N.bemerkung = X.bemerkung;
                    N.ereignisid = X.ereignisid;
                    N.bezugsid = X.bezugsid;
                    // The date is rebuilt part by part into the target DatumTyp. X.datum must not
                    // be null, or this line throws NullReferenceException.
                    N.datum = new DatumTyp() {
                        jahr = X.datum.jahr,
                        monat = X.datum.monat,
                        tag = X.datum.tag
                    };
                    // Attaching the converted notice is the only lasting effect of this branch.
                    D.ereignis = N;
                    break;
                }
                // Version 2.14 carries the same members as 2.12. Only the source types come from
                // the emaw214 namespace, so the copy is identical.
                case "2.14": {
                    var X = EM.Ereignis<emaw214.AsAMitteilungAenderungStundenanzahlTyp>(false);
                    var D = M;
                    var N = new AsAMitteilungAenderungStundenanzahlTyp();
                    // Any 2.14 enum value that is neither Aufstockung nor Reduzierung throws
                    // ArgumentOutOfRangeException.
                    var isf = X.stabilisierungberufaufstockungreduzierung switch {
                        emaw214.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw214.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stabilisierungberufaufstockungreduzierung = isf;
                    N.stabilisierungberufaufstockungreduzierungSpecified = X.stabilisierungberufaufstockungreduzierungSpecified;
                    N.stabilisierungberufmnjahr = X.stabilisierungberufmnjahr;
                    N.stabilisierungberufstundenanzahl = X.stabilisierungberufstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stabilisierungberufstundenanzahl.vorkomma,
                        nachkomma = X.stabilisierungberufstundenanzahl.nachkomma
                    };
                    var sf = X.stuetzfoerderunterrichtaufstockungreduzierung switch {
                        emaw214.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw214.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stuetzfoerderunterrichtaufstockungreduzierung = sf;
                    N.stuetzfoerderunterrichtaufstockungreduzierungSpecified = X.stuetzfoerderunterrichtaufstockungreduzierungSpecified;
                    N.stuetzfoerderunterrichtmnjahr = X.stuetzfoerderunterrichtmnjahr;
                    N.stuetzfoerderunterrichtstundenanzahl = X.stuetzfoerderunterrichtstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                        nachkomma = X.stuetzfoerderunterrichtstundenanzahl.nachkomma
                    };
                    N.bemerkung = X.bemerkung;
                    N.ereignisid = X.ereignisid;
                    N.bezugsid = X.bezugsid;
                    N.datum = new DatumTyp() {
                        jahr = X.datum.jahr,
                        monat = X.datum.monat,
                        tag = X.datum.tag
                    };
                    D.ereignis = N;
                    break;
                }
                // From 2.15 on, the notice also has the support-budget block, so this branch
                // copies three groups of figures instead of two.
                case "2.15": {
                    var X = EM.Ereignis<emaw215.AsAMitteilungAenderungStundenanzahlTyp>(false);
                    var D = M;
                    var N = new AsAMitteilungAenderungStundenanzahlTyp();
                    var isf = X.stabilisierungberufaufstockungreduzierung switch {
                        emaw215.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw215.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stabilisierungberufaufstockungreduzierung = isf;
                    N.stabilisierungberufaufstockungreduzierungSpecified = X.stabilisierungberufaufstockungreduzierungSpecified;
                    N.stabilisierungberufmnjahr = X.stabilisierungberufmnjahr;
                    N.stabilisierungberufstundenanzahl = X.stabilisierungberufstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stabilisierungberufstundenanzahl.vorkomma,
                        nachkomma = X.stabilisierungberufstundenanzahl.nachkomma
                    };
                    var sf = X.stuetzfoerderunterrichtaufstockungreduzierung switch {
                        emaw215.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw215.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stuetzfoerderunterrichtaufstockungreduzierung = sf;
                    N.stuetzfoerderunterrichtaufstockungreduzierungSpecified = X.stuetzfoerderunterrichtaufstockungreduzierungSpecified;
                    N.stuetzfoerderunterrichtmnjahr = X.stuetzfoerderunterrichtmnjahr;
                    N.stuetzfoerderunterrichtstundenanzahl = X.stuetzfoerderunterrichtstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                        nachkomma = X.stuetzfoerderunterrichtstundenanzahl.nachkomma
                    };
                    // The budget enum is mapped with the same name-for-name rule. Here too the
                    // switch runs even when unterstuetzungsbudgetaufstockungreduzierungSpecified
                    // is false.
                    var ubf = X.unterstuetzungsbudgetaufstockungreduzierung switch {
                        emaw215.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw215.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.unterstuetzungsbudgetaufstockungreduzierung = ubf;
                    N.unterstuetzungsbudgetaufstockungreduzierungSpecified = X.unterstuetzungsbudgetaufstockungreduzierungSpecified;
                    N.unterstuetzungsbudgetmnjahr = X.unterstuetzungsbudgetmnjahr;
                    // As with the other hour counts, a null budget count stays null and a present
                    // one is copied into a new target object.
                    N.unterstuetzungsbudgetstundenanzahl = X.unterstuetzungsbudgetstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.unterstuetzungsbudgetstundenanzahl.vorkomma,
                        nachkomma = X.unterstuetzungsbudgetstundenanzahl.nachkomma
                    };
                    N.bemerkung = X.bemerkung;
                    N.ereignisid = X.ereignisid;
                    N.bezugsid = X.bezugsid;
                    // The date is rebuilt the same way as in the earlier branches, so a 2.15
                    // notice without a date throws here.
                    N.datum = new DatumTyp() {
                        jahr = X.datum.jahr,
                        monat = X.datum.monat,
                        tag = X.datum.tag
                    };
                    D.ereignis = N;
                    break;
                }
                // Version 2.16 has the same members as 2.15, including the budget block, and is
                // copied the same way with emaw216 source types.
                case "2.16": {
                    var X = EM.Ereignis<emaw216.AsAMitteilungAenderungStundenanzahlTyp>(false);
                    var D = M;
                    var N = new AsAMitteilungAenderungStundenanzahlTyp();
                    var isf = X.stabilisierungberufaufstockungreduzierung switch {
                        emaw216.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw216.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stabilisierungberufaufstockungreduzierung = isf;
                    N.stabilisierungberufaufstockungreduzierungSpecified = X.stabilisierungberufaufstockungreduzierungSpecified;
                    N.stabilisierungberufmnjahr = X.stabilisierungberufmnjahr;
                    N.stabilisierungberufstundenanzahl = X.stabilisierungberufstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stabilisierungberufstundenanzahl.vorkomma,
                        nachkomma = X.stabilisierungberufstundenanzahl.nachkomma
                    };
                    var sf = X.stuetzfoerderunterrichtaufstockungreduzierung switch {
                        emaw216.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw216.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.stuetzfoerderunterrichtaufstockungreduzierung = sf;
                    N.stuetzfoerderunterrichtaufstockungreduzierungSpecified = X.stuetzfoerderunterrichtaufstockungreduzierungSpecified;
                    N.stuetzfoerderunterrichtmnjahr = X.stuetzfoerderunterrichtmnjahr;
                    N.stuetzfoerderunterrichtstundenanzahl = X.stuetzfoerderunterrichtstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.stuetzfoerderunterrichtstundenanzahl.vorkomma,
                        nachkomma = X.stuetzfoerderunterrichtstundenanzahl.nachkomma
                    };
                    // This is the budget mapping for 2.16, with the same throw for values outside
                    // the two known members.
                    var ubf = X.unterstuetzungsbudgetaufstockungreduzierung switch {
                        emaw216.AufstockungReduzierungTyp.Aufstockung => AufstockungReduzierungTyp.Aufstockung,
                        emaw216.AufstockungReduzierungTyp.Reduzierung => AufstockungReduzierungTyp.Reduzierung,
                        _ => throw new ArgumentOutOfRangeException()
                    };
                    N.unterstuetzungsbudgetaufstockungreduzierung = ubf;
                    N.unterstuetzungsbudgetaufstockungreduzierungSpecified = X.unterstuetzungsbudgetaufstockungreduzierungSpecified;
                    N.unterstuetzungsbudgetmnjahr = X.unterstuetzungsbudgetmnjahr;
                    N.unterstuetzungsbudgetstundenanzahl = X.unterstuetzungsbudgetstundenanzahl is null ? null : new VorkommaNachkommaTyp() {
                        vorkomma = X.unterstuetzungsbudgetstundenanzahl.vorkomma,
                        nachkomma = X.unterstuetzungsbudgetstundenanzahl.nachkomma
                    };
                    N.bemerkung = X.bemerkung;
                    N.ereignisid = X.ereignisid;
                    N.bezugsid = X.bezugsid;
                    // X.datum is dereferenced without a null check, just as in the other converted
                    // versions.
                    N.datum = new DatumTyp() {
                        jahr = X.datum.jahr,
                        monat = X.datum.monat,
                        tag = X.datum.tag
                    };
                    D.ereignis = N;
                    break;
                }
                // A 2.18 notice is already of the unqualified target type, so it is read and
                // attached without copying. M.ereignis then refers to the object returned by
                // Ereignis, not a new one.
                case "2.18": {
                    var D = EM.Ereignis<AsAMitteilungAenderungStundenanzahlTyp>(false);
                    M.ereignis = D;
                    break;
                }
                // Any version without a branch, older or newer, ends here. The message names the
                // version found in the document.
                default: throw new NotSupportedException("Das Bezugsereignis in der EMAW-Version " + EM.Version + " wird nicht (mehr) unterstützt.");
            }
            // Reaching this line means M.ereignis was set, yet false is returned, so callers
            // cannot tell success from the return value alone.
            return false;
        }
    }
}
