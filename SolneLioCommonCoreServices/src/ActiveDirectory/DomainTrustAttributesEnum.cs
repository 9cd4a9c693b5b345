using System;

namespace SolneLio.Common.CoreServices.ActiveDirectory {
  /// <summary>
  /// The properties of a trust (the TRUST_ATTRIBUTE_* bits).
  /// </summary>
  [Flags]
  public enum DomainTrustAttributesEnum : uint {
    NotDefined = 0,
    NonTransitive = 0x1,
    UplevelOnly = 0x2,
    QuarantinedDomain = 0x4,
    ForestTransitive = 0x8,
    CrossOrganization = 0x10,
    WithinForest = 0x20,
    TreatAsExternal = 0x40
  }
}
