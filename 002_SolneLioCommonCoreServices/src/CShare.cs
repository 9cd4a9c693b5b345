namespace SolneLio.Common.CoreServices {
  /// <summary>
  /// One share on a computer.
  /// </summary>
  public class CShare {
  }
}
