/*
 * Maps every column of a Sessions entity onto a view model property backed by GetValue and
 * SetValue, keyed by the property name. ReadValues copies all thirteen entity values into the view
 * model. WriteValues copies them back in the same order and assigns each one only when it differs.
 * The partial Session class in Session.Methods.cs relies on these two methods in Save, and it uses
 * ID and Logoff to decide how to save and whether to lock.
 */
using System;
using Priletra.life.auth;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;

namespace Priletra.life.Managers.Session
{
	public partial class Session: SingleDbDataItemViewModel<Sessions>
	{
					/// <summary>
					/// Sessions report no support for TechDaten.
					/// </summary>
					public override bool SupportsTechDaten => false;
				public string ComputerDomain
			{
				get => GetValue<string>("ComputerDomain");
				set => SetValue<string>(value, "ComputerDomain");
			}
			public string Computername
			{
				get => GetValue<string>("Computername");
				set => SetValue<string>(value, "Computername");
			}
			public int ID
			{
				get => GetValue<int>("ID");
				set => SetValue<int>(value, "ID");
			}
			public DateTime LastLogin
			{
				get => GetValue<DateTime>("LastLogin");
				set => SetValue<DateTime>(value, "LastLogin");
			}
			/// <summary>
			/// LastPing and Logoff are nullable. Lock treats a null Logoff as a session that is
			/// still open.
			/// </summary>
			public DateTime? LastPing
			{
				get => GetValue<DateTime?>("LastPing");
				set => SetValue<DateTime?>(value, "LastPing");
			}
			public DateTime? Logoff
			{
				get => GetValue<DateTime?>("Logoff");
				set => SetValue<DateTime?>(value, "Logoff");
			}
			public string Name
			{
				get => GetValue<string>("Name");
				set => SetValue<string>(value, "Name");
			}
			public string NetFxVersion
			{
				get => GetValue<string>("NetFxVersion");
				set => SetValue<string>(value, "NetFxVersion");
			}
			public string OSVersion
			{
				get => GetValue<string>("OSVersion");
				set => SetValue<string>(value, "OSVersion");
			}
			public string Properties
			{
				get => GetValue<string>("Properties");
				set => SetValue<string>(value, "Properties");
			}
			public string SoftwareVersion
			{
				get => GetValue<string>("SoftwareVersion");
				set => SetValue<string>(value, "SoftwareVersion");
			}
			public int? Status
			{
				get => GetValue<int?>("Status");
				set => SetValue<int?>(value, "Status");
			}
			public string WindowsUser
			{
				get => GetValue<string>("WindowsUser");
				set => SetValue<string>(value, "WindowsUser");
			}
			/// <summary>
			/// A null entity returns at once, so every property keeps its current value.
			/// </summary>
			public override void ReadValues(Sessions Item)
		{
			if (Item == null) return;
						ComputerDomain = Item.ComputerDomain;
						Computername = Item.Computername;
						// ID is copied as well, and Save uses it to tell a stored row (non-zero
						// ID) from a new one (zero).
						ID = Item.ID;
						LastLogin = Item.LastLogin;
						LastPing = Item.LastPing;
						Logoff = Item.Logoff;
						Name = Item.Name;
						NetFxVersion = Item.NetFxVersion;
						OSVersion = Item.OSVersion;
						Properties = Item.Properties;
						SoftwareVersion = Item.SoftwareVersion;
						Status = Item.Status;
						WindowsUser = Item.WindowsUser;
					}		
		/// <summary>
		/// Each property is compared with object.Equals before it is assigned, so entity properties
		/// whose values match are never set.
		/// </summary>
		public override void WriteValues(Sessions Item)
		{
						if (!object.Equals(ComputerDomain, Item.ComputerDomain))
					Item.ComputerDomain = ComputerDomain;
						if (!object.Equals(Computername, Item.Computername))
					Item.Computername = Computername;
						// ID is also written back, which lets the view model's ID overwrite the
						// entity's ID.
						if (!object.Equals(ID, Item.ID))
					Item.ID = ID;
						if (!object.Equals(LastLogin, Item.LastLogin))
					Item.LastLogin = LastLogin;
						if (!object.Equals(LastPing, Item.LastPing))
					Item.LastPing = LastPing;
						if (!object.Equals(Logoff, Item.Logoff))
					Item.Logoff = Logoff;
						if (!object.Equals(Name, Item.Name))
					Item.Name = Name;
						if (!object.Equals(NetFxVersion, Item.NetFxVersion))
					Item.NetFxVersion = NetFxVersion;
						if (!object.Equals(OSVersion, Item.OSVersion))
					Item.OSVersion = OSVersion;
						if (!object.Equals(Properties, Item.Properties))
					Item.Properties = Properties;
						if (!object.Equals(SoftwareVersion, Item.SoftwareVersion))
					Item.SoftwareVersion = SoftwareVersion;
						if (!object.Equals(Status, Item.Status))
					Item.Status = Status;
						// WindowsUser is the last of the thirteen columns and mirrors the order
						// used in ReadValues.
						if (!object.Equals(WindowsUser, Item.WindowsUser))
					Item.WindowsUser = WindowsUser;
					}
	}
}
