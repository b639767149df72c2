/*
 * Describes one party of a bank transaction: IBAN, BIC, bank name, name, account name, an optional
 * bank connection ID, and whether the account is the user's own. Validation rules are declared
 * with data annotation attributes on the properties, and every setter raises Changed for its own
 * property name.
 */
using Raldero.Components.UI;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life;

public class ParticipiantViewModel : ViewModelBase
{

    /// <summary>
    /// Starts as null, and no attribute requires it to be set.
    /// </summary>
    private int? _BankverbindungID;
    private string _IBAN = default;
    private string _BIC = default;
    private string _Bankname = default;
    private string _Name = default;
    private string _Accountname = default;
    /// <summary>
    /// A new participant counts as an own account until IsOwnAccount is set to false.
    /// </summary>
    private bool _IsOwnAccount = true;

    public int? BankverbindungID
    {
        get { return this._BankverbindungID; }
        set
        {
            this._BankverbindungID = value;
            this.Changed(nameof(this.BankverbindungID));
        }
    }

    /// <summary>
    /// The IBAN must be present and must also pass IbanValidation. The error messages are
    /// user-facing German texts.
    /// </summary>
    [IbanValidation(ErrorMessage = "Die IBAN ist ungültig.")]
    [Required(ErrorMessage = "Die IBAN muss zwingend eingegeben/ausgewählt werden.")]
    public string IBAN
    {
        get { return this._IBAN; }
        set
        {
            this._IBAN = value;
            this.Changed(nameof(this.IBAN));
        }
    }

    /// <summary>
    /// Unlike IBAN, BIC has no Required attribute, so only its format rule applies. The message
    /// advises leaving the field empty.
    /// </summary>
    [BicValidation(ErrorMessage = "Die BIC ist ungültig. Lassen Sie ggfs. das Feld frei.")]
    public string BIC
    {
        get { return this._BIC; }
        set
        {
            this._BIC = value;
            this.Changed(nameof(this.BIC));
        }
    }

    public string Bankname
    {
        get { return this._Bankname; }
        set
        {
            this._Bankname = value;
            this.Changed(nameof(this.Bankname));
        }
    }

    /// <summary>
    /// Name is the only other required field. Bankname and Accountname carry no rules.
    /// </summary>
    [Required(ErrorMessage = "Ein Name muss zwingend eingegeben/ausgewählt werden.")]
    public string Name
    {
        get { return this._Name; }
        set
        {
            this._Name = value;
            this.Changed(nameof(this.Name));
        }
    }

    public string Accountname
    {
        get { return this._Accountname; }
        set
        {
            this._Accountname = value;
            this.Changed(nameof(this.Accountname));
        }
    }

    public bool IsOwnAccount
    {
        get { return this._IsOwnAccount; }
        set
        {
            this._IsOwnAccount = value;
            this.Changed(nameof(this.IsOwnAccount));
        }
    }

    protected override bool ChangeTrackingEnabled
    {
        get
        {
            return false;
        }
    }

}
