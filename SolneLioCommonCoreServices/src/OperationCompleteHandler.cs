/*
 * Parameterless callback, with no result, for signalling the end of an operation.
 */
namespace SolneLio.Common.CoreServices {
  public delegate void OperationCompleteHandler();
}
