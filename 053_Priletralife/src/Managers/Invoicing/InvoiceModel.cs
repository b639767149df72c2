/*
 * Holds an invoice descriptor together with its optional source stream, XML copy and MIME type,
 * and maps a flag set of interface kinds onto a ZUGFeRD version, profile and format. The stream
 * constructor starts from the Demo interface kind and then lets ResolveInterfaceType overwrite it
 * from the descriptor's profile. The name-only constructor takes that same path with a null
 * descriptor. Version, Profile and Format are worked out again from InterfaceType on every read.
 */
using System.IO;

namespace Priletra.life.Managers.Invoicing {
    public class InvoiceModel {
        public InvoiceDescriptor inv { get; set; }
        public Stream Source { get; set; }
        public MemoryStream SourceXml { get; set; }
        /// <summary>
        /// Get-only, so only the stream constructor sets it; the descriptor-and-kind constructor
        /// leaves it null.
        /// </summary>
        public string SourceName { get; }
        public string SourceStreamMimeType { get; set; }
        public Raldero.Types.Enums.RechnungenSchnittstellenArt InterfaceType { get; set; }

        /// <summary>
        /// Takes the interface kind as given and runs no resolution, so Version, Profile and Format
        /// follow the caller's flags directly.
        /// </summary>
        public InvoiceModel(InvoiceDescriptor invDesc, Raldero.Types.Enums.RechnungenSchnittstellenArt interfaceType) {
            inv = invDesc;
            InterfaceType = interfaceType;
        }
        public InvoiceModel(InvoiceDescriptor invDesc, string sourceName, Stream SourceStream, string MimeType) : this(invDesc, Raldero.Types.Enums.RechnungenSchnittstellenArt.Demo) {
            SourceName = sourceName;
            Source = SourceStream;
            SourceStreamMimeType = MimeType;
            ResolveInterfaceType();
        }
        /// <summary>
        /// Chains to the stream constructor with a null descriptor, so ResolveInterfaceType takes
        /// its null branch and the kind becomes ErpManuell.
        /// </summary>
        public InvoiceModel(string sourceName) : this(invDesc: null, sourceName: sourceName, SourceStream: null, MimeType: null) {
        }

        void ResolveInterfaceType() {
            // A null descriptor makes inv?.Profile null, and the guard case catches that before
            // any profile pattern. A null descriptor or Basic selects ErpManuell, the other listed
            // profiles keep the Demo kind set by the chained constructor, and any other value
            // throws.
            switch (inv?.Profile) {
                case var _ when inv == null:
                case Profile.Basic:
                    InterfaceType = Raldero.Types.Enums.RechnungenSchnittstellenArt.ErpManuell;
                    break;
                case Profile.BasicWL:
                case Profile.Minimum:
                case Profile.Comfort:
                case Profile.Extended:
                case Profile.EN16931:
                case Profile.XRechnung:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public ZUGFeRDVersion Version {
            get {
                // Each branch, including the final fall-through, returns Version23; the flag
                // checks only decide which return is reached.
                if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZugFeRD))
                    return ZUGFeRDVersion.Version23;
                if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.XRechnung))
                    if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.XRechnungOffiziel))
                        return ZUGFeRDVersion.Version23;
                return ZUGFeRDVersion.Version23;
            }
        }

        public Profile Profile {
            get {
                // Comfort is tested before Extended, so a kind carrying ZugFeRD with both flags
                // yields Comfort; every path not matched here falls through to Basic.
                if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZugFeRD)) {
                    if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.Comfort))
                        return Profile.Comfort;
                    if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.Extended))
                        return Profile.Extended;
                }

                if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.XRechnung)) {
                    if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.digitaleEingangsrechnung))
                        return Profile.Basic;
                    if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.Online))
                        return Profile.Basic;
                    if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.XRechnungOffiziel))
                        return Profile.Basic;
                }
                return Profile.Basic;
            }
        }

        public ZUGFeRDFormats Format {
            get {
                // ZUGFeRDXLS maps to CII; every other kind, ZUGFeRDInternalXML included, gives
                // UNDEFINED.
                if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFeRDXLS))
                    return ZUGFeRDFormats.CII;
                if (InterfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFeRDInternalXML))
                    return ZUGFeRDFormats.UNDEFINED;
                return ZUGFeRDFormats.UNDEFINED;
            }
        }
    }
}
