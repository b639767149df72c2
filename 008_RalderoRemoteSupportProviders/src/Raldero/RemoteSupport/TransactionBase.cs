/*
 * Generic base that ties a request model to its response model; the new() constraint on TResponse
 * lets instances of it be created with a parameterless constructor.
 */
using Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels;
using System;
using System.Linq;
using System.Reflection;

namespace Raldero.RemoteSupport
{
    /* 
     * XML-RPC Documentation from:
     * https://fastviewer.com/partner-online/api/7/manual/manual.html
     */ 

    public partial class TransactionBase<TRequest, TResponse>
        where TRequest : RequestBase
        where TResponse : ResponseBase, new()
    {
        public TransactionBase()
        {
        
        }

        /// <summary>
        /// Sorts public properties by XmlRpc Order; properties without the attribute get a null
        /// key, which sorts first, and because OrderBy is stable, ties keep the order reflection
        /// returned.
        /// </summary>
        private PropertyInfo[] GetOrderedProperties(Type DataType) => DataType.GetProperties()
                .OrderBy(p => p.GetCustomAttributes(true)
                    .OfType<XmlRpcAttribute>()
                    .FirstOrDefault()?.Order)
                .ToArray();
    }
}
