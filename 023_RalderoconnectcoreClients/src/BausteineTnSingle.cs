namespace Raldero.connect.core.Clients
{
  public class BausteineTnSingle : Microsoft.OData.Client.DataServiceQuerySingle<BausteineTn>
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TeilnahmeverlaufSingle _Teilnahmeverlauf;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Microsoft.OData.Client.DataServiceQuery<BausteineTnAbschnitte> _Abschnitte;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private LehrpläneSingle _Lehrplan;
    public BausteineTnSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
        base(context, path)
    {
    }
    public BausteineTnSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
        base(context, path, isComposable)
    {
    }
    public BausteineTnSingle(Microsoft.OData.Client.DataServiceQuerySingle<BausteineTn> query) : 
        base(query)
    {
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TeilnahmeverlaufSingle Teilnahmeverlauf
    {
      get
      {
        if ((this.IsComposable == false))
        {
          throw new System.NotSupportedException("The previous function is not composable.");
        }
        if ((this._Teilnahmeverlauf == null))
        {
          this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
        }
        return this._Teilnahmeverlauf;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Microsoft.OData.Client.DataServiceQuery<BausteineTnAbschnitte> Abschnitte
    {
      get
      {
        if ((this.IsComposable == false))
        {
          throw new System.NotSupportedException("The previous function is not composable.");
        }
        if ((this._Abschnitte == null))
        {
          this._Abschnitte = this.Context.CreateQuery<BausteineTnAbschnitte>(this.GetPath("Abschnitte"));
        }
        return this._Abschnitte;
      }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual LehrpläneSingle Lehrplan
    {
      get
      {
        if ((this.IsComposable == false))
        {
          throw new System.NotSupportedException("The previous function is not composable.");
        }
        if ((this._Lehrplan == null))
        {
          this._Lehrplan = new LehrpläneSingle(this.Context, this.GetPath("Lehrplan"));
        }
        return this._Lehrplan;
      }
    }
  }
}
