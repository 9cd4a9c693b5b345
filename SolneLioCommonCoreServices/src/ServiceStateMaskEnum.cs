/*
 * Filters listed services by state; All is 0x1 | 0x2 = 0x3.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceStateMaskEnum : uint {
    Active = 0x00000001,
    Inactive = 0x00000002,
    All = ServiceStateMaskEnum.Active | ServiceStateMaskEnum.Inactive
  }
}
