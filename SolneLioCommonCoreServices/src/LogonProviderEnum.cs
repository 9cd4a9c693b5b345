/*
 * Logon provider choices; Default is zero, and the rest select a provider version.
 */
namespace SolneLio.Common.CoreServices {
  public enum LogonProviderEnum : uint {
    Default = 0,
    WinNT35 = 1,
    WinNT40 = 2,
    WinNT50 = 3
  }
}
