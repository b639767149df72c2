/*
 * Exposes the free-space warning threshold as a fraction, stored per MandantID in the Config table
 * as a percentage under the name "LIBWarnFactor". Reads are cached for one minute, and writes
 * store the value times 100.
 */
using System;
using System.Linq;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {
        public double FreeSpaceWarning
        {
            get
            {
                // The database is queried only when the last read is more than a minute old;
                // otherwise the cached field is returned.
                if (DateTime.Compare(_FreeSpaceWarningLast.AddMinutes(1d), DateAndTime.Now) < 0)
                {
                    _FreeSpaceWarningLast = DateAndTime.Now;
                    using (Priletra.life.data.QlDataContext context = NewDataContext("FreeSpaceWarning Read", dbConnectionString, false))
                    {
                        // If no matching row exists, the default is 85.
                        _FreeSpaceWarning = context.Config.OfType<Config>().Where(c => (((c.MandantID == (int?)MandantID) || false) && (Operators.CompareString(c.Name, "LIBWarnFactor", false) == 0)))
    						.Select(c => Conversions.ToDouble(c.Value)).AsEnumerable().DefaultIfEmpty(85d).FirstOrDefault();
						}
                    // Values above 1 are treated as percentages, so 85 becomes 0.85, while a
                    // stored 0.9 is kept as a fraction.
                    if (_FreeSpaceWarning > 1d)
                    {
                        _FreeSpaceWarning /= 100d;
                    }
                }
                return _FreeSpaceWarning;
            }
            set
            {
                using (Priletra.life.data.QlDataContext context = NewDataContext("FreeSpaceWarning Write", dbConnectionString, false))
                {
                    var conf = context.Config.OfType<Config>().Where(c => (((c.MandantID == (int?)MandantID) || false) && (Operators.CompareString(c.Name, "LIBWarnFactor", false) == 0))).FirstOrDefault();
                    if (conf != null)
                    {
                        // The comparison is done in percent (0.9 becomes 90), so an unchanged
                        // value is not rewritten.
                        if (conf.Value.ToDoubleInvariant() != (value * 100d))
                        {
                            conf.Value = (value * 100d).ToString();
                        }
                    }
                    else if(value != 0.85)
                    {
                        // A row is inserted only for non-default values, because a missing row
                        // already reads back as 0.85.
                        context.Config.AddObject(new Config
                        {
                            ChangeDate = DateAndTime.Now,
                            ChangeUser = Kürzel,
                            MandantID = MandantID,
                            Name = "LIBWarnFactor",
                            Value = (value * 100d).ToString()
                        });
                    }
                    context.SaveData();
                }
            }
        }
    }
}
