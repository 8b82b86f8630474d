/*
 * Two outcomes of a validation, with Success as the default value 0.
 */
namespace MeldaBex.Utilities.XMLUtils
{
  public enum ValidationResult
  {
    Success,
    Failed
  }
}
