/*
 * Group kinds; WellKnown is 3 even though it is listed after DomainLocal, which is 4.
 */
namespace SolneLio.Common.CoreServices
{
  public enum GroupTypeEnum : uint
  {
    Unknown = 0,
    Local = 1,
    Domain = 2,
    DomainLocal = 4,
    WellKnown = 3,
  }
}
