/*
 * Response that carries a sequence of results and can be enumerated directly. A null or missing
 * list becomes an empty array, so enumeration and Count work on an empty response.
 */
using Newtonsoft.Json;
using Priletra.sdk.DataAccess.Models.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.sdk.DataAccess.Models.ResponseModels
{
    public class MultiResponseModel<T> : ResponseModel, IEnumerable<T>
    {
        private IEnumerable<T> _InternalList;

        public MultiResponseModel()
        {
            _InternalList = new List<T>().ToArray().AsEnumerable();
        }
        public MultiResponseModel(IEnumerable<T> List)
        {
            if (List == null)
            { 
                _InternalList = new List<T>().ToArray().AsEnumerable(); 
            }
            else
                _InternalList = List;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return GetEnumerator1();
        }

        public IEnumerator<T> GetEnumerator1()
        {
            return _InternalList?.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return IEnumerable_GetEnumerator();
        }

        public IEnumerator IEnumerable_GetEnumerator()
        {
            return _InternalList?.GetEnumerator();
        }


        /// <summary>
        /// Count() walks the sequence on each read unless it is a collection. ServerCount is a
        /// separate value and is not derived here.
        /// </summary>
        public int Count => _InternalList?.Count() ?? 0; 

        public int? ServerCount { get; set; } = null;
    }
}
