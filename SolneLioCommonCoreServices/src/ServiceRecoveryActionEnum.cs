/*
 * The action taken after a service fails: none, reboot, restart it, or run a command.
 */
namespace SolneLio.Common.CoreServices {
  public enum ServiceRecoveryActionEnum : uint {
    None = Win32API.SC_ACTION_NONE,
    Reboot = Win32API.SC_ACTION_REBOOT,
    Restart = Win32API.SC_ACTION_RESTART,
    RunCommand = Win32API.SC_ACTION_RUN_COMMAND
  }
}
