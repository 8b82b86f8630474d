namespace MeldaBex.CommonControls.ValueChecking.Implementations
{
	using Interfaces;

	/// <summary>
	/// Defines the <see cref="EmptyValueChecker" />.
	/// </summary>
	public class EmptyValueChecker : IValueCheck<object>
	{
		#region Properties

		/// <summary>
		/// Gets or sets the CheckMessage.
		/// </summary>
		public string CheckMessage { get; set; }
		#endregion

		/// <summary>
		/// The CheckValue.
		/// </summary>
		/// <param name="val">The val<see cref="object"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		public bool CheckValue(object val)
		{
			// Accepts every value, including null, and never sets a message; use it where a column
			// needs no checking.
			return true;
		}
	}
}
