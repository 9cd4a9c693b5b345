/*
 * Account kinds a security identifier can resolve to; NotDefined is zero and Computer is 9.
 */
namespace SolneLio.Common.CoreServices {
  public enum SecurityIdentifierTypeEnum {
    NotDefined = 0,
    User = 1,
    Group = 2,
    Domain = 3,
    Alias = 4,
    WellKnownGroup = 5,
    DeletedAccount = 6,
    Invalid = 7,   
    Unknown = 8,
    Computer = 9   
  }

}
