/*
 * Lists three curve shapes: linear, logarithmic and power.
 */
namespace MeldaBex.Utilities.Regression
{
  public enum RegressionType
  {
    Linear,
    Logarithmic,
    Power
  }
}
