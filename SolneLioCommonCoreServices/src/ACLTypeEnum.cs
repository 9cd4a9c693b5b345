/*
 * Selects which access control list is meant: discretionary or system.
 */
namespace SolneLio.Common.CoreServices {
  public enum ACLTypeEnum {
    DACL = 0,
    SACL = 1,
  }
}
