/*
 * Declares the IQlUser user shape and the enums for licensed modules, response errors, service
 * order permission levels and login modes. IQlUser joins user fields with customer, database and
 * client fields, plus activation and password hash strings, and an implementer must provide all of
 * them. The LicenseModule and ServiceOrderPermissionLevels members carry Display attributes with
 * German text for showing to people. LicenseInfo.GetLicensedModules turns stored module names into
 * LicenseModule values.
 */
using System;

namespace Raldero.connect.core
{
	/// <summary>
	/// versieht eine Priletra.life Benutzerinformation mit Datenbankinformationen und UserGroup-Informationen
	/// </summary>
	public interface IQlUser
	{
		/// <summary>
		/// Id is a string key held alongside the int UserId.
		/// </summary>
		string Id { get; set; }
		int UserId { get; set; }
		string UserName { get; set; }		
		string Firstname { get; set; }
		string Lastname { get; set; }
		string Salutation { get; set; }
		string Title { get; set; }
		string FullName { get; set; }
		string CustomerName { get; set; }
		int CustomerNo { get; set; }
		string DbLongname { get; set; }
		string DbShortname { get; set; }
		int DbId { get; set; }
        /// <summary>
        /// DbNo is a string while DbId is an int, so the two are separate values.
        /// </summary>
        string DbNo { get; set; }
        string ClientName { get; set; }
        int ClientId { get; set; }
        bool IsGlobalAdmin { get; set; }
        bool IsClientAdmin { get; set; }
        bool IsSeltaniaSupport { get; set; }
		string Email { get; set; }
		string PhoneNumber { get; set; }
		string Mobilephone { get; set; }
		string Fax { get; set; }
        int? Gender { get; set; }
        int PrivacyPermissionLevel { get; set; }
        DateTime CreateDate { get; set; }
		string ActivationNumber { get; set; }
		string ActivationPassword { get; set; }
		string PasswordHash { get; set; }
	}

	/// <summary>
	/// Liste der lizenzierten Module innerhalb eines Priletra.life Systems
	/// </summary>
	public enum LicenseModule
	{
		/// <summary>
		/// Members are not listed in value order; for example, Base is 2 and Cash is 1. Across the
		/// enum, each value from 0 to 13 is used exactly once. GetLicensedModules matches the
		/// member name, so "Cash" or "cash" gives 1, while the Display name "Priletra.cash" does
		/// not parse.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.fact", ShortName="fact", Description="Das Dokumentationsmodul von Priletra.life.")]
		Fact = 0,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.base", ShortName="base", Description="Das Basismodul von Priletra.life.")]
		Base = 2,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.cash", ShortName="cash", Description="Das Finanzmodul von Priletra.life.")]
		Cash = 1,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.note", ShortName="note", Description="Das berichtsheftmodul von Priletra.life.")]
		Note = 7,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.drive", ShortName="drive", Description="Enthält Funktionalitäten, die speziell für Priletra.drive entwickelt wurden.")]
		Drive = 10,
		[System.ComponentModel.DataAnnotations.Display(Name="EMAW-Schnittstelle", ShortName="EMAW", Description="Die Schnittstelle zur elektronsichen Maßnahmeabwicklung der BA.")]
		Emaw = 3,
		[System.ComponentModel.DataAnnotations.Display(Name="Jobportal-Schnittstelle", ShortName="JNW", Description="Schnittstellen zu Jobportalen.")]
		Jnw = 4,
		[System.ComponentModel.DataAnnotations.Display(Name="Seltania CRM", ShortName="seltania", Description="")]
		Seltania = 5,
		/// <summary>
		/// The Display description says Ac should no longer be used, yet the member remains and its
		/// name still parses.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.ac", ShortName="ac", Description="nicht mehr verwenden!")]
		Ac = 6,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.club", ShortName="club", Description="Enthält Funktionalitäten, die speziell für Verein entwickelt wurden.")]
		Club = 8,
		[System.ComponentModel.DataAnnotations.Display(Name="VelnoNix", ShortName="VelnoNix", Description="Enthält Funktionalitäten, die speziell für VelnoNix entwickelt wurden.")]
		Velnonix = 9,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.camp", ShortName="Camp", Description="Die Lernplattform von Priletra.life.")]
		Camp = 11,
		[System.ComponentModel.DataAnnotations.Display(Name="Priletra.class", ShortName="Class", Description="Der virtuelle Klassenraum von Priletra.life.")]
		Class = 12,
        [System.ComponentModel.DataAnnotations.Display(Name="Priletra.ai", ShortName="ai", Description="KI-Funktionen über Priletra.AiServer.")]
        Ai = 13
	}

	/// <summary>
	/// None is 0, so an unset value means no error; these members carry no attributes.
	/// </summary>
	public enum ResponseErrorType
	{
		None = 0,
		Protocol = 1,
		Http = 2,
		Exception = 3,
		PolicyViolation = 4,
		Cancel = 5
	}

	/// <summary>
	/// Levels rise by 10 from 0 to 30, and their descriptions grant more at each step. None issues
	/// no orders and is the default for every user; simple allows support orders and changes to
	/// personal data. Limited allows every order type except ones that destroy data, such as
	/// deletion or pseudonymisation, and full, the highest level, allows everything. Casting an int
	/// that falls between steps, such as 15, gives no named member.
	/// </summary>
	public enum ServiceOrderPermissionLevels
	{
		[System.ComponentModel.DataAnnotations.Display(ShortName="N", Name = "Keine Weisungsbefugnis")]
		[System.ComponentModel.Description("Benutzer mit dieser Befugnisebene können keine Serviceaufträge erteilen. Hierbei handelt es sich um die Standardeinstellung bei allen Benutzern.")]
		None = 0,
		[System.ComponentModel.DataAnnotations.Display(ShortName="S", Name="Einfache Weisungsbefugnis")]
		[System.ComponentModel.Description("Die Weisungsbefugnis beschränkt sich auf Supportaufträge. Alle anderen Auftragsarten sind hier ausgeschlossen. Das Ändern personenbezogener Daten ist gestattet.")]
		SimpleAuthority = 10,
		[System.ComponentModel.DataAnnotations.Display(ShortName="L", Name="Eingeschränkte Weisungsbefugnis")]
		[System.ComponentModel.Description("Hierbei sind alle Auftragsarten gestattet, jedoch nicht solche, die Daten vernichten können (z.B. Löschung und Pseudonymisierung).")]
		LimitedAuthority = 20,
		[System.ComponentModel.DataAnnotations.Display(ShortName="F", Name="Generelle Weisungsbefugnis")]
		[System.ComponentModel.Description("Diese beinhaltet alle Auftragsarten, inkl. der Vernichtung von Daten. Dies ist die höchste Befugnisebene.")]
		FullAuthority = 30
	}

	/// <summary>
	/// None is 0, the activation modes take 1 to 3 in the order no, partial and full, and Delegated
	/// is 4.
	/// </summary>
	public enum LoginMode
	{
		None = 0,
		NoActivation = 1,
		PartialActivation = 2,
		FullActivation = 3,
		Delegated = 4
	}
}
