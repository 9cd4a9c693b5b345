namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// The security descriptor of one object: its owner, group, DACL and SACL.
  /// </summary>
  public class CSecurityDescriptor {
  }
}
