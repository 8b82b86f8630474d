namespace MeldaBex.CommonControls.ValueChecking.Implementations
{
	using Interfaces;

	/// <summary>
	/// Defines the <see cref="IntegerValueChecker" />.
	/// </summary>
	public class IntegerValueChecker : IValueCheck<object>
	{
		#region Properties

		/// <summary>
		/// Gets or sets the CheckMessage.
		/// </summary>
		private string _checkMessage;

		/// <summary>
		/// Gets or sets the CheckMessage.
		/// </summary>
		public string CheckMessage { get => _checkMessage; set => _checkMessage = value; }
		#endregion

		/// <summary>
		/// The CheckValue.
		/// </summary>
		/// <param name="val">The val<see cref="object"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		public bool CheckValue(object val)
		{
			// The message is cleared first so a pass leaves no text from an earlier failed check
			// on this instance.
			CheckMessage = string.Empty;
			try
			{
				if (val != null)
				{
					var valNotNull = val.ToString();
					var int_value = 0;
					// Parsing uses the current culture and rejects decimals and values outside the
					// Int32 range, so "2.5" or "3000000000" fail.
					if (int.TryParse(valNotNull, out int_value))
					{
						return true;
					}
				}
			}
			catch
			{
			}
			// Null input and any exception both end here with the same message.
			_checkMessage = "Value is not a number";
			return false;
		}
	}
}
