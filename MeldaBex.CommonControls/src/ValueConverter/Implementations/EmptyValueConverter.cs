/*
 * Pass-through converter: Convert and ConvertBack both return their input unchanged, null
 * included.
 */
namespace MeldaBex.CommonControls.ValueConverter.Implementations
{
	using System;
	using MeldaBex.CommonControls.ValueConverter.Interfaces;

	public class EmptyValueConverter : IValueConverter<Object, Object>
	{
		public Object Convert(Object val)
		{
			return val;
		}

		public Object ConvertBack(Object val)
		{
			return val;
		}
	}
}
