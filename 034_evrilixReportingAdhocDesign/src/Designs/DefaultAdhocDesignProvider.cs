/*
 * Maps "projectType.designName" keys to factories that build a design for a given paper size, and
 * offers a shared instance, created lazily, that already holds the default table and chart
 * designs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace evrilix.Reporting.AdhocDesign.Designs
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class DefaultAdhocDesignProvider : IAdhocDesignProvider
    {
        /// <summary>
        /// PublicationOnly lets concurrent first callers each run CreateStaticInstance, but only
        /// one result is kept and returned afterwards.
        /// </summary>
        private static readonly Lazy<IAdhocDesignProvider> _staticInstance = new Lazy<IAdhocDesignProvider>(CreateStaticInstance, LazyThreadSafetyMode.PublicationOnly);

        private Dictionary<string, Func<Size, IAdhocDesign>> _designs;

        public DefaultAdhocDesignProvider() => _designs = new Dictionary<string, Func<Size, IAdhocDesign>>();

        public void RegisterDesignFactory(string projectType, Func<Size, IAdhocDesign> factory)
        {
            // The factory is called once with a 100x100 size only to read its InternalName. Keys
            // are "type.name", e.g. "SimpleTable.SimpleTableLayout.evrilix", and a duplicate key
            // throws.
            var internalDesignName = factory(new Size(100, 100)).InternalName;
            _designs.Add(projectType + "." + internalDesignName, factory);
        }

        public T CreateDesignInstance<T>(string projectType, string designName, Size paperSize) where T : IAdhocDesign
        {
            var key = projectType + "." + designName;
            if (!_designs.TryGetValue(key, out var factory))
            {
                // An unknown design name falls back to the first design of that project type in
                // dictionary enumeration order. First throws InvalidOperationException when no
                // design is registered for the type.
                factory = _designs.First(kv => kv.Key.StartsWith(projectType + ".")).Value;
            }
            // The cast throws InvalidCastException when the factory's design does not implement T.
            return (T)factory(paperSize);
        }

        /// <summary>
        /// Returns the names without the type prefix, e.g. "SimpleTableLayout.evrilix".
        /// </summary>
        public IEnumerable<string> GetKnownDesigns(string projectTypeCode)
        {
            string keyPrefix = projectTypeCode + ".";
            return _designs
                .Where(kv => kv.Key.StartsWith(keyPrefix))
                .Select(kv => kv.Key.Substring(keyPrefix.Length));
        }

        internal static IAdhocDesignProvider GetStaticInstance() => _staticInstance.Value;

        private static IAdhocDesignProvider CreateStaticInstance()
        {
            DefaultAdhocDesignProvider instance = new DefaultAdhocDesignProvider();
            instance.RegisterDesignFactory("SimpleTable", p => new DefaultTableDesign(p));
            // Registers under "SimpleChart.SimpleChartDesign.evrilix"; the chart factory ignores
            // the size.
            instance.RegisterDesignFactory("SimpleChart", p => new DefaultChartDesign());
            return instance;
        }
    }

}
