/*
 * Lists the events of an order, such as interruptions and excursions, and can filter them by event
 * type. The entries arrive only through the constructors, since LoadData always throws. GetValue
 * with an empty parameter returns every entry as a plain ListToken. Otherwise it matches the
 * parameter against the display name or short name of each UnterbrechungType value, and keeps only
 * the entries of the matching type. ToString renders the unfiltered list.
 */
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Ereignisliste (Auftrag)")]
    [Description("Bietet Zugriff auf Ereignisse, wie z.B. Unterbrechungen und Exkursionen. Als Parameter kann die Ereignisart angegeben werden, um die Liste entsprechend zu filtern.")]
    public class AuftragEreignisListToken : ListToken<AuftragEreignisToken>, IStringParameter1<ListToken<AuftragEreignisToken>>
    {
        /// <summary>
        /// Order engineering data attached by the third constructor; the other two constructors
        /// leave it null.
        /// </summary>
        AuftraegeInGeDaten IngeDaten;


        [DontShowInReport]
        public override string PrimaryTokenname => "Ereignisliste";

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;


        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;


        public AuftragEreignisListToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public AuftragEreignisListToken(Tokenizer Tokenizer, AuftragEreignisToken[] Data) : base(Tokenizer, Data)
        {
        }

        public AuftragEreignisListToken(Tokenizer Tokenizer, AuftragEreignisToken[] Data, AuftraegeInGeDaten ingeDaten) : this(Tokenizer, Data)
        {
            IngeDaten = ingeDaten;
        }




        /// <summary>
        /// The non-generic interface call passes null, so it gets the unfiltered list.
        /// </summary>
        object IStringParameter0.GetValue() => GetValue(null);  
        
        
        public ListToken<AuftragEreignisToken> GetValue(string Param1)
        {
            // Data is null when the token was built without entries; with exceptions suppressed
            // the caller gets null.
            if (Data is null)
            {
                if (this.Tokenizer?.SuppressExceptions ?? false)
                {
                    return null!;
                }
                
                throw new ArgumentNullException($"Die Daten für den Ereignisliste-Platzhalter sind nicht geladen.");
            }


            var q    = Data.AsQueryable();

            if (!string.IsNullOrWhiteSpace(Param1))
            {
                // Collects "DisplayName (ShortName)" for every enum value, so the error for an
                // unknown type can list all valid choices.
                List<string> ValidationsList = [];


                foreach (UnterbrechungType EnumItem in EnumHelper<UnterbrechungType>.GetValues())
                {
                    string DisplayName = EnumHelper<UnterbrechungType>.GetDisplayName(EnumItem);
                    string ShortName   = EnumHelper<UnterbrechungType>.GetShortName(EnumItem);

                    ValidationsList.Add($"{DisplayName} ({ShortName})");


                    // Both names are compared with ordinal, case-insensitive matching against the
                    // trimmed parameter; for example, a parameter of " EXK " matches a short name
                    // of "exk".
                    bool found = string.Compare(DisplayName, Param1.Trim(), StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(ShortName, Param1.Trim(), StringComparison.OrdinalIgnoreCase) == 0;

                    if (found)
                    { 
                        // Suche mit dem Namen oder kürzel:
                        q = q.Where(x => (int)x.Typ.Value == (int)EnumItem);
                        
                        // Stops at the first enum value whose name matches, so if names are shared
                        // between values, the earlier value decides the filter. Reaching the end
                        // of the loop with no match throws, even when exceptions are suppressed.
                        return new ListToken<AuftragEreignisToken>(this.Tokenizer, q.ToArray());
                    }
                }

                // Es wird nur gesucht, wenn überhaupt ein argument angekommen ist. 
                throw new ArgumentException($"Der Ereignistyp '{Param1}' ist nicht vorhanden.\r\nNutzen Sie: {string.Join(", ", ValidationsList)}");
            }

            // An empty or whitespace parameter keeps every entry.
            return new ListToken<AuftragEreignisToken>(this.Tokenizer, q.ToArray());
        }


        public override Task LoadData(object PrimaryKey)
        {
            // Always throws, since this token gets its entries only through a constructor.
            throw new NotSupportedException();
        }


        #region Token-Members

        #endregion

        /// <summary>
        /// When Data is null and exceptions are suppressed, this gives an empty string; otherwise
        /// the exception from GetValue propagates.
        /// </summary>
        public override string ToString() => GetValue(null)?.ToString() ?? string.Empty;
    }
}
