/*
 * SuF month totals behind an abstract base, with two concrete variants whose bodies are the same.
 * They differ only in their type name, single or multiple debitor. Each constructor takes only the
 * participant rows; the balances and chargeable hours are set afterwards through the overridden
 * auto-properties.
 */
using System.Collections.Generic;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public abstract class SufModelBase
    {
        /// <summary>
        /// Is abstract, so every subclass must supply storage; both shown subclasses use plain
        /// auto-properties.
        /// </summary>
        public abstract decimal PreviousMonthTransferBalance { get; set; }

        public abstract decimal PreviousMonthTransferBalanceDisplayValue { get; set; }

        public abstract decimal ChargableHours { get; set; }

        public abstract decimal NextMonthTransferBalance { get; set; }

        public abstract decimal NextMonthTransferBalanceDisplayValue { get; set; }
        public abstract IEnumerable<SufTnModel> Tn { get; set; }
    }

    public class SufMultipleDebitorModel : SufModelBase
    {
        /// <summary>
        /// Sets only Tn; the four decimal values start at zero.
        /// </summary>
        public SufMultipleDebitorModel(IEnumerable<SufTnModel> Tn) => 
            this.Tn = Tn;

        public override decimal PreviousMonthTransferBalance { get; set; }

        public override decimal PreviousMonthTransferBalanceDisplayValue { get; set; }

        public override decimal ChargableHours { get; set; }

        public override decimal NextMonthTransferBalance { get; set; }

        public override decimal NextMonthTransferBalanceDisplayValue { get; set; }

        public override IEnumerable<SufTnModel> Tn { get; set; }
    }

    public class SufSingleDebitorModel : SufModelBase
    {
        /// <summary>
        /// Sets only Tn, like the multiple-debitor variant, so the decimals start at zero.
        /// </summary>
        public SufSingleDebitorModel(IEnumerable<SufTnModel> Tn) => 
            this.Tn = Tn;

        public override decimal PreviousMonthTransferBalance { get; set; }

        public override decimal PreviousMonthTransferBalanceDisplayValue { get; set; }

        public override decimal ChargableHours { get; set; }

        public override decimal NextMonthTransferBalance { get; set; }

        public override decimal NextMonthTransferBalanceDisplayValue { get; set; }

        public override IEnumerable<SufTnModel> Tn { get; set; }
    }
}
