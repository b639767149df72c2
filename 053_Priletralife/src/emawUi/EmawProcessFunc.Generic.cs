/*
 * A process node that runs an optional predicate over a tuple of parameters before continuing with
 * base.Run. When flattened, it always lists itself with both value columns hidden, followed by its
 * children indented one step deeper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Priletra.life.emawUi
{
    public class EmawProcessFunc<TTuple> : EmawProcessFuncBase where TTuple : ITuple
    {
        /// <summary>
        /// Optional; when it is null, Run goes on as if the predicate had returned true.
        /// </summary>
        public Func<TTuple, bool> Func;

        public EmawProcessFunc() : base()
        {
        }
        public EmawProcessFunc(TTuple Parameters) : this()
        {
            Param = Parameters;
        }
        public TTuple Param { get; set; }
        /// <summary>
        /// Returns false when the node is not processable or the predicate rejects Param; otherwise
        /// it returns base.Run().
        /// </summary>
        public override bool Run()
        {
            if (IsProcessable)
                if (Func == null ||
                    Func(Param))
                    return base.Run();
            return false;
        }

        public override IEnumerable<EmawProcess> Flatten(double MarginDiv, bool DefaultDo, double leftMargin = 0, EmawProcess ParentProcess = null)
        {
            Parent = ParentProcess;
            Margin = new Thickness(leftMargin, 0, 0, 0);
            OldValueVisibility = Visibility.Collapsed;
            NewValueVisibility = Visibility.Collapsed;
            var res = new List<EmawProcess>() { this };
            // Each child is flattened one MarginDiv deeper, with this node as its parent, and its
            // nodes follow this one in order.
            foreach (var p in Children)
            {
                res.AddRange(p.Flatten(MarginDiv, DefaultDo, leftMargin + MarginDiv, this));
            }
            return res;
        }
    }
}
