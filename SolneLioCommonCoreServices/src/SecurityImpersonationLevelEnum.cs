/*
 * Impersonation levels ordered from Anonymous at 0 up to Delegation at 3, each allowing more than
 * the last.
 */
namespace SolneLio.Common.CoreServices {
  public enum SecurityImpersonationLevelEnum : uint {
    Anonymous = 0,
    Identification = 1,
    Impersonation = 2,
    Delegation = 3
  }

}
