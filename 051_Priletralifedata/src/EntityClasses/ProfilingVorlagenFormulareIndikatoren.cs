namespace Priletra.life.data.EntityClasses
{

	// _ProfilingVorlagenFormulareIndikatoren class has been created in order to make it possible to overwrite the 
	// ProfilingVorlagenFormulareIndikatoren class without removing the base attributes. 
	// even if the ProfilingVorlagenFormulareIndikatoren class file gets deleted and a new one generated!

	using System;
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class ProfilingVorlagenFormulareIndikatoren : CommonEntityBase
	{
		/// <summary> 
		/// Initializes a new instance of the <see cref="ProfilingVorlagenFormulareIndikatoren"/> class.
		/// </summary>
		public ProfilingVorlagenFormulareIndikatoren()
		{
			this.InitClassMembers();
		}


		#region Class Property Declarations

		/// <summary>
		/// FormularID and IndikatorID together form the key, so an indicator is linked to a given
		/// form at most once. A repeated pair clashes on the key instead of adding a second link.
		/// </summary>
		[DataMember]
		[Key]
		public System.Int32 FormularID {get; set; }

		/// <summary>
		/// This is the second half of the composite key. Formular and Indikator navigate to the
		/// rows that these two IDs name.
		/// </summary>
		[DataMember]
		[Key]
		public System.Int32 IndikatorID {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related referenced ProfilingVorlagenFormulare
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ProfilingVorlagenFormulare Formular { get; set; }


		/// <summary>
		/// Navigation Property to related referenced ProfilingVorlagenIndikatoren
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ProfilingVorlagenIndikatoren Indikator { get; set; }

		#endregion
		#endregion
	}
}
