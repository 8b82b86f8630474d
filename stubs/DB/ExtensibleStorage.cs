// Stand-in of the Revit API (Autodesk.Revit.DB.ExtensibleStorage): schemas of simple fields, and entities kept per element.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
  public class Field
  {
    internal Field(Schema schema, string name, Type valueType)
    {
      Schema = schema;
      FieldName = name;
      ValueType = valueType;
    }

    public Schema Schema { get; }
    public string FieldName { get; }
    public Type ValueType { get; }
    public UnitType UnitType { get; internal set; } = UnitType.UT_Undefined;
  }

  /// <summary>Schemas are kept for the whole session, as in Revit, and looked up by GUID.</summary>
  public class Schema
  {
    private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();
    internal readonly List<Field> fields = new List<Field>();

    internal Schema(Guid guid) { GUID = guid; }

    public Guid GUID { get; }
    public string SchemaName { get; internal set; }
    public string VendorId { get; internal set; }
    public AccessLevel ReadAccessLevel { get; internal set; }
    public AccessLevel WriteAccessLevel { get; internal set; }

    public Field GetField(string name) { return fields.FirstOrDefault(f => f.FieldName == name); }

    public static Schema Lookup(Guid guid) { return schemas.TryGetValue(guid, out Schema s) ? s : null; }
    public static IList<Schema> ListSchemas() { return schemas.Values.ToList(); }

    internal static void Register(Schema schema)
    {
      if (schemas.ContainsKey(schema.GUID)) throw new InvalidOperationException("A schema with GUID " + schema.GUID + " exists already.");
      schemas[schema.GUID] = schema;
    }
  }

  public class FieldBuilder
  {
    private readonly Field field;
    internal FieldBuilder(Field field) { this.field = field; }

    public FieldBuilder SetUnitType(UnitType unitType)
    {
      field.UnitType = unitType;
      return this;
    }
  }

  public class SchemaBuilder
  {
    private readonly Schema schema;
    public SchemaBuilder(Guid guid) { schema = new Schema(guid); }

    public SchemaBuilder SetSchemaName(string schemaName) { schema.SchemaName = schemaName; return this; }
    public SchemaBuilder SetVendorId(string vendorId) { schema.VendorId = vendorId; return this; }
    public SchemaBuilder SetReadAccessLevel(AccessLevel level) { schema.ReadAccessLevel = level; return this; }
    public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { schema.WriteAccessLevel = level; return this; }

    public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
    {
      if (schema.GetField(fieldName) != null) throw new ArgumentException("The schema has a field " + fieldName + " already.");
      var field = new Field(schema, fieldName, fieldType);
      schema.fields.Add(field);
      return new FieldBuilder(field);
    }

    /// <summary>Registers the schema; a GUID can be used once per session.</summary>
    public Schema Finish()
    {
      Schema.Register(schema);
      return schema;
    }
  }

  /// <summary>Field values of one schema; an element keeps a copy by SetEntity. Doubles are stored in internal units.</summary>
  public class Entity
  {
    internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public Entity() { }
    public Entity(Schema schema) { Schema = schema; }
    public Entity(Guid schemaGuid) : this(Schema.Lookup(schemaGuid)) { }
    internal Entity(Entity other)
    {
      Schema = other.Schema;
      values = new Dictionary<string, object>(other.values);
    }

    public Schema Schema { get; }
    public bool IsValid() { return Schema != null; }

    public T Get<T>(string fieldName) { return values.TryGetValue(FieldOf<T>(fieldName).FieldName, out object v) ? (T)v : default(T); }
    public T Get<T>(Field field) { return Get<T>(field.FieldName); }

    public T Get<T>(string fieldName, DisplayUnitType unit)
    {
      object v = Get<T>(fieldName);
      return v is double d ? (T)(object)UnitUtils.ConvertFromInternalUnits(d, unit) : (T)v;
    }

    public void Set<T>(string fieldName, T value) { values[FieldOf<T>(fieldName).FieldName] = value; }
    public void Set<T>(Field field, T value) { Set(field.FieldName, value); }

    public void Set<T>(string fieldName, T value, DisplayUnitType unit)
    {
      object v = value is double d ? UnitUtils.ConvertToInternalUnits(d, unit) : (object)value;
      Set(fieldName, (T)v);
    }

    private Field FieldOf<T>(string fieldName)
    {
      if (Schema == null) throw new InvalidOperationException("The entity is not valid.");
      Field field = Schema.GetField(fieldName) ?? throw new ArgumentException("The schema has no field " + fieldName + ".");
      if (field.ValueType != typeof(T)) throw new ArgumentException("Field " + fieldName + " holds " + field.ValueType.Name + ", not " + typeof(T).Name + ".");
      return field;
    }
  }
}
