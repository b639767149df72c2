/*
 * Describes optional input limits for a filter column on a property: a date range, a numeric
 * range, a maximum length and a DevExpress editor mask. Each constructor fills one group of limits
 * and leaves the other nullable fields null, which reads as no limit.
 */
namespace Priletra.life
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class FilterColumnInfoAttribute : System.Attribute
    {
        public System.Nullable<System.DateTime> MinDate;

        public System.Nullable<System.DateTime> MaxDate;

        public System.Nullable<decimal> MinValue;

        public System.Nullable<decimal> MaxValue;

        public System.Nullable<int> MaxLength;

        /// <summary>
        /// MaskType and Mask have no constructor parameter, so they are set only through named
        /// attribute arguments.
        /// </summary>
        public DevExpress.Xpf.Editors.MaskType MaskType;

        public string Mask;

        public FilterColumnInfoAttribute(int MaxLength)
        {
            this.MaxLength = new System.Nullable<int>(MaxLength);
        }

        /// <summary>
        /// The bound arrives as a double because decimal cannot be an attribute constructor
        /// argument. Any MinMax other than Min sets MaxValue, so (Min, 0.5) gives MinValue 0.5m and
        /// leaves MaxValue null.
        /// </summary>
        public FilterColumnInfoAttribute(MinMaxEnum MinMax,double Value)
        {
            if(MinMax == MinMaxEnum.Min)
            {
                MinValue = new System.Nullable<decimal>(System.Convert.ToDecimal(Value));
            }
            else
            {
                MaxValue = new System.Nullable<decimal>(System.Convert.ToDecimal(Value));
            }
        }
        public FilterColumnInfoAttribute(double MinValue, double  MaxValue) 
        {
            this.MinValue = new System.Nullable<decimal>(System.Convert.ToDecimal(MinValue));
            this.MaxValue = new System.Nullable<decimal>(System.Convert.ToDecimal(MaxValue));
        }

        /// <summary>
        /// Dates arrive as strings because DateTime cannot be an attribute argument. DateTime.Parse
        /// uses the current culture and throws FormatException on unparseable text when reflection
        /// builds the attribute.
        /// </summary>
        public FilterColumnInfoAttribute(string MinDate,string MaxDate)
        {
            this.MinDate = new System.Nullable<System.DateTime>(System.DateTime.Parse(MinDate));
            this.MaxDate = new System.Nullable<System.DateTime>(System.DateTime.Parse(MaxDate));
        }

        public FilterColumnInfoAttribute(MinMaxEnum MinMax,string Value)
        {
            if(MinMax == MinMaxEnum.Min)
            {
                MinDate = new System.Nullable<System.DateTime>(System.DateTime.Parse(Value));
            }
            else
            {
                MaxDate = new System.Nullable<System.DateTime>(System.DateTime.Parse(Value));
            }
        }

        /// <summary>
        /// Leaves every limit null, for use with named fields only.
        /// </summary>
        public FilterColumnInfoAttribute()
        {
            
        }

      
    }
}
