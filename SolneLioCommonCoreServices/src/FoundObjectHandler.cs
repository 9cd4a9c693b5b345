/*
 * Callback for each found object; the ref Cancel parameter lets the handler signal back to the
 * caller.
 */
namespace SolneLio.Common.CoreServices {
  public delegate void FoundObjectHandler(object pObject, ref bool Cancel);
  
}
