/*
 * Base paging and change-tracking parameters shared by the request models that inherit them.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.RequestModels
{
    public class RequestModel
    {
        public DateTime? LastUpdate { 
            get;
            set; }
        public int Start { get; set; }
        /// <summary>
        /// Start 0 with Limit int.MaxValue means no page limit.
        /// </summary>
        public int Limit { get; set; } = int.MaxValue;
    }
}
