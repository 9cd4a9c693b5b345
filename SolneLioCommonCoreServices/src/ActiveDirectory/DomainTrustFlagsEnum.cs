using System;

namespace SolneLio.Common.CoreServices.ActiveDirectory {
  /// <summary>
  /// How a trusted domain relates to the domain that was asked (the DS_DOMAIN_* trust flags).
  /// </summary>
  [Flags]
  public enum DomainTrustFlagsEnum : uint {
    NotDefined = 0,
    InForest = 0x1,
    DirectOutbound = 0x2,
    TreeRoot = 0x4,
    Primary = 0x8,
    NativeMode = 0x10,
    DirectInbound = 0x20
  }
}
