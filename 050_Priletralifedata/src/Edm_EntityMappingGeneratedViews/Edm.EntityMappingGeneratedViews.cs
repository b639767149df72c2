/*
 * Supplies Entity Framework with pre-generated mapping views read from an XML manifest resource of
 * the executing assembly. The first GetView call loads every view element into a static dictionary
 * under double-checked locking. Later calls only look up the extent's container-qualified name,
 * and an extent with no entry yields null.
 */
namespace Edm_EntityMappingGeneratedViews
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Infrastructure.MappingViews;
    using System.Xml;
    
    public sealed class ViewsForBaseEntitySets58aa97bfd225419b89ef4b7402abf392 : DbMappingViewCache
    {
        /// <summary>
        /// Volatile, so the unlocked null check in GetView sees the dictionary only after LoadViews
        /// has fully built and assigned it.
        /// </summary>
        private static volatile System.Collections.Generic.Dictionary<string, DbMappingView> extentViews = null;
        private static readonly object lockObject = new object();
        public override string MappingHashValue
        {
            get { return "fa23be63505cf14fd189f9d58f031177f9bdf84023e075d4f7f6016555e65c00"; }
        }
        public override DbMappingView GetView(EntitySetBase extent)
        {
            if (extentViews == null)
            {
                lock (lockObject)
                {
                    if (extentViews == null)
                    {
                        LoadViews();
                    }
                }
            }
            DbMappingView views;
            // The key has the form Container.Set, built by GetExtentFullName; TryGetValue leaves
            // views null when there is no entry.
            extentViews.TryGetValue(GetExtentFullName(extent), out views);
            return views;
        }
        private static void LoadViews()
        {
            // The dictionary is filled before the field is assigned, so a thread passing the outer
            // null check unlocked never sees a partly filled dictionary.
            var loadedViews = new System.Collections.Generic.Dictionary<string, DbMappingView>();
            using (System.IO.Stream stream =
                    System.Reflection.Assembly.GetExecutingAssembly().
                            GetManifestResourceStream("Priletra.life.data.QlDataContext.Views.xml"))
            {
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    while (reader.ReadToFollowing("view"))
                    {
                        // Each view element's extent attribute becomes the key. A repeated extent
                        // makes Add throw, which leaves extentViews null, so a later call tries
                        // the load again.
                        loadedViews.Add(reader["extent"], new DbMappingView(reader.ReadElementContentAsString()));
                    }
                }
            }
            extentViews = loadedViews;
        }
        private static String GetExtentFullName(EntitySetBase entitySet)
        {
            return String.Format("{0}.{1}", entitySet.EntityContainer.Name, entitySet.Name);
        }
    }
}
