using System.Runtime.CompilerServices;
using Raldero.Types.Enums;

namespace Priletra.life.Printing
{
	/// <summary>
	/// Carries one print job's document and optional stored document id.
	/// </summary>
	public class PrintParameter
	{
		public PrintDocument Document;

		public int? DocumentID;

		/// <summary>
		/// Starts false; handlers set it to stop the job.
		/// </summary>
		public bool IsCanceled;

		public PrintParameter(PrintDocument Document, int? DocumentID)
		{
			this.Document = Document;
			this.DocumentID = DocumentID;
		}
	}

	/// <summary>
	/// A single value handed to a report as its data source (one row with the field Value), for
	/// pages whose print shows no list, e.g. the organisation chart with its title.
	/// </summary>
	public class PrintParameter<T>
	{
		public T Value { get; }

		public PrintParameter(T Value)
		{
			this.Value = Value;
		}
	}
}
