using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;

namespace Raldero.Components.SystemUtils
{
	/// <summary>
	/// Callers on non-Windows targets get platform-compatibility analyzer warnings.
	/// </summary>
	[SupportedOSPlatform("windows")]
    public class ApplicationInfo
    {
        public ApplicationInfo()
        {
           
        }
        private T GetAttrib<T>()
        {
            // Reads the entry assembly, not the one containing this class, so the values describe
            // the running application. It yields null when the attribute is absent.
            // GetEntryAssembly can itself be null when managed code is hosted from unmanaged code.
            return Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();
        }

		/// <summary>
		/// Ermittelt die Beschreibung für die Anwendung.
		/// </summary>
		/// <returns>
		/// Eine Zeichenfolge, welche die Beschreibung für die Anwendung angibt.
		/// </returns>
		public string Description
		{
			get
			{
				// This and the other attribute-based properties return null when the entry
				// assembly carries no such attribute.
				AssemblyDescriptionAttribute attrib = GetAttrib<AssemblyDescriptionAttribute>();
				return attrib?.Description;
			}
        }

		/// <summary>
		/// Ermittelt den Namen des Unternehmens, das die Anwendung entwickelt hat.
		/// </summary>
		/// <returns>
		/// Eine Zeichenfolge, welche den Namen des Unternehmens angibt.
		/// </returns>
		public string CompanyName
		{
			get
			{
				AssemblyCompanyAttribute attrib = GetAttrib<AssemblyCompanyAttribute>();
				return attrib?.Company;
			}
        }

		/// <summary>
		/// Ermittelt die Titelinformationen für die Anwendung.
		/// </summary>
		/// <returns>
		/// Die Titelinformationen für die angegebene Anwendung.
		/// </returns>
		public string Title
		{
			get
			{
				AssemblyTitleAttribute attrib = GetAttrib<AssemblyTitleAttribute>();
				return attrib?.Title;
			}
        }

		/// <summary>
		/// Ermittelt die Urheberrechtsbenachrichtigung für die Anwendung.
		/// </summary>
		/// <returns>
		/// Die Urheberrechtsbenachrichtigung für die Anwendung.
		/// </returns>
		public string Copyright
		{
			get
			{
				AssemblyCopyrightAttribute attrib = GetAttrib<AssemblyCopyrightAttribute>();
				return attrib?.Copyright;
			}
        }

		/// <summary>
		/// Ermittelt die Markenzeicheninformationen für die Anwendung.
		/// </summary>
		/// <returns>
		/// Die Markenzeicheninformationen für die Anwendung.
		/// </returns>
		public string Trademark
		{
			get
			{
				AssemblyTrademarkAttribute attrib = GetAttrib<AssemblyTrademarkAttribute>();
				return attrib?.Trademark;
			}
        }
		/// <summary>
		/// Ruft einen Wert ab, der den Produktnamen des Assemblys angibt.
		/// </summary>
		/// <returns>
		/// Eine Zeichenfolge, welche den Produktnamen enthält.
		/// Gibt null zurück, wenn der Produktname nicht mit der Einstiegsassembly verknüpft ist.
		/// </returns>
		public string ProductName
		{
			get
			{
				AssemblyProductAttribute attrib = GetAttrib<AssemblyProductAttribute>();
				return attrib?.Product;
			}
        }
		/// <summary>
		/// Gibt die Versionsnummer der Anwendung zurück.
		/// </summary>
		/// <returns>
		/// Die Versionsnummer der Anwendung.
		/// </returns>
		public System.Version Version
		{
			get
			{
				// This is the AssemblyVersion from the assembly name. It can differ from
				// InformationalVersion and from the file version.
				return Assembly.GetEntryAssembly().GetName().Version;
			}
        }

		/// <summary>
		/// Ruft die optionalen Informationen zur Version ab, die vom Entwickler angegeben wurden.
		/// </summary>
		/// <returns>
		/// Eine Zeichenfolge, welche die zusätzlichen Informationen zur Version enthält.
		/// Gibt null zurück, wenn die zusätzlichen Informationen nicht mit der Einstiegsassembly verknüpft sind.
		/// </returns>
		public string InformationalVersion
		{
			get
			{
				AssemblyInformationalVersionAttribute attrib = GetAttrib<AssemblyInformationalVersionAttribute>();
				return attrib?.InformationalVersion;
			}
        }

		/// <summary>
		/// Ruft den Anzeigenamen der aktuellen Anwendungsdomäne ab.
		/// </summary>
		/// <returns>
		/// Der Anzeigename der aktuellen Anwendungsdomäne.
		/// </returns>
		public string AssemblyName
		{
			get
			{
				// The name comes from the app domain, not from assembly attributes, so it need not
				// match Title or ProductName.
				return AppDomain.CurrentDomain.FriendlyName;
			}
        }

		public string DirectoryPath
		{
			get
			{
				// This is the base directory the runtime probes for assemblies, independent of the
				// current working directory.
				return AppDomain.CurrentDomain.BaseDirectory;
			}
		}
	}
}
