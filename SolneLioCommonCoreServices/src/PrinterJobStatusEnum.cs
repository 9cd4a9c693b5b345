/*
 * Status bits of a print job; several may be set at once, so test each bit with & instead of
 * comparing with ==.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum PrinterJobStatusEnum : uint {
    Paused = Win32API.JOB_STATUS_PAUSED,
    Error = Win32API.JOB_STATUS_ERROR,
    Deleting = Win32API.JOB_STATUS_DELETING,
    Spooling = Win32API.JOB_STATUS_SPOOLING,
    Printing = Win32API.JOB_STATUS_PRINTING,
    Offline = Win32API.JOB_STATUS_OFFLINE,
    PaperOut = Win32API.JOB_STATUS_PAPEROUT,
    Printed = Win32API.JOB_STATUS_PRINTED,
    Deleted = Win32API.JOB_STATUS_DELETED,
    /// <summary>
    /// BlockedDevQueryPrint marks a job held back by the printer's device query check.
    /// </summary>
    BlockedDevQueryPrint = Win32API.JOB_STATUS_BLOCKED_DEVQ,
    UserIntervention = Win32API.JOB_STATUS_USER_INTERVENTION,
    Complete = Win32API.JOB_STATUS_COMPLETE,
    Restart = Win32API.JOB_STATUS_RESTART
  }
}
