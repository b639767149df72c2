/*
 * Maps an Account record to bindable properties and back, including its responsibilities and the
 * acceptance state of three agreements. ReadValues fills the properties from a record and starts a
 * database lookup that turns the responsible employees' IDs into a list of names. WriteValues
 * copies the properties onto a record, assigns only fields that differ, encrypts a non-empty
 * password, and updates or creates the agreement. The parameterless constructor creates the
 * Responsibilities collection, which ReadValues refills in place instead of replacing it.
 */
using Priletra.life.Kursnet;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Enumerations;
using Priletra.openQcat.Models;
using Priletra.Security;

using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
  public class KursnetAccountViewModel : SingleDataItemViewModel<Account>
  {
    public KursnetAccountViewModel()
    {
      // The collection must exist before ReadValues runs, because ReadValues clears and adds to it
      // rather than assigning a new one.
      Responsibilities= new ObservableCollection<KursnetAccountZuständigkeitViewModel>();
    }

    public KursnetAccountViewModel(Account DataItem) : this()
    {
      // The record is kept as OriginalItem so that the list view model can later remove it from
      // the account manager.
      OriginalItem = DataItem;
      
      ReadValues(OriginalItem);
    }

    public Guid ID
    {
      get
      {
        return GetValue<Guid>();
      }
      set
      {
        SetValue(value);
      }
    }

    public string DisplayName
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    public string Username
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    /// <summary>
    /// ReadValues never fills this, so it holds only text typed during the current edit;
    /// WriteValues skips it when it is empty, which leaves a stored password unchanged.
    /// </summary>
    public string Password
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    /// <summary>
    /// Null means either no agreement record or an accepted but outdated version; otherwise this
    /// holds the stored acceptance flag. The DSE and EAS states follow the same rule.
    /// </summary>
    public bool? CheckState_NB
    {
      get
      {
        return GetValue<bool?>();
      }
      set
      {
        SetValue(value);
      }
    }

    public bool? CheckState_DSE
    {
      get
      {
        return GetValue<bool?>();
      }
      set
      {
        SetValue(value);
      }
    }

    public bool? CheckState_EAS
    {
      get
      {
        return GetValue<bool?>();
      }
      set
      {
        SetValue(value);
      }
    }

    public string Description_NB
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    public string Description_DSE
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    public string Description_EAS
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    public ObservableCollection<KursnetAccountZuständigkeitViewModel> Responsibilities
    {
      get
      {
        return GetValue<ObservableCollection<KursnetAccountZuständigkeitViewModel>>();
      }
      set
      {
        SetValue(value);
      }
    }

    public string ResponsibilitiesDisplayText
    {
      get
      {
        return GetValue<string>();
      }
      set
      {
        SetValue(value);
      }
    }

    public override void ReadValues(Account Item)
    {
      // A null Item, as used for a new account, leaves ID, names and responsibilities as they are
      // but still sets the agreement texts and check states.
      if (Item != null) ID = Item.ID;

      if (Item != null) DisplayName = Item.DisplayName;

      if (Item != null) Username = Item.Username;

      // The collection is refilled only when the record has a list, and it receives the same entry
      // objects the record holds.
      if (Item?.Responsibilities != null)
      {
        Responsibilities.Clear();

        foreach (KursnetAccountZuständigkeitViewModel r in Item.Responsibilities)
        {
          Responsibilities.Add(r);
        }
      }

      // The method is started without being awaited, so the display text appears only after the
      // query finishes, not when ReadValues returns.
      LoadResponsibilitiesDisplayText();

      // Because || binds tighter than ?:, no agreement gives null, an outdated acceptance gives
      // null plus the note below, and any other case gives IsAccepted_NB as true or false.
      CheckState_NB = (Item?.Agreement == null || Item.Agreement.IsAcceptedObsolete_NB ? null : (bool?)Item.Agreement.IsAccepted_NB);

      Description_NB = "Nutzungsbedingungen Version 5.0 vom " + KursnetAgreement.GetDateActualVersion_NB().ToShortDateString();

      if (Item?.Agreement?.IsAcceptedObsolete_NB == true)
      {
        Description_NB += Environment.NewLine + "Sie hatten der Version " + Item.Agreement.AcceptNB + " bereits zugestimmt. Diese Nutzungsbedingungen sind jedoch veraltet.";
      }

      CheckState_DSE = (Item?.Agreement == null || Item.Agreement.IsAcceptedObsolete_DSE ? null : (bool?)Item.Agreement.IsAccepted_DSE);

      Description_DSE = "Datenschutzerklärung Version 4.0 vom " + KursnetAgreement.GetDateActualVersion_DSE().ToShortDateString();

      if (Item?.Agreement?.IsAcceptedObsolete_DSE == true)
      {
        Description_DSE += Environment.NewLine + "Sie hatten der Version " + Item.Agreement.AcceptDSE + " bereits zugestimmt. Diese Datenschutzerklärung ist jedoch veraltet.";
      }

      CheckState_EAS = (Item?.Agreement == null || Item.Agreement.IsAcceptedObsolete_EAS ? null : (bool?)Item.Agreement.IsAccepted_EAS);

      Description_EAS = "Einwilligungserklärung zur Anzeige der Anbieterbewertung Version 2.0 vom " + KursnetAgreement.GetDateActualVersion_EAS().ToShortDateString();

      if (Item?.Agreement?.IsAcceptedObsolete_EAS == true)
      {
        Description_EAS += Environment.NewLine + "Sie hatten der Version " + Item.Agreement.AcceptEAS + " bereits zugestimmt. Diese Einwilligungserklärung ist jedoch veraltet.";
      }
    }

    public override void WriteValues(Account Item)
    {
      // object.Equals compares Guid and string by value, so unchanged fields are not assigned.
      if (!object.Equals(ID, Item.ID))
      {
        Item.ID = ID;
      }

      if (!object.Equals(DisplayName, Item.DisplayName))
      {
        Item.DisplayName = DisplayName;
      }

      if (!object.Equals(Username, Item.Username))
      {
        Item.Username = Username;
      }

      if (!String.IsNullOrEmpty(Password))
      {
        Item.Password = Crypto.Encrypt(Password);
      }

      // The collection does not override Equals, so this compares references; unless the record
      // holds this very collection, a new list of the current entries is written.
      if (!object.Equals(Responsibilities, Item.Responsibilities))
      {
        Item.Responsibilities = Responsibilities.ToList();
      }

      // A record without an agreement gets one built from all three states, nulls included. An
      // existing agreement is updated only for states that have a value, so a null state leaves
      // the stored acceptance untouched.
      if (Item.Agreement == null)
      {
        Item.Agreement = new KursnetAgreement(CheckState_NB, CheckState_DSE, CheckState_EAS);
      }
      else
      {
        if (CheckState_NB.HasValue) Item.Agreement.SetAcceptNB((bool)CheckState_NB);
        if (CheckState_DSE.HasValue) Item.Agreement.SetAcceptDSE((bool)CheckState_DSE);
        if (CheckState_EAS.HasValue) Item.Agreement.SetAcceptEAS((bool)CheckState_EAS);
      }
    }

    /// <summary>
    /// Clears the text first, then loads the names of all responsible employees with a database
    /// query that does not track them, and formats each name as last name, first name.
    /// </summary>
    private async void LoadResponsibilitiesDisplayText()
    {
      if (Responsibilities != null)
      {
        ResponsibilitiesDisplayText = null;

        await using QlDataContext db = ConnectionManager.NewDataContext("LoadResponsibilitiesDisplayText");

        IEnumerable<int> PersonIDs = Responsibilities.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value);

        IEnumerable<string> ResponsibilitiesDisplayNames = (await db.PersonenBase.AsNoTracking().Where(d => PersonIDs.Contains(d.ID)).Select(d => d.Name).ToArrayAsync()).Select(x => x.ToString(NameType.NameFormat.NachnameVorname));

        foreach (string s in ResponsibilitiesDisplayNames)
        {
          // A line break follows each name that differs from the last one; for example, names A
          // and B give "A", a line break, then "B".
          ResponsibilitiesDisplayText += s + (ResponsibilitiesDisplayNames.Last() != s ? Environment.NewLine : string.Empty);
        }
      }
    }
  }
}
