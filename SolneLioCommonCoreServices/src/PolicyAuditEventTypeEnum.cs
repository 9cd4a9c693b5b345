/*
 * Audit settings for a category: unchanged, audit success, audit failure, or none; success and
 * failure may be combined.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum PolicyAuditEventTypeEnum : uint {
    Unchanged = Win32API.POLICY_AUDIT_EVENT_UNCHANGED,
    Success = Win32API.POLICY_AUDIT_EVENT_SUCCESS,
    Failure = Win32API.POLICY_AUDIT_EVENT_FAILURE,
    None = Win32API.POLICY_AUDIT_EVENT_NONE 
  }

}
