/*
 * Account-kind bits written as literals, combined with | to choose which account types are listed.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum AccountFilterEnum : uint {
    TempDuplicateAccount = 0x00000001,
    NormalAccount = 0x00000002,
    InterDomainTrustAccount = 0x00000008,
    WorkstationTrustAccount = 0x00000010,
    ServerTrustAccount = 0x00000020,
  }
}
