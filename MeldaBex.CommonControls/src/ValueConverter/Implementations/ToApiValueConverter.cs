/*
 * Converts a displayed value into a Revit internal API value. The input's ToString text is parsed
 * by MyUnit for the document and unit type fixed at construction, and the result is returned only
 * when MyUnit marks it valid.
 */
namespace MeldaBex.CommonControls.ValueConverter.Implementations
{
	using System;
	using MeldaBex.CommonControls.ValueConverter.Interfaces;
	using MeldaBex.Revit.UnitUtilities;
	using Autodesk.Revit.DB;

	public class ToApiValueConverter : IValueConverter<Object, Object>
	{
		private Document _doc;
		private UnitType _ut = UnitType.UT_Undefined;

		public ToApiValueConverter(Document doc, UnitType ut)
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
					var val_string = val.ToString();
					// When MyUnit rejects the unit type, no parsing happens and every input falls
					// through to 0.
					if (MyUnit.IsValidUnitType(_ut))
					{
						var validState = false;
						var apiValue = MyUnit.ConvertToApiFromVisibleStringValue(val_string, _doc, _ut, ref validState);
						if (validState)
						{
							// The result is the internal-unit value.
							return apiValue;
						}
					}
				}
			}
			catch
			{
			}
			// Anything not convertible becomes the integer 0, not a double.
			return 0;
		}
	}
}
