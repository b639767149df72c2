/*
 * Attribute carrying display texts and an order for whatever it marks. Its constructors chain from
 * the fewest arguments upward, so each overload first stores what a smaller one stores and then
 * adds one value; the Get methods return the stored properties unchanged. Prompt and IsUnknown
 * have no constructor parameter and are set only through named arguments.
 */
using System;

namespace Raldero.Types.Attributes
{
    public class Display2Attribute : Attribute
    {
        public Display2Attribute()
        {
            
        }
        public Display2Attribute(String Name) : this()
        {
            this.Name = Name;
        }
        public Display2Attribute(String Name,int Order) : this(Name)
        {
            this.Order = Order;
        }
        public Display2Attribute(String Name, String Description) : this(Name)
        {
            this.Description = Description;
        }
        /// <summary>
        /// Goes through the Name and Description overload, so all three texts are already set when
        /// the body assigns ShortName.
        /// </summary>
        public Display2Attribute(string Name, string ShortName, String Description) : this(Name,Description)
        {
            this.ShortName = ShortName;
        }

        public Display2Attribute(string Name, string ShortName, String Description,string GroupName) : this(Name, ShortName,Description)
        {
            this.GroupName = GroupName;
        }
        public Display2Attribute(string Name, string ShortName, String Description,int Order) : this(Name, ShortName, Description)
        {
            this.Order = Order;
        }

        public string GroupName { get; set; }
        public String Prompt { get; set; }
        public String Description { get; set; }
        public String Name { get; set; }
        public string ShortName { get; set; }
        public int Order { get; set; }
        public bool IsUnknown { get; set; }


        public string GetDescription()
        {
            return Description;
        }
        public String GetGroupName()
        {
            return GroupName;
        }
        public String GetName()
        {
            return Name;
        }
        /// <summary>
        /// Order is a plain int, so this never returns null; an attribute built without an Order
        /// reports 0.
        /// </summary>
        public int? GetOrder()
        {
            return Order;
        }
        public String GetPrompt()
        {
            return Prompt;
        }
        public string GetShortName()
        {
            return ShortName;
        }
    }

}
