/*
 * Validates a value by passing its text form to MyUnit.ConvertToApiFromVisibleStringValue for the
 * document and unit type given to the constructor, and returns the validState flag that this call
 * fills by ref. CheckMessage is cleared on each call and then holds the exception text or a
 * failure reason.
 */
namespace MeldaBex.CommonControls.ValueChecking.Implementations
{
	using MeldaBex.Revit.UnitUtilities;
	using Autodesk.Revit.DB;
	using Interfaces;

	/// <summary>
	/// Defines the <see cref="ApiValueChecker" />.
	/// </summary>
	public class ApiValueChecker : IValueCheck<object>
	{
		private Document _doc;
		private string _checkMessage;

		public string CheckMessage { get => _checkMessage; set => _checkMessage = value; }

		private UnitType _ut = UnitType.UT_Undefined;

		public ApiValueChecker(Document doc, UnitType ut)
		{
			_doc = doc;
			_ut = ut;
		}

		/// <summary>
		/// The CheckValue.
		/// </summary>
		/// <param name="val">The val<see cref="object"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		public bool CheckValue(object val)
		{
			CheckMessage = string.Empty;
			// Stays false if val is null or the unit type is invalid, since the conversion is then
			// skipped.
			var validState = false;
			try
			{
				if (val != null)
				{
					if (MyUnit.IsValidUnitType(_ut))
					{
						MyUnit.ConvertToApiFromVisibleStringValue(val.ToString(), _doc, _ut, ref validState);
					}
				}
			}
			catch (System.Exception exce)
			{
				this.CheckMessage = exce.ToString();
				return false;
			}

			if (!validState && MyUnit.IsValidUnitType(_ut))
			{
				this.CheckMessage = string.Format("Value is not valid {0}", LabelUtils.GetLabelFor(_ut));
			}
			else if (!validState)
			{
				this.CheckMessage = "Value could not be converted";
			}

			return validState;
		}
	}
}
