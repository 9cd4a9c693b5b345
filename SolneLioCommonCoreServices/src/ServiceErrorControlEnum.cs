/*
 * How startup treats a failing service, from Ignore through Normal and Severe to Critical.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceErrorControlEnum : uint {
    Ignore = Win32API.SERVICE_ERROR_IGNORE,
    Normal = Win32API.SERVICE_ERROR_NORMAL,
    Severe = Win32API.SERVICE_ERROR_SEVERE,
    Critical = Win32API.SERVICE_ERROR_CRITICAL
  }
}
