/*
 * Wraps one medical diagnosis entry as a placeholder token with text and enum sub-tokens. Every
 * property reads from Entry and passes null into its token when no entry is set.
 */
using Raldero.Enums;
using Raldero.Types.Enums;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Medizinische Diagnose
    /// </summary>
    [DataType("Medizinische Diagnose")]
    [Description("Enthält Angaben zur Diagnose.")]
    public class MedDatDiagnoseToken : EntryTokenBase<Priletra.life.data.EntityClasses.MedDatDiagnosen>
    {
        public override string PrimaryTokenname
        {
            get
            {
                return "MedDatDiag";
            }
        }

        /// <summary>
        /// Passes a null entry, so the properties yield empty tokens until an entry is supplied.
        /// </summary>
        public MedDatDiagnoseToken(Tokenizer tokenizer) : base(tokenizer, null)
        {
        }

        public MedDatDiagnoseToken(Tokenizer tokenizer, Priletra.life.data.EntityClasses.MedDatDiagnosen entry) : base(tokenizer, entry)
        {
        }

        /// <summary>
        /// The key reported for an entry is its participant id, not the diagnosis's own ID, so
        /// diagnoses are grouped under a participant.
        /// </summary>
        public override long RequestPrimaryKey(Priletra.life.data.EntityClasses.MedDatDiagnosen Entry)
        {
            return Entry.MedDatTeilnehmerID;
        }

        /// <summary>
        /// Returns the designation text as the plain value, or null without an entry.
        /// </summary>
        public override string ToString()
        {
            return Entry?.Bezeichnung;
        }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        [Description("Die Bezeichnung für die Diagnose.")]
        [DirectoryVisibility(true, false)]
        public TextToken Bezeichnung
        {
            get
            {
                return new TextToken(Entry?.Bezeichnung);
            }
        }

        /// <summary>
        /// Bemerkungen
        /// </summary>
        [Description("Die Bemerkungen zur Diagnose.")]

        public TextToken Bemerkungen
        {
            get
            {
                return new TextToken(Entry?.Bemerkungen);
            }
        }

        /// <summary>
        /// Erkrankungsart
        /// </summary>
        [Description("Die Erkrankungsart zur Diagnose.")]
        [DirectoryVisibility(false, false)]
        public EnumToken<ErkrankungsartenEnum> Art
        {
            get
            {
                // The stored disease type is handed to EnumToken unchanged, as null when Entry is
                // missing.
                return new EnumToken<ErkrankungsartenEnum>(Entry?.Erkrankungsart);
            }
        }


    }
}
