/*
 * Couples a boolean condition with a flag for showing a message, plus optional header and detail
 * texts.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrderConditionDetailModel
	{
        public ServiceOrderConditionDetailModel() {}
                
        /// <summary>
        /// Leaves HeaderText and DetailText null.
        /// </summary>
        public ServiceOrderConditionDetailModel(bool Condition, bool ShowMessage)
        {
            this.Condition = Condition;
            this.ShowMessage = ShowMessage;
        }

        /// <summary>
        /// Runs the two-argument constructor first and then sets the texts. For example, (true,
        /// false, "H", "D") gives Condition true, ShowMessage false and both texts set.
        /// </summary>
        public ServiceOrderConditionDetailModel(bool Condition, bool ShowMessage, string HeaderText, string DetailText) : this(Condition, ShowMessage)
        {
            this.HeaderText = HeaderText;
            this.DetailText = DetailText;
        }

        [DataMember]
        public bool ShowMessage { get; set; }

        [DataMember]
        public bool Condition { get; set; }

        [DataMember]
        public string HeaderText { get; set; }

        [DataMember]
        public string DetailText { get; set; }
	}
}
