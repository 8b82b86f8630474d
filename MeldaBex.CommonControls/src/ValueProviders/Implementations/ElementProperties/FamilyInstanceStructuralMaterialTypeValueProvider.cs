namespace MeldaBex.CommonControls.ValueProviders.Implementations.ElementProperties
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Structure;

	/// <summary>
	/// Defines the <see cref="FamilyInstanceStructuralMaterialTypeValueProvider" />.
	/// </summary>
	public class FamilyInstanceStructuralMaterialTypeValueProvider : IValueGeterAndSetter<Element, object>
	{
		/// <summary>
		/// Gets or sets the ParameterProvider.
		/// </summary>
		public IValueProvider<Element, Parameter> ParameterProvider { get; set; } = new ParameterByFamilyBuiltInProvider(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);

		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="item">The item<see cref="Element"/>.</param>
		/// <returns>The <see cref="object"/>.</returns>
		public object Provide(Element item)
		{
			try
			{
				// The family-level parameter is preferred; the instance property is the fallback.
				var materialTypeParameter = ParameterProvider.Provide(item);
				if (materialTypeParameter != null)
				{
					return ParameterUtils.GetParameterValueAsValueStringNotNullable(materialTypeParameter, "");
				}
				else if (item is FamilyInstance)
				{
					// The fallback gives the enum name, which may differ from the parameter's
					// display text.
					return (item as FamilyInstance).StructuralMaterialType.ToString();
				}
			}
			catch
			{
			}
			// Elements that are not family instances, and any failure, give an empty string.
			return "";
		}

		/// <summary>
		/// The SetValue.
		/// </summary>
		/// <param name="item">The item<see cref="Element"/>.</param>
		/// <param name="value">The value<see cref="object"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		public bool SetValue(Element item, object value)
		{
			// Read-only: writes are always refused.
			return false;
		}
	}
}
