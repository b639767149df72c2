/*
 * DevExpress theme-key extension whose LWGetAssembly override reports the assembly containing this
 * class to the base extension.
 */
using DevExpress.Utils.Design;
using DevExpress.Xpf.Utils.Themes;
using System.Diagnostics;
using System.Reflection;

namespace Raldero.Images.Theming;
public sealed class LWKeyExtension: LWKeyBaseExtension {
        /// <summary>
        /// The debugger steps over these members.
        /// </summary>
        [DebuggerStepThrough]
        public LWKeyExtension(string key)
            : base(key) {
        }
        [DebuggerStepThrough]
        protected override Assembly LWGetAssembly() {
            return typeof(LWKeyExtension).Assembly;
        }
    }
