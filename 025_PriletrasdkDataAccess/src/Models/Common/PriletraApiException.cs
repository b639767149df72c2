/*
 * Serializable API exception carrying an ErrorCodes value and optional missing parameter names,
 * both folded into the message and persisted as an int and a string array.
 */
using System;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using System.Runtime.Serialization;

namespace Priletra.sdk.DataAccess.Models.Common
{
    [Serializable()]
	public class PriletraApiException : Exception
	{
		public readonly ErrorCodes ErrorCodes;
		public readonly string[] MissingParameters;

		/// <summary>
		/// Example: error E with parameters {"a","b"} gives the message "Error(s): E; Parameter(s):
		/// a, b"; a null array drops the parameter part.
		/// </summary>
		public PriletraApiException(ErrorCodes ErrorCodes, string[] MissingParameters = null) :
			base("Error(s): " + ErrorCodes.ToString() + (MissingParameters != null ? "; Parameter(s): " + string.Join(", ", MissingParameters) : ""))
		{
			this.MissingParameters = MissingParameters;
			this.ErrorCodes = ErrorCodes;
		}

		protected PriletraApiException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			ErrorCodes = (ErrorCodes)info.GetInt32("ErrorCodes");
			MissingParameters = (string[])info.GetValue("MissingParameters", typeof(string[]));
		}

		/// <summary>
		/// The keys written here must match those read back in the protected constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("ErrorCodes", Convert.ToInt32(ErrorCodes));
			info.AddValue("MissingParameters", MissingParameters);
		}
	}
}
