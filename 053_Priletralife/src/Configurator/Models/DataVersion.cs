/*
 * Pairs a data row with the reference that identifies its version: a date, a period (ZeitraumType)
 * or an integer id. The object constructor accepts only these types, plus decimals that hold a
 * whole number in int range, and throws for anything else. The typed accessors return the
 * reference in their own form, or a default (DateTime default, null or 0) when it has another
 * type. ToString renders the reference according to its kind, and Reference raises change
 * notifications through BindableBase.
 */
using DevExpress.Mvvm;
using Priletra.life.Configurator.Data;
using Priletra.life.data.EntityClasses;
using System;
using System.Linq;

namespace Priletra.life.Configurator.Models
{
    public class DataVersion : BindableBase
    {
        public bool IsAdded;

        public DataVersion(DateTime referenceDate, DataRow row)
        {
            this.Row = row;
            this.Reference = referenceDate;
        }

        public DataVersion(Priletra.life.data.ValueTypeClasses.ZeitraumType referencePeriod, DataRow row)
        {
            this.Row = row;
            this.Reference = referencePeriod;
        }

        public DataVersion(int id, DataRow row)
        {
            this.Row = row;
            this.Reference = id;
        }

        public DataVersion(object reference, DataRow row)
        {
            this.Row = row;
            switch (reference)
            {
                case DateTime referenceDate:
                    this.Reference = referenceDate;
                    break;

                case Priletra.life.data.ValueTypeClasses.ZeitraumType referencePeriod:
                    this.Reference = referencePeriod;
                    break;

                case int id:
                    this.Reference = id;
                    break;

                // A decimal is narrowed only when it is whole and inside int range. For example,
                // 42m becomes 42, while 42.5m or 3000000000m jump to default and throw.
                case decimal decimal_:
                    if (decimal_ >= int.MinValue && decimal_ <= int.MaxValue && decimal_ % 1 == 0)
                    {
                        this.Reference = (int)decimal_;
                        break;
                    }
                    else goto default;
                default:
                    throw new ArgumentException("Reference value must be from type DateTime, ZeitraumType or Integer.");
            }
        }

        public DataRow Row { get; }

        public object Reference
        {
            get { return GetValue<object>(nameof(Reference)); }
            set { SetValue(value, nameof(Reference)); }
        }

        public DateTime ReferenceDate
        {
            get
            {
                if (Reference is DateTime date)
                    return date;
                else
                    return default;
            }
        }

        public Priletra.life.data.ValueTypeClasses.ZeitraumType ReferencePeriod
        {
            get
            {
                if (Reference is Priletra.life.data.ValueTypeClasses.ZeitraumType period)
                    return period;
                else
                    return null;
            }
        }

        public int ReferenceId
        {
            get
            {
                // A stored id of 0 and a reference that is not an int both give 0 here.
                if (Reference is int id)
                    return id;
                else
                    return 0;
            }
        }

        public override string ToString()
        {
            switch (Reference)
            {
                case DateTime _:
                    // A date shows as "vom" followed by the current culture's short date pattern.
                    return $"vom {ReferenceDate:d}";
                case Priletra.life.data.ValueTypeClasses.ZeitraumType period:
                    return period.ToString();
                case int ID:
                    return ID.ToString();
                default:
                    return base.ToString();
            }
        }
    }
}
