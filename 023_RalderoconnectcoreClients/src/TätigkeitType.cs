namespace Raldero.connect.core.Clients
{
	/// <summary>
	/// There are no comments for Tätigkeit in the schema.
	/// </summary>
	public partial class TätigkeitType
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private string _Bezeichnung;
		
		/// <summary>
		/// There are no comments for Property Bezeichnung in the schema.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual string Bezeichnung
		{
			get
			{
				return this._Bezeichnung;
			}
			set
			{
				this._Bezeichnung = value;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private string _Schlüssel;
		
		/// <summary>
		/// There are no comments for Property Schlüssel in the schema.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual string Schlüssel
		{
			get
			{
				return this._Schlüssel;
			}
			set
			{
				this._Schlüssel = value;
			}
		}
	}
}
