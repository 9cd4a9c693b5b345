/*
 * Name formats used when translating account names; the values 7 to 12 are literals, and 11 has no
 * member.
 */
namespace SolneLio.Common.CoreServices {
  public enum TranslateNameFormatEnum : uint {
    Unknown = 0,
    FullyQualifiedDN = Win32API.DS_FQDN_1779_NAME,
    SamCompatible = Win32API.DS_NT4_ACCOUNT_NAME,
    Display = Win32API.DS_DISPLAY_NAME,
    UniqueId = Win32API.DS_UNIQUE_ID_NAME,
    CanonicalName = 7,
    UserPrincipal = 8,
    CanonicalEx = 9,
    ServicePrincipal = 10,
    DnsDomain = 12,
  }
}
