namespace Raldero.connect.core.Clients
{
	using Microsoft.OData.Client;
	
	/// <summary>
	/// Class representing the DataServiceQuerySingle used to support filters, projections and next level deep mechanisms with function calls.
	/// </summary>
	public class ProduktgruppenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Produktgruppen>
	{
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private AuftraegeTypenSingle _Auftragstyp;
		
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private MandantenSingle _Mandant;
		
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private DataServiceQuery<Produkte> _Produkte;
        
		/// <summary>
		/// Initialize a new ProduktgruppenSingle object.
		/// </summary>
		public ProduktgruppenSingle(DataServiceContext context, string path) : 
				base(context, path)
		{
		}
		
		public ProduktgruppenSingle(DataServiceContext context, string path, bool isComposable) : 
				base(context, path, isComposable)
		{
		}
		
		public ProduktgruppenSingle(DataServiceQuerySingle<Produktgruppen> query) : 
				base(query)
		{
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual AuftraegeTypenSingle Auftragstyp
		{
			get
			{
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Auftragstyp == null))
				{
					this._Auftragstyp = new AuftraegeTypenSingle(Context, GetPath("Auftragstyp"));
				}
				return this._Auftragstyp;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual MandantenSingle Mandant
		{
			get
			{
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Mandant == null))
				{
					this._Mandant = new MandantenSingle(Context, GetPath("Mandant"));
				}
				return this._Mandant;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual DataServiceQuery<Produkte> Produkte
		{
			get
			{
                if ((IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
				if ((this._Produkte == null))
				{
					this._Produkte = Context.CreateQuery<Produkte>(GetPath("Produkte"));
				}
				return this._Produkte;
			}
		}
    }
}
