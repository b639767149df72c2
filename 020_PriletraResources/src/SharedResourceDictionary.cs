/*
 * Lets dictionaries with the same Source share one loaded copy. The first instance to set a given
 * Uri registers itself in a static map and loads the resource; later instances merge that first
 * instance instead of loading again.
 */
using System.Collections.Generic;
using System.Windows;
using System;

namespace Priletra.Resources
{
    public class SharedResourceDictionary : ResourceDictionary
    {

        private Uri _SourceUri;
        private static Dictionary<Uri, ResourceDictionary> _sharedDictionaries = new Dictionary<Uri, ResourceDictionary>();

        public new Uri Source
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _SourceUri;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                _SourceUri = value;
                lock (_sharedDictionaries)
                {
                    if (!_sharedDictionaries.ContainsKey(value))
                    {
                        _sharedDictionaries.Add(value, this);

                        // A load error is swallowed and the instance stays registered, so later
                        // users of that Uri merge it in whatever state the failed load left it.
                        try
                        {
                            base.Source = value;
                        }
                        catch
                        {
                        }

                    }
                    else
                    {
                        this.MergedDictionaries.Add(_sharedDictionaries[value]);
                    }
                }
            }
        }
    }
}
