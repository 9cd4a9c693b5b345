/*
 * Kinds of object whose security descriptor is handled, numbered 0 to 6.
 */
namespace SolneLio.Common.CoreServices {
  public enum SecurityDescriptorTypeEnum {
    Folder = 0,
    File = 1,
    Share = 2,
    Printer = 3,
    Registry = 4,
    Service = 5,
    Named = 6
  }
}
