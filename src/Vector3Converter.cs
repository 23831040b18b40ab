using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Writes a Vector3 as its components only (its computed properties would loop back on themselves)
/// </summary>
public class Vector3Converter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return objectType == typeof(Vector3);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        Vector3 v = (Vector3)value;
        new JObject { { "x", v.x }, { "y", v.y }, { "z", v.z } }.WriteTo(writer);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        JObject o = JObject.Load(reader);
        return new Vector3((float)o["x"], (float)o["y"], (float)o["z"]);
    }
}
