/*
 * Reads metadata of the process's entry assembly. Each string property looks up one assembly-level
 * attribute through GetAttrib and returns one of its fields, or null when that attribute is
 * absent. Version and AssemblyName read the entry assembly's name instead of an attribute.
 * DirectoryPath uses the assembly that contains this class. Nothing is cached, so every read
 * reflects again.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Raldero.Infrastructure.SystemUtils
{
    public class ApplicationInfo
    {
        public ApplicationInfo()
        {
            
        }

        private T GetAttrib<T>()
        {
            // GetCustomAttributes returns object[]. OfType filters it to T, and FirstOrDefault
            // yields null for an attribute type that is not declared, which each caller turns into
            // a null string through ?.
            return (T)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();
        }

        public string Description
        {
            get
            {
                AssemblyDescriptionAttribute attribute = GetAttrib<AssemblyDescriptionAttribute>();
                return attribute?.Description;
            }
        }

        public string CompanyName
        {
            get
            {
                AssemblyCompanyAttribute attribute = GetAttrib<AssemblyCompanyAttribute>();
                return attribute?.Company;
            }
        }

        public string Title
        {
            get
            {
                AssemblyTitleAttribute attribute = GetAttrib<AssemblyTitleAttribute>();
                return attribute?.Title;
            }
        }

        public string Copyright
        {
            get
            {
                AssemblyCopyrightAttribute attribute = GetAttrib<AssemblyCopyrightAttribute>();
                return attribute?.Copyright;
            }
        }

        public string Trademark
        {
            get
            {
                AssemblyTrademarkAttribute attribute = GetAttrib<AssemblyTrademarkAttribute>();
                return attribute?.Trademark;
            }
        }

        public string ProductName
        {
            get
            {
                AssemblyProductAttribute attribute = GetAttrib<AssemblyProductAttribute>();
                return attribute?.Product;
            }
        }

        public Version Version
        {
            get
            {
                // This comes from the assembly name, set by AssemblyVersion, not from the file
                // version or the informational version below.
                return Assembly.GetEntryAssembly().GetName().Version;
            }
        }

        public string InformationalVersion
        {
            get
            {
                AssemblyInformationalVersionAttribute attribute = GetAttrib<AssemblyInformationalVersionAttribute>();
                return attribute?.InformationalVersion;
            }
        }

        public string AssemblyName
        {
            get
            {
                return Assembly.GetEntryAssembly().FullName;
            }
        }

        public string DirectoryPath
        {
            get
            {
                // GetExecutingAssembly is the assembly holding this class, so if it is loaded from
                // another folder this path can differ from the entry assembly's folder.
                return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }
    }
}
