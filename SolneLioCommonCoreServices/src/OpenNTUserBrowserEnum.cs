using System;

namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// Option bits combined into one mask; listed out of numeric order, with 0x200 through 0x800
  /// unused.
  /// </summary>
  [Flags]
  public enum OpenNTUserBrowserEnum : uint {
    Groups = 0x00000002, //NT Groups
    Aliases = 0x00000001, //NT Aliases
    Users = 0x00000008, // NT Users
    UserButtons = 0x00000004,
    Everyone = 0x00000040, //everyone
    CreatorOwner = 0x00000080, //creator/owner
    NoLocalDomain = 0x00000100, //no local domain
    SingleSelection = 0x00001000, //single select
    Network = 0x00000010, // Network
    Interactive = 0x00000020, //Interactive
    System = 0x00010000 // System  
  } 

}
