namespace Raldero.connect.core.Clients
{
	public class FilterfelderSingle : Microsoft.OData.Client.DataServiceQuerySingle<Filterfelder>
	{
		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderAdressen> _FilterfelderAdressen;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderAufträge> _FilterfelderAufträge;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderEintraege> _Eintraege;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderGruppen> _FilterfelderGruppen;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderKontakte> _FilterfelderKontakte;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderMitgliedschaften> _FilterfelderMitgliedschaften;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenarten> _Ressourcenarten;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderTn> _TnEintraege;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderUnterrichte> _FilterfelderKurse;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderVerträge> _Vertragsmerkmale;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgänge> _FilterfelderVorgänge;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgängeArbeitsschritte> _FilterfelderVorgängeArbeitsschritte;

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private MandantenSingle _Mandant;

		/// <summary>
		/// Initialize a new <see cref="FilterfelderSingle"/> object.
		/// </summary>
		public FilterfelderSingle(Microsoft.OData.Client.DataServiceContext context, string path) : base(context, path) { }

		/// <summary>
		/// Initialize a new <see cref="FilterfelderSingle"/> object.
		/// Should only be called if query method is a composable function
		/// </summary>
		public FilterfelderSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : base(context, path, isComposable) { }

		/// <summary>
		/// Initialize a new <see cref="FilterfelderSingle"/> object.
		/// </summary>
		public FilterfelderSingle(Microsoft.OData.Client.DataServiceQuerySingle<Filterfelder> query) : base(query) { }

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderAdressen> FilterfelderAdressen
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderAdressen == null))
				{
					this._FilterfelderAdressen = this.Context.CreateQuery<FilterfelderAdressen>(this.GetPath("FilterfelderAdressen"));
				}
				return this._FilterfelderAdressen;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderAufträge> FilterfelderAufträge
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderAufträge == null))
				{
					this._FilterfelderAufträge = this.Context.CreateQuery<FilterfelderAufträge>(this.GetPath("FilterfelderAufträge"));
				}
				return this._FilterfelderAufträge;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderEintraege> Eintraege
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Eintraege == null))
				{
					this._Eintraege = this.Context.CreateQuery<FilterfelderEintraege>(this.GetPath("Eintraege"));
				}
				return this._Eintraege;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderGruppen> FilterfelderGruppen
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderGruppen == null))
				{
					this._FilterfelderGruppen = this.Context.CreateQuery<FilterfelderGruppen>(this.GetPath("FilterfelderGruppen"));
				}
				return this._FilterfelderGruppen;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderKontakte> FilterfelderKontakte
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderKontakte == null))
				{
					this._FilterfelderKontakte = this.Context.CreateQuery<FilterfelderKontakte>(this.GetPath("FilterfelderKontakte"));
				}
				return this._FilterfelderKontakte;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderMitgliedschaften == null))
				{
					this._FilterfelderMitgliedschaften = this.Context.CreateQuery<FilterfelderMitgliedschaften>(this.GetPath("FilterfelderMitgliedschaften"));
				}
				return this._FilterfelderMitgliedschaften;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderRessourcenarten> Ressourcenarten
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Ressourcenarten == null))
				{
					this._Ressourcenarten = this.Context.CreateQuery<FilterfelderRessourcenarten>(this.GetPath("Ressourcenarten"));
				}
				return this._Ressourcenarten;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderTn> TnEintraege
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._TnEintraege == null))
				{
					this._TnEintraege = this.Context.CreateQuery<FilterfelderTn>(this.GetPath("TnEintraege"));
				}
				return this._TnEintraege;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderUnterrichte> FilterfelderKurse
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderKurse == null))
				{
					this._FilterfelderKurse = this.Context.CreateQuery<FilterfelderUnterrichte>(this.GetPath("FilterfelderKurse"));
				}
				return this._FilterfelderKurse;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVerträge> Vertragsmerkmale
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Vertragsmerkmale == null))
				{
					this._Vertragsmerkmale = this.Context.CreateQuery<FilterfelderVerträge>(this.GetPath("Vertragsmerkmale"));
				}
				return this._Vertragsmerkmale;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgänge> FilterfelderVorgänge
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderVorgänge == null))
				{
					this._FilterfelderVorgänge = this.Context.CreateQuery<FilterfelderVorgänge>(this.GetPath("FilterfelderVorgänge"));
				}
				return this._FilterfelderVorgänge;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte
		{
			get
			{
				if (!this.IsComposable)
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._FilterfelderVorgängeArbeitsschritte == null))
				{
					this._FilterfelderVorgängeArbeitsschritte = this.Context.CreateQuery<FilterfelderVorgängeArbeitsschritte>(this.GetPath("FilterfelderVorgängeArbeitsschritte"));
				}
				return this._FilterfelderVorgängeArbeitsschritte;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public virtual MandantenSingle Mandant
        {
            get
            {
                if (!this.IsComposable)
                   throw new System.NotSupportedException("The previous function is not composable.");
                if (this._Mandant == null)
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                return this._Mandant;
            }
        }
    }
}
