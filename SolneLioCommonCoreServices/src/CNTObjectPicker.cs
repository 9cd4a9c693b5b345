/*
 * Holds unmanaged pointers to a browser and a loaded library module.
 */
namespace SolneLio.Common.CoreServices {
  public class CNTObjectPicker {
    protected unsafe void *hBrowser;

    protected unsafe HINSTANCE__ *hNetUiDll;
  }

}
