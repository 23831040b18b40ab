using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Writes a Vector2 as its components only (its computed properties would loop back on themselves)
/// </summary>
public class Vector2Converter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return objectType == typeof(Vector2);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        Vector2 v = (Vector2)value;
        new JObject { { "x", v.x }, { "y", v.y } }.WriteTo(writer);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        JObject o = JObject.Load(reader);
        return new Vector2((float)o["x"], (float)o["y"]);
    }
}
