/*
 * Holds the copy wizard's state: the chosen copy object, the DbSelf flag, the copy user and a
 * target context built from that user's CN. The constructor subscribes to IdentityManager login
 * results and RemoveEventHandler undoes this; a successful login sets CopyUser and moves the
 * wizard forward with the External flag, which the window's page-changing handler checks.
 */
using System.Security;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Components.Wizard;
using Raldero.connect.core;
using Raldero.connect.core.Identity;
using Raldero.connect.QlIdClient.Desktop.Managers;
using Priletra.life.data;

namespace Priletra.life;

public class DatabaseCopyViewModel : ViewModelBase
{
	internal Wizard Wizard;

	SecureString _ConnectionString;
	internal QlUser CopyUser;
	QlDataContext _db;

	public DatabaseCopyViewModel()
	{
		LoginCommand = new RelayCommand<string>(LoginCommandExecuted, LoginCommandCanExecute);
		AddEventHandler();
	}

	void AddEventHandler()
	{
		IdentityManager.Instance.OnLoginResultChanged += OnLoginResultChanged;
	}

	internal void RemoveEventHandler()
	{
		IdentityManager.Instance.OnLoginResultChanged -= OnLoginResultChanged;
	}

	public QlDataContext db
	{
		get
		{
			// With no copy user the context is dropped and null returned; a new context is created
			// when none exists or the user's CN differs from the stored one.
			if (CopyUser == null)
			{
				_ConnectionString = null;
				_db = null;
			}
			else if (_db == null || !_ConnectionString.Equals(CopyUser.CN))
			{
				_ConnectionString = CopyUser.CN;
				_db = ConnectionManager.NewDataContext("CopyToDB-Context", _ConnectionString);
			}
			return _db;
		}
	}

	public void RenewContext()
	{
		// Disposes the cached context so the next db access builds a fresh one.
		if (_db != null)
		{
			_db.Dispose();
			_db = null;
		}
	}

	CopyBase _CopyObject;

	public CopyBase CopyObject
	{
		get => _CopyObject;
		set
		{
			_CopyObject = value;
			Changed("CopyObject");
		}
	}

	public RelayCommand<string> LoginCommand { get; private set; }

	bool LoginCommandCanExecute()
	{
		return true;
	}

	void LoginCommandExecuted()
	{
		IdentityManager.StartLogin();
	}

	void OnLoginResultChanged(QlIdentityClientResult Result)
	{
		if (!Result.IsError)
		{
			CopyUser = Result.User;
			// Moves on as Next does, so the window checks the sign-in and loads the data page.
			Wizard.NavigationController.NavigateForward(WizardPageSelectionFlags.External);
		}
	}

	bool _DbSelf;

	public bool DbSelf
	{
		get => _DbSelf;
		set
		{
			_DbSelf = value;
			Changed("DbSelf");
		}
	}

	internal void ApplyActUserAsCopyUser()
	{
		CopyUser = MainModule.ActUser;
	}

	protected override bool ChangeTrackingEnabled => false;
}
