namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// Which well-known group a group is, with the numbers Windows gives these SIDs
  /// (WELL_KNOWN_SID_TYPE). Plain codes, not bits; NotDefined means not a well-known group.
  /// </summary>
  public enum WellKnownGroupTypeEnum : uint {
    NotDefined = 0,
    World = 1,
    CreatorOwner = 3,
    CreatorGroup = 4,
    Dialup = 8,
    Network = 9,
    Batch = 10,
    Interactive = 11,
    Service = 12,
    Anonymous = 13,
    AuthenticatedUser = 17,
    TerminalServer = 19,
    RemoteLogon = 20,
    LocalSystem = 22,
    LocalService = 23,
    NetworkService = 24
  }
}
