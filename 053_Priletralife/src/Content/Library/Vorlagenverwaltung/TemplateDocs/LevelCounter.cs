/*
 * Tracks one running count per nesting level in a list that grows on demand. Reading a level past
 * the end gives 0 without growing the list, while setting or incrementing a level first pads the
 * list with zeros. The same file holds a document save warning callback that continues past every
 * warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Pdf;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs
{
    public class LevelCounter
    {
        private readonly List<int> _counts = new List<int>();

        /// <summary>
        /// Creates level 0 so Depth starts at 1, while Clear brings it back to 0.
        /// </summary>
        public LevelCounter() => this[0] = 0;

        public int Depth => _counts.Count;

        public int RootIndexesCount { get; set; }

        public int this[int level]
        {
            get
            {
                return level >= _counts.Count ? 0 : _counts[level];
            }

            set
            {
                EnsureLevel(level);
                _counts[level] = value;
            }
        }

        /// <summary>
        /// With counts [3], Increment(2) pads the list to [3,0,0] and returns 1.
        /// </summary>
        public int Increment(int level)
        {
            EnsureLevel(level);
            List<int> counts = _counts;
            int index = level;
            int num = counts[index] + 1;
            counts[index] = num;
            return num;
        }

        public void PushLevel() => _counts.Add(0);

        /// <summary>
        /// Unlike the setter, a level past the end is ignored instead of being created.
        /// </summary>
        public void Reset(int level)
        {
            if (level >= _counts.Count)
                return;
            _counts[level] = 0;
        }

        /// <summary>
        /// With counts [2,5,1], Slice(1) gives [2,5], and a toLevel past the deepest level is
        /// clamped to all counts.
        /// </summary>
        public int[] Slice(int toLevel) => _counts.Slice(0, Math.Min(toLevel + 1, _counts.Count)).ToArray();

        public int[] ToArray() => _counts.ToArray();

        public void Clear() => _counts.Clear();

        private void EnsureLevel(int level)
        {
            while (_counts.Count <= level)
                _counts.Add(0);
        }
    }

    public class DocSaveWarningHandler : IWarningCallback
    {
        /// <summary>
        /// Answers every warning with Continue, so a warning never stops the save.
        /// </summary>
        public ReturnAction Warning(WarningInfo warning) => ReturnAction.Continue;
    }
}
