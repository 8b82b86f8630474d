/*
 * Builds the list of parameters that a set of Revit elements offers for sort marking, each with a
 * source-prefixed display name. CollectParameters first reduces the input to representative
 * elements with GetElementsWithUniqueObjectTypes. It then gathers each representative's instance
 * and type parameters through the config's filters and confirms which configured built-in and
 * predefined parameters really exist on those elements. It also adds the room parameters, and
 * finally drops every entry whose Exists flag is still false. The Exists flags and display names
 * of the config's own SMParameter objects are changed in place, so calls that share one config
 * share that state.
 */
using Ac.Mui;
using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;
using System.Linq;

 namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers {
  /// <summary>
  /// Stateless helper: every member is static, and the only state touched lives in the SMConfig and
  /// SMParameter objects passed in.
  /// </summary>
  class SMParameterAnalizer {

    // Оставляет по одному элементу из одной категории
    public static List<Element> GetElementsWithUniqueObjectTypes( List<Element> elements ) {

      // Kept elements are returned in input order; the set and the shape collection only record
      // what has been seen so far.
      List<Element> uniqueElements = new List<Element>();
      HashSet<string> uniqueObjectTypeNames = new HashSet<string>();
      // An ElementSet is used to track distinct RebarShape elements, so a rebar with an
      // already-seen name is still kept when its shape is new.
      ElementSet uniqueObjectsShape = new ElementSet(); // аналогично TypeName
      
      foreach( Element element in elements ) {
        string name = ElementInfoUtils.GetElementUniqueSpecificIdByFamilyNameAndCategory( element );

        // A rebar with a resolvable shape gets a second chance: it is kept if either its name or
        // its shape is new. Example: two rebars with the same name but shapes S1 and S2 are both
        // kept.
        if( element is Rebar ) {

          RebarShape rebarShape = RebarUtils.GetRebarShape( element as Rebar );
          if( rebarShape != null ) {

            if( !uniqueObjectTypeNames.Contains( name ) ) {
              uniqueElements.Add( element );
              uniqueObjectTypeNames.Add( name );
              // The shape is also recorded when the name is new, so a later rebar with the same
              // shape and name is skipped.
              if( !uniqueObjectsShape.Contains( rebarShape ) )
                uniqueObjectsShape.Insert( rebarShape );
            } 
            else if( !uniqueObjectsShape.Contains( rebarShape )) {
              // The name is already recorded here; only the new shape is registered.
              uniqueElements.Add( element );
              uniqueObjectsShape.Insert( rebarShape );
            }
          }
          else {
            // A rebar with no shape falls back to the plain name test used for all other elements.
            if( !uniqueObjectTypeNames.Contains( name ) ) {
              uniqueElements.Add( element );
              uniqueObjectTypeNames.Add( name );
            }
          }
        }
        else {
          if( !uniqueObjectTypeNames.Contains( name ) ) {
            uniqueElements.Add( element );
            uniqueObjectTypeNames.Add( name );
          }
        }
      }

      // The first element in an assembly and the first element in a group are appended without
      // checking whether they were already kept. Any exception is swallowed, and whatever was
      // appended before it stays in the list.
      try {
        // Elements in an assembly carry an AssemblyInstanceId other than InvalidElementId.
        Element assemblyElement = elements.FirstOrDefault( x => x.AssemblyInstanceId != ElementId.InvalidElementId );
        if( assemblyElement != null )
          uniqueElements.Add( assemblyElement );

        Element groupElement = elements.FirstOrDefault( x => GroupUtils.GetGroupID( x ) != ElementId.InvalidElementId );
        if( groupElement != null )
          uniqueElements.Add( groupElement );
      }
      catch { }

      // An empty input gives an empty list, and CollectParameters then skips its whole per-element
      // loop.
      return uniqueElements;
    }

    /// <summary>
    /// Returns the built-in parameters from the config plus parameters found on the elements.
    /// Entries left with Exists false are removed. Room parameters are added only when at least one
    /// element is given.
    /// </summary>
    public static SMParameters CollectParameters( SMConfig config, List<Element> elements ) {

      // Each prefix is read from localization, with the English text as the fallback. The same
      // strings are passed to both collectors so that display names match.
      string prefixInstance        = Localization.GetString( "SortMark_ParameterPrefix_Instance",       "Instance" );
      string prefixType            = Localization.GetString( "SortMark_ParameterPrefix_Type",           "Type" );
      string prefixFamily          = Localization.GetString( "SortMark_ParameterPrefix_Family",         "Family" );
      string prefixHost            = Localization.GetString( "SortMark_ParameterPrefix_Host",           "Host" );
      string prefixSpace           = Localization.GetString( "SortMark_ParameterPrefix_Space",          "Space" );
      string prefixInstanceShared  = Localization.GetString( "SortMark_ParameterPrefix_InstanceShared", "Instance Shared" );
      string prefixTypeShared      = Localization.GetString( "SortMark_ParameterPrefix_TypeShared",     "Type Shared" );

      // Only representatives are scanned, which keeps the parameter reads to one element per
      // distinct name (and, for rebars, per shape).
      List<Element> uniqueElements = GetElementsWithUniqueObjectTypes( elements );

      // Built-in parameters are added to the result up front. They survive only if
      // CollectCheckPredefinedParams marks them Exists on at least one element before
      // RemoveNotExisting runs.
      SMParameters buildInParameters = config.GetBuildInParameters();

      // предопределенные параметры, которые точно есть так всвязи с нумерцией и с заменой _GK_
      SMParameters commonParameters = new SMParameters();
      // This collection is only checked, never added to the result. The check still updates the
      // sort-mark parameter's Exists flag and display name on the config object.
      commonParameters.Add( config.PredefinedParameters.ParameterSortMark );

      SMParameters parameters = new SMParameters();
      // AddRangeIfNotContains keeps the first copy. The built-in entries therefore take precedence
      // over element parameters that count as the same.
      parameters.AddRangeIfNotContains( buildInParameters );
      foreach( Element element in uniqueElements ) {

        // параметры элемента
        parameters.AddRangeIfNotContains( CollectElementPublicParameters(
          config: config,
          element: element,
          source: SMParameter.ParameterSource.Instance,
          prefixInstance: prefixInstance, 
          prefixType: prefixType, 
          prefixFamily: prefixFamily, 
          prefixHost: prefixHost, 
          prefixSpace: prefixSpace, 
          prefixInstanceShared: prefixInstanceShared, 
          prefixTypeShared: prefixTypeShared));

        // параметры типа
        Element elementType = ElementInfoUtils.GetObjectTypeAsElement( element );
        // Elements without a type element contribute instance parameters only.
        if( elementType != null ) {
          parameters.AddRangeIfNotContains( CollectElementPublicParameters(
            config: config,
            element: elementType,
            source: SMParameter.ParameterSource.Type,
            prefixInstance: prefixInstance,
            prefixType: prefixType,
            prefixFamily: prefixFamily,
            prefixHost: prefixHost,
            prefixSpace: prefixSpace,
            prefixInstanceShared: prefixInstanceShared,
            prefixTypeShared: prefixTypeShared));
        }

        // проверка внутренних параметров
        CollectCheckPredefinedParams( element, buildInParameters, prefixInstance, prefixType, prefixFamily, prefixHost, prefixSpace );
        // This call must come before RemoveNotExisting, because it is the only place where these
        // entries' Exists flag becomes true.
        CollectCheckPredefinedParams( element, commonParameters, prefixInstance, prefixType, prefixFamily, prefixHost, prefixSpace );

        // параметр RoomNumber комнаты
        config.PredefinedParameters.ParameterRoomNumber.Exists = true;
        // Room parameters are marked as existing without any lookup on the element. The flag is
        // set on every pass, and AddIfNotContains stops duplicates.
        parameters.AddIfNotContains( config.PredefinedParameters.ParameterRoomNumber );

        // параметр RoomName комнаты
        config.PredefinedParameters.ParameterRoomName.Exists = true;
        parameters.AddIfNotContains( config.PredefinedParameters.ParameterRoomName );

        // параметр RoomId комнаты
        config.PredefinedParameters.ParameterRoomId.Exists = true;
        parameters.AddIfNotContains( config.PredefinedParameters.ParameterRoomId );

        // параметры from/to для FamilyInstance
        if( element is FamilyInstance ) {

          // From/to room parameters are offered only when at least one representative is a
          // FamilyInstance.
          config.PredefinedParameters.ParameterFromRoomNumber.Exists = true;
          parameters.AddIfNotContains( config.PredefinedParameters.ParameterFromRoomNumber );
          config.PredefinedParameters.ParameterFromRoomName.Exists = true;
          parameters.AddIfNotContains( config.PredefinedParameters.ParameterFromRoomName );

          config.PredefinedParameters.ParameterToRoomNumber.Exists = true;
          parameters.AddIfNotContains( config.PredefinedParameters.ParameterToRoomNumber );
          config.PredefinedParameters.ParameterToRoomName.Exists = true;
          parameters.AddIfNotContains( config.PredefinedParameters.ParameterToRoomName );
        }
      }
      // Removes every entry whose Exists flag is still false, mainly built-in entries that no
      // representative confirmed.
      parameters.RemoveNotExisting();

      return parameters;
    }

    // элемент должен быть "чистым", без подмен категорий или объектов
    static SMParameters CollectElementPublicParameters(
      SMConfig config,
      Element element, 
      SMParameter.ParameterSource source, 
      string prefixInstance, 
      string prefixType, 
      string prefixFamily, 
      string prefixHost,
      string prefixSpace, 
      string prefixInstanceShared, 
      string prefixTypeShared ) {

      // Returns a fresh collection. Every entry in it has Exists set to true, since filtered-out
      // parameters are skipped before they are added.
      SMParameters parameters = new SMParameters();

      // список всех параметров элементов
      List<Parameter> parametersSet = ParameterUtils.ParametersSet( element );

      foreach ( Parameter p in parametersSet ) {

        // проверка типа фильтрации параметра
        bool? filterNumberCondition = FilterNumberCondition( config.FilterParameterTypes, p.StorageType );
        // A definition that is not an InternalDefinition counts as INVALID, meaning not built-in.
        bool? filterInternalCondition = FilterInternalCondition( config.FilterBuiltInParameters, (p.Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID );
        bool? filterReadonlyCondition = FilterReadonlyCondition( config.FilterReadonlyParameters, p.IsReadOnly );

        // Each filter returns null when its setting is null, meaning no filtering by it, so a
        // parameter is kept when no set filter rejects it.
        bool filterCondition = filterNumberCondition != false && filterInternalCondition != false && filterReadonlyCondition != false;

        // если параметр прошел фильтрацию
        if( filterCondition ) {
          
          // создания параметра
          SMParameter smParameter = new SMParameter();
          // Every entry made here is a plain, name-looked-up parameter, unlike the
          // BuildInParameter entries from the config.
          smParameter.Type = SMParameter.ParameterType.Parameter;
          
          // внутреннее свойство параметра
          smParameter.InternalName = p.Definition.Name;

          // If reading the unit type throws, the exception is ignored and the property keeps
          // whatever value a new SMParameter starts with.
          try {
            smParameter.ParameterUnitType = p.Definition.UnitType;
          }
          catch { }

          // источник параметра
          smParameter.Source = source;

          // префикс параметра
          {
            // Shared parameters move Instance to InstanceShared and Type to TypeShared. Example: a
            // shared instance parameter "Width" becomes "Instance Shared: Width".
            switch( smParameter.Source ) {
              case SMParameter.ParameterSource.Instance:

                if( p.IsShared ) {
                  smParameter.DisplayName = string.Concat( prefixInstanceShared, ": ", p.Definition.Name );
                  smParameter.Source = SMParameter.ParameterSource.InstanceShared;
                }
                else {
                  smParameter.DisplayName = string.Concat( prefixInstance, ": ", p.Definition.Name );
                }
                break;

              case SMParameter.ParameterSource.Type:

                if( p.IsShared ) {
                  smParameter.DisplayName = string.Concat( prefixTypeShared, ": ", p.Definition.Name );
                  smParameter.Source = SMParameter.ParameterSource.TypeShared;
                }
                else {
                  smParameter.DisplayName = string.Concat( prefixType, ": ", p.Definition.Name );
                }
                
                break;
              case SMParameter.ParameterSource.Family:
                smParameter.DisplayName = string.Concat( prefixFamily, ": ", p.Definition.Name );
                break;
              case SMParameter.ParameterSource.Host:
                // Host, HostType and Space names are nested under the instance prefix. Example:
                // "Instance: Host - Width".
                smParameter.DisplayName = string.Concat( prefixInstance, ": ", prefixHost, " - ", p.Definition.Name );
                break;
              case SMParameter.ParameterSource.HostType:
                smParameter.DisplayName = string.Concat( prefixInstance, ": ", prefixHost, " - ", p.Definition.Name );
                break;
              case SMParameter.ParameterSource.Space:
                smParameter.DisplayName = string.Concat( prefixInstance, ": ", prefixSpace, " - ", p.Definition.Name );
                break;
            }
          }

          // тип хранения
          smParameter.StorageType = (SMParameter.ParameterStorageType)p.StorageType;
          // The storage type just above is converted by numeric value, so
          // SMParameter.ParameterStorageType must keep the same values as Revit's StorageType. An
          // exception while reading ParameterType is ignored, like the unit type.
          try {
            smParameter.DefinitionParameterType = p.Definition.ParameterType;
          }
          catch { }

          // тип отображаемого параметра
          smParameter.DisplayType = p.StorageType == StorageType.ElementId ? SMParameter.ParameterStorageType.Element : (SMParameter.ParameterStorageType)p.StorageType;

          
          // Фильтр по требуемым параметрам
          if( !string.IsNullOrEmpty( config.FilterString ) ) {

            // The match runs against the full display name, prefix included, so prefix letters can
            // satisfy the filter.
            string displayParameterName = smParameter.DisplayName;

            // Intersect gives the distinct filter characters that appear in the name. The test is
            // case-sensitive and ignores order and repeats.
            var commonElements = config.FilterString.ToCharArray().Intersect( displayParameterName.ToCharArray() );

            // A parameter is kept only if every distinct filter character occurs in the name.
            // Example: filter "ab" against "Type: Bar" fails, because only 'a' is present and 'B'
            // does not match 'b'.
            if( commonElements.Count() != config.FilterString.Distinct().Count() ) {
              continue;
            }
          }

          // значение по умолчанию
          smParameter.Exists = true;
          parameters.Add( smParameter );
        }
      }

      return parameters;
    }

    /// <summary>
    /// Confirms each given parameter against the element. On a match it sets Exists and, for
    /// default-named parameters, refreshes the display name. It never resets Exists to false, so
    /// one confirming element is enough across the loop.
    /// </summary>
    static void CollectCheckPredefinedParams( Element element, SMParameters parametersToCheck, string prefixInstance, string prefixType, string prefixFamily, string prefixHost, string prefixSpace ) {

      foreach( SMParameter parameter in parametersToCheck ) {
        Element elementToCheck = null;
        // Chooses the element that owns the parameter. Sources with no case here, such as
        // InstanceShared and TypeShared, leave it null, and the parameter is skipped.
        switch( parameter.Source ) {
          case SMParameter.ParameterSource.Instance:
            elementToCheck = element;
            break;
          case SMParameter.ParameterSource.Type:
            elementToCheck = ElementInfoUtils.GetObjectTypeAsElement( element );
            break;
          case SMParameter.ParameterSource.Family:
            // Family parameters are read from the Family of the instance's symbol. Elements that
            // are not FamilyInstance, or that have no symbol, are skipped.
            if( element is FamilyInstance ) {
              FamilyInstance familyInstance = element as FamilyInstance;
              if( familyInstance.Symbol != null )
                elementToCheck = familyInstance.Symbol.Family;
            }
            break;
          case SMParameter.ParameterSource.Host:
            elementToCheck = new ElementInfoCS( element ).HostElement;
            break;
          case SMParameter.ParameterSource.HostType:
            ElementInfoCS elementHostData = new ElementInfoCS( element );
            if( elementHostData.HostElement != null )
              elementToCheck = ElementInfoUtils.GetObjectTypeAsElement( elementHostData.HostElement );
            break;
          case SMParameter.ParameterSource.Space:
            // Uses the space that ElementInfoCS finds for the element; a null space skips the
            // check.
            elementToCheck = new ElementInfoCS( element, true ).Space;
            break;
        }

        // A missing host, type or space leaves the entry unconfirmed for this element.
        if( elementToCheck != null ) {

          Parameter parameterInstance = null;
          switch( parameter.Type ) {
            case SMParameter.ParameterType.Parameter:
              parameterInstance = ParameterUtils.GetParameter( elementToCheck, parameter.InternalName );
              break;
            case SMParameter.ParameterType.BuildInParameter:
              // InternalName must be a BuiltInParameter member name. Otherwise Enum.Parse throws,
              // and nothing in this class catches it.
              BuiltInParameter builtInParameter = (BuiltInParameter)System.Enum.Parse( typeof( BuiltInParameter ), parameter.InternalName );
              parameterInstance = ParameterUtils.GetParameter( elementToCheck, builtInParameter );
              break;
          }

          // A parameter found with a different storage type than the configured one does not count
          // as existing.
          if( parameterInstance != null && (int)parameterInstance.StorageType == (int)parameter.StorageType ) {

            switch( parameter.Source ) {
              case SMParameter.ParameterSource.Instance:
                // Names come from the definition on the element itself. Entries with
                // UseDefaultName false keep their configured DisplayName.
                if( parameter.UseDefaultName ) {
                  parameter.DisplayName = string.Concat( prefixInstance, ": ", parameterInstance.Definition.Name );
                }
                break;
              case SMParameter.ParameterSource.Type:
                if( parameter.UseDefaultName ) {
                  parameter.DisplayName = string.Concat( prefixType, ": ", parameterInstance.Definition.Name );
                }
                break;
              case SMParameter.ParameterSource.Family:
                if( parameter.UseDefaultName ) {
                  parameter.DisplayName = string.Concat( prefixFamily, ": ", parameterInstance.Definition.Name );
                }
                break;
              case SMParameter.ParameterSource.Host:
                if( parameter.UseDefaultName ) {
                  parameter.DisplayName = string.Concat( prefixInstance, ": ", prefixHost, " - ", parameterInstance.Definition.Name );
                }
                break;
              case SMParameter.ParameterSource.HostType:
                if( parameter.UseDefaultName ) {
                  parameter.DisplayName = string.Concat( prefixInstance, ": ", prefixHost, " - ", parameterInstance.Definition.Name );
                }
                break;
              case SMParameter.ParameterSource.Space:
                if( parameter.UseDefaultName ) {
                  parameter.DisplayName = string.Concat( prefixInstance, ": ", prefixSpace, " - ", parameterInstance.Definition.Name );
                }
                break;
            }

            // Marks the shared config object, so the result is seen later by RemoveNotExisting.
            parameter.Exists = true;
          }
        }
      }
    }

    /// <summary>
    /// Фильтр выбора параметров для использования
    /// </summary>
    static bool? FilterNumberCondition( int? filterParameters, StorageType storageType ) {
      // A null setting means no filtering. Otherwise only parameters whose StorageType equals the
      // setting as an int pass. Example: a setting of (int)StorageType.String keeps only string
      // parameters.
      return filterParameters == null ? default( bool? ) : (int)storageType == filterParameters.Value;
    }

    /// <summary>
    /// Фильтр видимых (невидимых) параметров
    /// </summary>
    static bool? FilterInternalCondition( bool? filterInternalParameters, BuiltInParameter builtInParameter ) {
      // This reads as (builtInParameter != INVALID) == setting. A setting of true keeps only
      // built-in parameters, and false keeps only the others.
      return filterInternalParameters == null ? default( bool? ) : builtInParameter != BuiltInParameter.INVALID == filterInternalParameters.Value;
    }

    /// <summary>
    /// Фильтр редактируемых или нередактируемый параметров
    /// </summary>
    static bool? FilterReadonlyCondition( bool? filterReadonlyParameters, bool isReadOnly ) {
      // A setting of true keeps only read-only parameters, false keeps only editable ones, and
      // null keeps both.
      return filterReadonlyParameters == null ? default( bool? ) : isReadOnly == filterReadonlyParameters.Value;
    }

  }
}
