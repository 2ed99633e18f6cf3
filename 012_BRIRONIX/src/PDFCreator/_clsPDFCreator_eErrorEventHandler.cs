/*
 * Parameterless delegate for a COM class's error event, marked so the CLR treats it as an
 * equivalent embedded interop type.
 */
namespace PDFCreator
{
  using System.Runtime.InteropServices;

  [TypeIdentifier("ba8e3a92-885d-4f71-ab5a-abba3836de07", "PDFCreator.__clsPDFCreator_eErrorEventHandler")]
  public delegate void __clsPDFCreator_eErrorEventHandler();
}
