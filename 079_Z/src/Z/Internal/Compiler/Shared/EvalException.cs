using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.CodeDom.Compiler;

namespace Z.Internal.Compiler.Shared
{	
	/// <summary>
	/// Error raised while evaluating code
	/// </summary>
	public class EvalException : Exception
	{
		string originalCode;
		string parsedCode;
		string token;
		int startPosition;
		String nearText;
		
		/// <summary>
		/// original code used to generate an error
		/// </summary>
		public String OriginalCode
		{
			get
			{
				return originalCode;
			}
			set
			{
				originalCode = value;
			}
		}
		
		
		/// <summary>
		/// parsed code used to generate an error
		/// </summary>
		public String ParsedCode
		{
			get
			{
				return parsedCode;
			}
			set
			{
				parsedCode = value;
			}
		}
		
		/// <summary>
		/// Token where error has been detected
		/// </summary>
		public String Token
		{
			get
			{
				return token;
			}
			set
			{
				token = value;
			}
		}
		
		/// <summary>
		/// Position of the token in error from the original code
		/// </summary>
		public Int32 StartPosition
		{
			get
			{
				return startPosition;
			}
			set
			{
				startPosition = value;
			}
		}
		
		/// <summary>
		/// Part of the code close to the error
		/// </summary>
		public String NearText
		{
			get
			{
				return nearText;
			}
			set
			{
				nearText = value;
			}
		}
		
		/// <summary>
		/// Construct an error
		/// </summary>
		/// <param name="message">message of the error</param>
		public EvalException(String message) : base(message)
		{
			
		}
		
		/// <summary>
		/// Construct an error
		/// </summary>
		/// <param name="message">message of the error</param>
		/// <param name="innerException">inner exception</param>
		public EvalException(String message, Exception innerException) : base(message, innerException)
		{
			
		}
		
		/// <summary>
		/// Construct an error
		/// </summary>
		/// <param name="exception">copy exception</param>
		/// <param name="innerException">inner exception</param>
		public EvalException(EvalException exception, Exception innerException) : base(exception.Message, innerException)
		{
			
			// OriginalCode and ParsedCode are not copied, so only the position details carry over
			// from the wrapped error.
			this.StartPosition = exception.StartPosition;
			this.NearText = exception.NearText;
			this.Token = exception.Token;
		}
		
		internal static EvalException WithMessagePrefix(string message, EvalException ex)
		{
			// The prefix is joined directly to the message with no separator, so callers supply
			// any spacing. As in the copy constructor, OriginalCode and ParsedCode are dropped.
			return new EvalException(message + ex.Message) { StartPosition = ex.StartPosition, NearText = ex.NearText, Token = ex.Token };
		}
	}
}
