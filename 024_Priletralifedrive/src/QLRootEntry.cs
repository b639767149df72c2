/*
 * Represents the drive's root folder, which starts loading its content into the cache in the
 * background the first time its children are read.
 */
using System.Collections.Generic;
using Priletra.life.model;
using IOPath = System.IO.Path;

namespace Priletra.life.drive
{
    public class QLRootEntry : QLEntry
    {
        public QLRootEntry(QLCBFileSystem Dir, string Filename) : base(Dir)
        {
            FileName = Filename;
        }

        /// <summary>
        /// Beim ersten Zugriff auf die Kinder das Verzeichnis in den Cache laden
        /// </summary>
        public override IEnumerable<QLEntry> ChildrenArray
        {
            get
            {
                // Background loading needs a database with a non-blank Kürzel; the base children
                // are returned either way.
                if (BackgroundLoadingEnabled && (!StartedBackgroundLoading) && (!string.IsNullOrWhiteSpace(Dir.db.Kürzel)))
                {
                    Dir.LoadInBackground(this);
                }

                return base.ChildrenArray;
            }
        }
    }
}
