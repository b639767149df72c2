/*
 * Base for copy steps that share static source and target contexts. RenewContext adopts the parent
 * view model's context on first use and otherwise renews it between two subclass hooks;
 * UnloadContexts disposes and clears both.
 */
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;

namespace Priletra.life;

public abstract class CopyBase : INotifyPropertyChanged
{
    protected DatabaseCopyViewModel ParentViewModel;

	internal static QlDataContext sourcedb, targetdb;

	public abstract string Bezeichnung { get; }
	public abstract bool SeltaniaIntern { get; }
	public bool HasParameter { get; set; } = true;
	public abstract bool NextEnabled { get; }

	public abstract void Copy();

	public virtual void ShowData()
	{
		HasParameter = false;
	}
    protected virtual void PreviewRenewingContext()
    {
    }
    public void RenewContext(DatabaseCopyViewModel ParentViewModel)
    {
        this.ParentViewModel = ParentViewModel; 
        // A null target means no context was taken yet, so the parent's current one is adopted
        // without renewing it or running the hooks.
        if (targetdb == null)
        {
            targetdb = ParentViewModel.db; 
            return;
        }
        PreviewRenewingContext();
        ParentViewModel.RenewContext();
        targetdb = ParentViewModel.db;
        RenewedContext();
    }
    protected virtual void RenewedContext()
    {
    }

    public void Changed([System.Runtime.CompilerServices.CallerMemberName] string Propertyname = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
	}

	public event PropertyChangedEventHandler PropertyChanged;


	/// <summary>
	/// Clearing the fields after disposing sends the next RenewContext call down the first-use
	/// path.
	/// </summary>
	public static void UnloadContexts()
	{
		sourcedb?.Dispose();
		targetdb?.Dispose();

		targetdb = null;
		sourcedb = null;
	}

}
