namespace SolneLio.Common.CoreServices.ActiveDirectory {
  /// <summary>
  /// The kind of domain at the other end of a trust (the TRUST_TYPE_* codes); plain codes, not bits.
  /// </summary>
  public enum DomainTrustTypeEnum : uint {
    NotDefined = 0,
    Downlevel = 1,
    Uplevel = 2,
    Mit = 3,
    Dce = 4
  }
}
