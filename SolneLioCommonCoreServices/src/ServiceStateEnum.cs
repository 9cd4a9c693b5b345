/*
 * Current state of a service; the Pending members are transitions between Stopped, Running and
 * Paused, and NotDefined, zero, means no state was reported.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceStateEnum : uint {
    NotDefined = 0,
    Stopped = Win32API.SERVICE_STOPPED,
    StartPending = Win32API.SERVICE_START_PENDING,
    StopPending = Win32API.SERVICE_STOP_PENDING,
    Running = Win32API.SERVICE_RUNNING,
    ContinuePending = Win32API.SERVICE_CONTINUE_PENDING,
    PausePending = Win32API.SERVICE_PAUSE_PENDING,
    Paused = Win32API.SERVICE_PAUSED    
  }
}
