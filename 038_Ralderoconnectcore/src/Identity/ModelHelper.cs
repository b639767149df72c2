/*
 * Decodes the ClientAccess claim into ClientInfo entries for both user classes.
 */
using System;
using System.Linq;
using Raldero.connect.core.DataModels;

namespace Raldero.connect.core.Identity {
    
    class ModelHelper {

        /// <summary>
        /// Entries are split on '|', each as "id;flag": "5;true|7;False" gives Id 5 as admin and Id
        /// 7 not. Null or empty input returns null, and an entry without ';' or with unparsable
        /// parts throws.
        /// </summary>
        public static ClientInfo[] GetClientInfo(string SerializedClientInfo) {
            if (!string.IsNullOrEmpty(SerializedClientInfo)) {
                return SerializedClientInfo.Split('|').Select(s => {
                    var Parts = s.Split(';');
                    return new ClientInfo {
                        Id = int.Parse(Parts[0]),
                        IsUserAdmin = bool.Parse(Parts[1])
                    };
                }).ToArray();
            }
            return null;
        }

    }

}
