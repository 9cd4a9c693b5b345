/*
 * Names the ACE header flag bits so inheritance and audit flags can be combined with | and tested
 * with &.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ACEFlagsEnum : uint {
    ContainerInheritAce  = Win32API.CONTAINER_INHERIT_ACE,
    FailedAccessAceFlag  = Win32API.FAILED_ACCESS_ACE_FLAG,
    InheritedAce  = Win32API.INHERITED_ACE,
    InheritOnlyAce = Win32API.INHERIT_ONLY_ACE,
    NoPropagateInheritAce = Win32API.NO_PROPAGATE_INHERIT_ACE,
    ObjectInheritAce = Win32API.OBJECT_INHERIT_ACE,
    SuccessfulAccessAceFlag  = Win32API.SUCCESSFUL_ACCESS_ACE_FLAG,
    /// <summary>
    /// NotDefined means no flag is set.
    /// </summary>
    NotDefined = 0,
  }
}
