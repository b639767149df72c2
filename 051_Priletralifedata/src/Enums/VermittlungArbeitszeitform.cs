// The values of this enum are those of the data service client (023); the data layer maps the
// same column to it.
namespace Raldero.Enums
{
	using System;
	/// <summary>
	/// Gibt die gewünschte Arbeitszeitform der zu vermittelnden Person an
	/// </summary>
	[Flags()]
	public enum VermittlungArbeitszeitform
	{
		
		/// <summary>
		/// Vollzeit is zero, so it is the value when no flag is set and can't be tested with
		/// HasFlag, which is always true for zero.
		/// </summary>
		Vollzeit = 0,
		
		/// <summary>
		/// Every other member is a distinct power of two, so several wishes combine with bitwise
		/// OR, e.g. Teilzeit | Samstags = 9.
		/// </summary>
		Teilzeit = 1,
		
		Minijob = 2,
		
		Schicht = 4,
		
		Samstags = 8,
		
		Sonntags = 16,
		
		Nachtarbeit = 32,
		
		Gleitzeit = 64,
		
		Arbeitszeitkonto = 128,
		
		Vertrauen = 256,
		
		Variabel = 512,
		
		Jobsharing = 1024,
		
		Zeiterfassung = 2048,
		
		Heimarbeit = 4096,
	}
}
