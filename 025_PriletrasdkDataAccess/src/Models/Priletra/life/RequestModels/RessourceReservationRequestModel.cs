/*
 * Same shape as the availability request: a nullable ID, a RequestUserID backed by a field that
 * starts at 0, and a one-bit Fields mask in which ID, All and the default all equal 1.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class RessourceReservationRequestModel : RequestModel
    {
        public int? ID { get; set; }

        int _RequestUserID = 0;
        public int RequestUserID
        {
            get { return _RequestUserID; }
            set { _RequestUserID = value; }
        }


        public Fields RequestedFields { get; set; } = Fields.ID;

        [Flags]
        public enum Fields
        {
            ID = 1 << 0,

            // Kombinationen
            All = ID,
        }
    }
}
