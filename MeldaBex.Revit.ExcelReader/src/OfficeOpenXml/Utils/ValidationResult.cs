using System;

namespace OfficeOpenXml.Utils
{
  /// <summary>
  /// Wraps a boolean outcome so callers can assert it was true or false; a failed assertion throws
  /// InvalidOperationException carrying the stored message when one was given.
  /// </summary>
  public class ValidationResult : IValidationResult
  {
    private bool _result;

    private string _errorMessage;

    public ValidationResult(bool result)
      : this(result, (string) null)
    {
    }

    public ValidationResult(bool result, string errorMessage)
    {
      this._result = result;
      this._errorMessage = errorMessage;
    }

    private void Throw()
    {
      if (string.IsNullOrEmpty(this._errorMessage))
        throw new InvalidOperationException();
      throw new InvalidOperationException(this._errorMessage);
    }

    /// <summary>
    /// Throws unless the stored result is true.
    /// </summary>
    void IValidationResult.IsTrue()
    {
      if (this._result)
        return;
      this.Throw();
    }

    /// <summary>
    /// Throws unless the stored result is false.
    /// </summary>
    void IValidationResult.IsFalse()
    {
      if (!this._result)
        return;
      this.Throw();
    }
  }
}
