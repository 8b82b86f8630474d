/*
 * Converts a value holding an API number into the display string for the document's unit type via
 * MyUnit. Any failure yields the string "0".
 */
namespace MeldaBex.CommonControls.ValueConverter.Implementations
{
	using System;
	using MeldaBex.CommonControls.ValueConverter.Interfaces;
	using MeldaBex.Revit.UnitUtilities;
	using Autodesk.Revit.DB;

	public class FromApiValueConverter : IValueConverter<Object, Object>
	{
		private Document _doc;
		private UnitType _ut = UnitType.UT_Undefined;

		public FromApiValueConverter(Document doc, UnitType ut)
		{
			_doc = doc;
			_ut = ut;
		}

		public Object Convert(Object val)
		{
			try
			{
				if (val != null)
				{
					if (double.TryParse(val.ToString(), out var double_value))
					{
						if (MyUnit.IsValidUnitType(_ut))
						{
							var validState = false;
							var display_string = MyUnit.ConvertFromApiToVisibleStringValue(double_value, _doc, _ut, ref validState);
							if (validState)
							{
								return display_string;
							}
						}
					}
				}
			}
			catch
			{
			}
			// Reached for null, non-numeric text, an invalid unit type, a false validState or a
			// thrown exception.
			return "0";
		}
	}
}
