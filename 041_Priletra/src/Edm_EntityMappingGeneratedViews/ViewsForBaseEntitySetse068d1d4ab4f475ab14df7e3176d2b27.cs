/*
 * Supplies Entity Framework with precompiled mapping views for the data context named in the
 * assembly attribute. The first GetView call reads every view once from an embedded XML resource
 * into a shared static dictionary under a lock. Later calls just look up the entity set by its
 * container-qualified name and return null when none is stored.
 */
#pragma warning disable 1591

[assembly: System.Data.Entity.Infrastructure.MappingViews.DbMappingViewCacheTypeAttribute(
    typeof(global::Priletra.galnemex.data.QualliemawdataDataContext),
    typeof(Edm_EntityMappingGeneratedViews.ViewsForBaseEntitySetse068d1d4ab4f475ab14df7e3176d2b27))]

namespace Edm_EntityMappingGeneratedViews
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Infrastructure.MappingViews;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    
    public sealed class ViewsForBaseEntitySetse068d1d4ab4f475ab14df7e3176d2b27 : DbMappingViewCache
    {
        private static volatile Dictionary<string, DbMappingView> extentViews = null;

        private static readonly Object lockObject = new Object();

        public override string MappingHashValue
        {
            // Fixed hash that Entity Framework compares with the model's mapping to decide whether
            // these views apply.
            get { return "81a058042bccf8728d499f060c02b14c0566ec54eeeac72658a237bbf309f7da"; }
        }

        public override DbMappingView GetView(EntitySetBase extent)
        {
            if (extentViews == null)
            {
                lock (lockObject)
                {
                    // Rechecked under the lock so threads racing past the first test load the
                    // views only once.
                    if (extentViews == null)
                    {
                        LoadViews();
                    }
                }
            }

            DbMappingView dbMappingView;
            extentViews.TryGetValue(GetExtentFullName(extent), out dbMappingView);
            return dbMappingView;
        }

        private static void LoadViews()
        {
            var loadedViews = new Dictionary<string, DbMappingView>();

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Priletra.galnemex.data.QualliemawdataDataContext.Views.xml"))
            {
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    while (reader.ReadToFollowing("view"))
                    {
                        // A repeated extent attribute makes Add throw and aborts the load.
                        loadedViews.Add(reader["extent"], new DbMappingView(reader.ReadElementContentAsString()));
                    }
                }
            }
            // Published only when complete, so no reader sees a partial dictionary.
            extentViews = loadedViews;
        }

        private static string GetExtentFullName(EntitySetBase entitySet)
        {
            // Container Shop and set Orders give the key Shop.Orders.
            return String.Format("{0}.{1}", entitySet.EntityContainer.Name, entitySet.Name);
        }
    }
}
