/*
 * Builds TokenizerError objects whose text joins a shared prefix, which names the token and its
 * level, with a sentence for one specific failure. The prefix is concatenated in front of each
 * suffix before String.Format, so every message fills the same {0} and {1} slots. The three public
 * methods are virtual, so a subclass can replace their wording; the last two are internal and not
 * overridable.
 */
using System;
using Raldero.Tokens.TokenAccessors;

namespace Raldero.Tokens.Errors
{

    /// <summary>
    /// Stellt eine Fehlerbeschreibung bereit.
    /// </summary>
    public class TokenizerErrorDescriber
    {
        
        /// <summary>
        /// Shared message prefix: {0} receives the token name and {1} the level. For example,
        /// ("Preis", 2) yields "Der ausgelesene Token 'Preis' (Ebene 2) " followed by the suffix.
        /// </summary>
        const string strToken = "Der ausgelesene Token '{0}' (Ebene {1}) ";

        const string strEINOT = "konnte im Kontext des Tokenizers nicht gefunden werden - möglicherweise liegt ein Schreibfehler im Token vor.";
        public virtual TokenizerError Platzhalter_existiert_nicht(string tokenname, int level)
        {
            return new TokenizerError
            {
                ErrorText = String.Format(strToken + strEINOT, tokenname, level)
            };
        }

        const string strSupportsLoadData = "weist keine Unterstützung der LoadData-Funktion auf - bitte wenden Sie sich an die Lokalgruppe.";
        public virtual TokenizerError Platzhalter_unterstützt_LoadData_nicht(string tokenname, int level)
        {
            return new TokenizerError
            {
                ErrorText = String.Format(strToken + strSupportsLoadData, tokenname, level)
            };
        }


        /// <summary>
        /// The {2} slot is filled from exception.Message, so the exception passed in must not be
        /// null.
        /// </summary>
        const string strLoadData = "wirft bei LoadData den Fehler {2} - bitte wenden Sie sich an die Lokalgruppe.";
        public virtual TokenizerError Platzhalter_fehlerhaft_in_LoadData(string tokenname, int level, Exception exception)
        {
            return new TokenizerError
            {
                ErrorText = String.Format(strToken + strLoadData, tokenname, level, exception.Message)
            };
        }


        /// <summary>
        /// The suffix here is written inline rather than held in a constant. Only tokenname and
        /// level reach the message.
        /// </summary>
        internal TokenizerError No_Primary_Key_for_Type(string tokenname, int level, object element)
        {
            return new TokenizerError
            {
                ErrorText = String.Format(strToken + " besitzt keinen oder einen Von-Bis-Bereich", tokenname, level)
            };
        }

        /// <summary>
        /// Used when a token buffer is already filled; the text warns that filling it again could
        /// cause a loop.
        /// </summary>
        const string strCircularReferenceBuffer = "wurde bereits befüllt und würde daher ggf. zu einer Schleife führen. Ziehen Sie ggf. bei der Lokalgruppe das Update des betroffenen Tokens in Betracht.";
        internal TokenizerError Platzhalter_existiert_bereits(string tokenname, int level)
        {
            return new TokenizerError
            {
                ErrorText = String.Format(strToken + strCircularReferenceBuffer, tokenname, level)
            };

        }
    }
    
    /// <summary>
    /// Beschreibt einen Tokenizer-Error.
    /// </summary>
    public class TokenizerError
    {
        /// <summary>
        /// Holds the fully formatted message text.
        /// </summary>
        public string ErrorText { set; get; }
    }

}
