using System;

namespace Priletra.sdk.DataAccess.Models.Common
{
    public class LoginModel
    {
        /// <summary>
        /// JSON-Webtoken
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Gültigkeitsdauer des Token
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
