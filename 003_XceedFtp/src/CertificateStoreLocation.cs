/*
 * Lists certificate store locations as consecutive values from 0 through 8. The Obsolete attribute
 * has its error argument set to true, so any use of this type fails to compile.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.Ftp
{
  [Obsolete( "The CertificateStore class is obsolete. Use the X509Store class from the .NET Framework instead.", true )]
    public enum CertificateStoreLocation
  {
    CurrentService = 0x00,
    CurrentUser = 0x01,
    CurrentUserGroupPolicy = 0x02,
    LocalMachine = 0x03,
    LocalMachineEnterprise = 0x04,
    LocalMachineGroupPolicy = 0x05,
    Services = 0x06,
    Unknown = 0x07,
    Users = 0x08
  }
}
