/*
 * Control bits of a security descriptor: which parts are present or defaulted, the inheritance and
 * protection state of each list, and the self-relative layout.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum SecurityDescriptorControlEnum : uint {
    OwnerDefaulted = Win32API.SE_OWNER_DEFAULTED,
    GroupDefaulted = Win32API.SE_GROUP_DEFAULTED,
    DACL_Present = Win32API.SE_DACL_PRESENT,
    DACL_Defaulted = Win32API.SE_DACL_DEFAULTED,
    SACL_Present = Win32API.SE_SACL_PRESENT,
    SACL_Defaulted = Win32API.SE_SACL_DEFAULTED,
    DACL_AutoInheritRequested = Win32API.SE_DACL_AUTO_INHERIT_REQ,
    SACL_AutoInheritRequested = Win32API.SE_SACL_AUTO_INHERIT_REQ,   
    DACL_AutoInherited = Win32API.SE_DACL_AUTO_INHERITED,
    SACL_AutoInherited = Win32API.SE_SACL_AUTO_INHERITED,
    /// <summary>
    /// A Protected list does not take entries inherited from parent objects.
    /// </summary>
    DACL_Protected = Win32API.SE_DACL_PROTECTED,
    SACL_Protected = Win32API.SE_SACL_PROTECTED,
    ResourceManagedControlValid = Win32API.SE_RM_CONTROL_VALID,
    /// <summary>
    /// SelfRelative means the descriptor is stored as one contiguous block.
    /// </summary>
    SelfRelative = Win32API.SE_SELF_RELATIVE
  }
}
