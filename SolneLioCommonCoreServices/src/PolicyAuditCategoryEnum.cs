/*
 * Audit policy categories numbered 0 to 8 without gaps, one for each audit area.
 */
namespace SolneLio.Common.CoreServices {
  public enum PolicyAuditCategoryEnum : uint {
    System = 0,
    Logon = 1,
    ObjectAccess = 2,
    PrivilegeUse = 3,
    DetailedTracking = 4,
    PolicyChange = 5,
    AccountManagement = 6,
    DirectoryServiceAccess = 7,
    AccountLogon = 8, 
  }

}
