/*
 * Whole-printer commands: pause, resume, purge queued jobs, or set status; these are not
 * combinable flags.
 */
namespace SolneLio.Common.CoreServices {
    public enum PrinterControlEnum : uint {
    Pause = Win32API.PRINTER_CONTROL_PAUSE,
     Resume = Win32API.PRINTER_CONTROL_RESUME,
     Purge = Win32API.PRINTER_CONTROL_PURGE, 
     SetStatus = Win32API.PRINTER_CONTROL_SET_STATUS
  }
}
