using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Writes a Vector4 as its components only (its computed properties would loop back on themselves)
/// </summary>
public class Vector4Converter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return objectType == typeof(Vector4);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        Vector4 v = (Vector4)value;
        new JObject { { "x", v.x }, { "y", v.y }, { "z", v.z }, { "w", v.w } }.WriteTo(writer);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        JObject o = JObject.Load(reader);
        return new Vector4((float)o["x"], (float)o["y"], (float)o["z"], (float)o["w"]);
    }
}
