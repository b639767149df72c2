/*
 * Data-contract entity for a user account, with login data, failure and lock counters, an active
 * period, an admin flag and child lists for configuration, message registrations, external
 * providers and Mandant access. Some members are unmapped and carry no DataMember, so they are
 * neither stored nor serialized. ImportName and ImportCategory return fixed strings, IsAdmin holds
 * an in-memory flag, and the last property is computed from Username.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class User : CommonEntityBase, ISupportsEnhancedProperties, IImportable
{
    /// <summary>
    /// All four lists start empty for new objects, while deserialized objects take their lists from
    /// the stream.
    /// </summary>
    public User()
    {
        Config = new List<Config>();
        MessageReg = new List<UserMessageReg>();
        ExternalProviders = new List<ExternalProviders>();
        MandantAccess = new List<MandantAccess>();
    }

    [NotMapped()]
    public string ImportName { get { return "Benutzer"; } }

    [NotMapped()]
    public string ImportCategory { get { return "Personen"; } }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public string Username { get; set; }
    [DataMember]
    public string UserSec { get; set; }
    [DataMember]
    public string UserSecSalt { get; set; }
    [DataMember]
    public DateTime CreateDate { get; set; }
    [DataMember]
    public int FaildPasswordAttempCount { get; set; }
    [DataMember]
    public DateTime? LastLoginDate { get; set; }
    [DataMember]
    public DateTime? LastPasswordChangeDate { get; set; }
    [DataMember]
    public int LockReason { get; set; }
    [DataMember]
    public Guid? ExternalUserID { get; set; }
    [DataMember]
    public ZeitraumType ActiveTimespan { get; set; }
    [DataMember]
    public string ActiveDirectorySID { get; set; }
    [DataMember]
    public bool IsGlobalAdmin { get; set; }
    [DataMember]
    public string Kürzel { get; set; }
    [DataMember]
    public int PasswordMode { get; set; }
    [DataMember]
    public int PrivacyPermissionLevel { get; set; }
    [DataMember]
    public string LicenceInfo { get; set; }
    [DataMember]
    public string Eigenschaften { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual DeBeVUsers DeBeVUser { get; set; }
    [DataMember]
    public virtual List<Config> Config { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual PersonenBase Person { get; set; }
    [DataMember]
    public virtual List<UserMessageReg> MessageReg { get; set; }
    [DataMember]
    public virtual List<ExternalProviders> ExternalProviders { get; set; }
    [DataMember]
    public virtual List<MandantAccess> MandantAccess { get; set; }

    /// <summary>
    /// Backing field for IsAdmin, which is not mapped, so a freshly loaded User reads false until
    /// code sets it.
    /// </summary>
    private bool _isAdmin;

    [NotMapped()]
    public bool IsAdmin { get => _isAdmin; set => _isAdmin = value; }

    [NotMapped()]
    public bool IsSeltaniaSupport
    {
        // Lower-cases Username and compares it to a fixed lower-case account name, so any casing
        // of that name matches. Username must be non-null whenever this is read.
        get
        {
            return Username.ToLower() == "seltaniasupport";
        }
        // The setter is private and empty, so the value is only ever derived and never assigned.
        private set
        {
        }
    }
}
