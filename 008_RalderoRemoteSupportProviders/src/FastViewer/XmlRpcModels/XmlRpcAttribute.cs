/*
 * Marks a model property with its position in the XML-RPC parameter list; GetOrderedProperties
 * sorts properties by Order.
 */
using System;

namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]

	public class XmlRpcAttribute : Attribute
	{
        /// <summary>
        /// Without an argument Order stays 0.
        /// </summary>
        public XmlRpcAttribute()
        {
        }

        public XmlRpcAttribute(int Order)
        {
            this.Order = Order;
        }

        public int Order { get; set; }
	}
}
