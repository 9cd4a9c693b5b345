/*
 * Names the ACE type codes read from an ACE header, covering allow, deny, audit and alarm entries
 * with their callback and object variants.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum  ACETypeEnum : uint {
    AccessAllowedAce = Win32API.ACCESS_ALLOWED_ACE_TYPE,
    AccessDeniedAce = Win32API.ACCESS_DENIED_ACE_TYPE,
    AccessAllowedCallbackAce = Win32API.ACCESS_ALLOWED_CALLBACK_ACE_TYPE,
    AccessDeniedCallbackAce = Win32API.ACCESS_DENIED_CALLBACK_ACE_TYPE,
    AccessAllowedObjectAce = Win32API.ACCESS_ALLOWED_OBJECT_ACE_TYPE,
    AccessDeniedObjectAce = Win32API.ACCESS_DENIED_OBJECT_ACE_TYPE,
    /// <summary>
    /// These two object-callback codes are written as the literals 11 and 12 instead of being taken
    /// from Win32API, so they do not follow changes there.
    /// </summary>
    AccessAllowedCallbackObjectAce = 11,
    AccessDeniedCallbackObjectAce = 12,
    /// <summary>
    /// The System members describe audit or alarm entries for a SACL, unlike the access entries
    /// above, which sit in a DACL.
    /// </summary>
    SystemAlarmAce = Win32API.SYSTEM_ALARM_ACE_TYPE,   
    SystemAuditAce = Win32API.SYSTEM_AUDIT_ACE_TYPE,
    SystemAlarmCallbackAce = Win32API.SYSTEM_ALARM_CALLBACK_ACE_TYPE,
    SystemAuditCallbackAce = Win32API.SYSTEM_AUDIT_CALLBACK_ACE_TYPE,
    SystemAlarmObjectAce = Win32API.SYSTEM_ALARM_OBJECT_ACE_TYPE,
    SystemAuditObjectAce = Win32API.SYSTEM_AUDIT_OBJECT_ACE_TYPE,
    SystemAlarmCallbackObjectAce = Win32API.SYSTEM_ALARM_CALLBACK_OBJECT_ACE_TYPE,
    SystemAuditCallbackObjectAce = Win32API.SYSTEM_AUDIT_CALLBACK_OBJECT_ACE_TYPE,    
    NotDefined = 0,
  }

}
