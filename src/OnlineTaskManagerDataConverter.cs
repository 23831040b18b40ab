using System;
using System.Collections.Generic;
using Reborn.TaskManaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Writes the task manager's save through its OnlineResource members (its fields are private);
/// the modified flag belongs to the running game and is not kept, nor are tasks made not to be kept
/// </summary>
public class OnlineTaskManagerDataConverter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return objectType == typeof(OnlineTaskManagerData);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        OnlineTaskManagerData data = (OnlineTaskManagerData)value;
        new JObject { { "uploadId", data.GetUploadId() }, { "lastDeviceNameModifier", data.GetLastDeviceNameModifier() },
            { "tasks", JArray.FromObject(data.tasks.FindAll(_task => _task.persistent), serializer) } }.WriteTo(writer);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        if (reader.TokenType == JsonToken.Null) {
            return null;
        }
        JObject json = JObject.Load(reader);
        OnlineTaskManagerData data = new OnlineTaskManagerData();
        data.SetUploadId((string)json["uploadId"]);
        data.SetLastDeviceNameModifier((string)json["lastDeviceNameModifier"]);
        if (json["tasks"] != null) {
            data.tasks = json["tasks"].ToObject<List<Task<TaskTypes>>>(serializer);
        }
        return data;
    }
}
