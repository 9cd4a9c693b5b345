/*
 * Error-mode flags for the Win32 error-mode call; Default, zero, sets none, and the other members
 * combine with |.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum APIErrorModeEnum : uint {
    Default = 0,
    FailCriticalErrors = Win32API.SEM_FAILCRITICALERRORS,
    NoAlignmentFaultException = Win32API.SEM_NOALIGNMENTFAULTEXCEPT,
    NoGPFaultErrorBox = Win32API.SEM_NOGPFAULTERRORBOX,
    NoOpenFileErrorBox = Win32API.SEM_NOOPENFILEERRORBOX,
  };

}
