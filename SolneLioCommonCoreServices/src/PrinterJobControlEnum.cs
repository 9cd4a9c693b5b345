/*
 * Commands for a single print job, such as pause, cancel or restart, declared without Flags as
 * single commands.
 */
namespace SolneLio.Common.CoreServices {
  public enum PrinterJobControlEnum : uint {
    Pause = Win32API.JOB_CONTROL_PAUSE,
    Resume = Win32API.JOB_CONTROL_RESUME,
    Cancel = Win32API.JOB_CONTROL_CANCEL,
    Delete = Win32API.JOB_CONTROL_DELETE,
    SentToPrinter = Win32API.JOB_CONTROL_SENT_TO_PRINTER,
    LastPageEjected = Win32API.JOB_CONTROL_LAST_PAGE_EJECTED,
    Restart = Win32API.JOB_CONTROL_RESTART
  }
}
