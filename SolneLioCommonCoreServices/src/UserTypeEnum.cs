/*
 * Where a user account comes from: local, domain, or zero for Unknown.
 */
namespace SolneLio.Common.CoreServices {
  public enum UserTypeEnum : uint { 
    Unknown = 0,
    Local = 1, 
    Domain = 2 
  }
}
