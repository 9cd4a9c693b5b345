using System;


namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// Downlevel filters for the object picker. Every member carries the high bit 0x80000000, which
  /// marks the value as downlevel; OR-ing members keeps it once, e.g. Users|LocalGroups =
  /// 0x80000003. Keep these apart from the uplevel filter values.
  /// </summary>
  [Flags]
  public enum OpenADUserBrowserDownlevelFilterEnum : uint {
    LocalGroups = 0x80000002,
    Users = 0x80000001,
    GlobalGroups = 0x80000004,
    Computers = 0x80000008,
    World = 0x80000010,
    AuthenticatedUser = 0x80000020,
    Anonymous = 0x80000040,
    Batch = 0x80000080,
    CreatorOwner = 0x80000100,
    CreatorGroup = 0x80000200,
    Dialup = 0x80000400,
    Interactive = 0x80000800,
    Network = 0x80001000,
    Service = 0x80002000,
    System = 0x80004000,
    BuiltinGroups = 0x80008000,
    TerminalServer = 0x80010000,
    AllWellKnownSids = 0x80020000,
    LocalService = 0x80040000,
    NetworkService = 0x80080000,
    RemoteLogon = 0x80100000,
  }
  
  /// <summary>
  /// Uplevel filters for directory object types; all bits lie in the low word and the high bit
  /// stays clear. OR several to show more types.
  /// </summary>
  [Flags]
  public enum OpenADUserBrowserFilterEnum : uint {
    Users = 0x00000002, //  User objects
    BuiltinGroups = 0x00000004, //  Builtin group objects
    WellKnownPrincipals = 0x00000008, //  Well-Known Principal objectsd
    UniversalGroupsDL = 0x00000010, //  Universal groups - which are distribution list groups
    UniversalGroupsSE = 0x00000020, //  Universal groups - which are security groups that are mail-enabled
    GlobalGroupsDL = 0x00000040, //  Global groups - which are distribution list groups
    GlobalGroupsSE = 0x00000080, //  Global groups - which are security groups that also are mail-enabled
    DomainLocalGroupsDL = 0x00000100, //  Domain-local groups - which are distribution list groups
    DomainLocalGroupsSE = 0x00000200, //  Domain-local groups - which are security groups that also are mail-enabled
    Contacts = 0x00000400, //  Contact objects
    Computers = 0x00000800, //  Computer objects
    IncludeAdvancedView = 0x00000001, //  This is not actually an object type – it filters out certain auxiliary Active Directory objects that are visible only in "Advanced" view
  }

  /// <summary>
  /// Options that apply to the whole picker dialog rather than to one scope.
  /// </summary>
  [Flags]
  public enum OpenADUserBrowserFlagEum : uint {
    MultiSelect = 0x00000001, //  Causes dlls to allow multiple selection
    /// <summary>
    /// Skips checking whether the target computer is a domain controller.
    /// </summary>
    SkipTargetComputerDCCheck = 0x00000002,
  }
  
  /// <summary>
  /// Options for a single scope entry; provider bits may be combined, and each scope carries its
  /// own set.
  /// </summary>
  [Flags]
  public enum OpenADUserBrowserScopeFlagEnum : uint {
    StartingScope = 0x00000001, //  Scope start at the Targeted Computer, or if None, the logon domain.
    WantProviderWINNT = 0x00000002, //  Include WINNT provider.
    WantProviderLDAP = 0x00000004, //  Include LDAP provider
    WantProviderGC = 0x00000008, //  Include Global Catalog provider
    WantSidPath = 0x00000010, //  Include SID path. 
    WantDownlevelBuiltinPath = 0x00000020, //  If domain-targeted, include builtin path. 
    DefaultFilterUsers = 0x00000040, //  FLag to include users in results.
    DefaultFilterGroups = 0x00000080, //  FLag to include groups in results.
    DefaultFilterComputers = 0x00000100, //  FLag to include computers in results.
    DefaultFilterContacts = 0x00000200, //  FLag to include contacts in results.
  }
  
   /// <summary>
   /// Scope kinds, combinable into one mask. GlobalCatalog (0x10) is listed last but falls between
   /// EnterpriseDomain (0x08) and ExternalUplevelDomain (0x20), so the bits run without a gap.
   /// </summary>
   [Flags]
  public enum OpenADUserBrowserScopeTypeEnum : uint {
    TargetComputer              = 0x00000001, //  The computer specified by the target computer name exists.
    UplevelJoinedDomain         = 0x00000002, //  The computer specified by the target computer name is joined to an Active Directory domain.
    DownlevelJoinedDomain       = 0x00000004, //  The computer specified by the target computer name is joined to a downlevel Windows Server 2003 domain.
    EnterpriseDomain            = 0x00000008, //  The domain in which the target computer is a member is part of an enterprise.
    ExternalUplevelDomain       = 0x00000020, //  The account domain of the target computer is a trusted uplevel domain for the domain in which the target computer is a member; that is, the domain is NOT part of the computer account’s enterprise
    ExternalDownlevelDomain     = 0x00000040, //  The account domain of the target computer is a trusted downlevel domain for the domain in which the target computer is a member AND the target computer is joined to a downlevel Windows Server 2003 domain.
    Workgroup                   = 0x00000080, //  The target computer is joined to a downlevel Windows Server 2003 workgroup.
    UplevelScope                = 0x00000100, //  The dialog box is scoped to display the uplevel domain information. 
    UserEnteredDownlevelScope   = 0x00000200, //  The user will be presented a downlevel domain path.
    GlobalCatalog               = 0x00000010,
  }
}
