using System;
using System.Windows;
using System.Runtime.Serialization;
using System.Data.Common;

namespace Priletra.life.data.TypedViewClasses
{
	/// <summary>
	/// Adjunct class to typed views. This class is the base class for typed view rows.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public abstract class CommonTypedViewRowBase
	{
		/// <summary>
		/// CTor
		/// </summary>
		protected CommonTypedViewRowBase()
		{
		}
	}
}
