/*
 * Two outcomes of a read, with Success as the default value 0.
 */
namespace MeldaBex.Utilities.XMLUtils
{
  public enum ReadResult
  {
    Success,
    Failed
  }
}
