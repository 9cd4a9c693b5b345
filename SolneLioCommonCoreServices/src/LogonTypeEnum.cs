/*
 * Logon kinds numbered to match the Win32 logon types; the value 6 has no member.
 */
namespace SolneLio.Common.CoreServices {
  public enum LogonTypeEnum : uint {
    Interactive = 2,
    Network = 3,
    Batch = 4,
    Service = 5,
    Unlock = 7,
    NetworkClearText = 8,
    NewCredentials = 9
  }
}
