using System;

namespace Newtonsoft.Json.Converters
{
	/// <summary>
	/// Writes the crypted values (ScrambledInt) of a save game in their scrambled form: a Base64 of
	/// the scrambled value and its key, never the plain number.
	/// </summary>
	public class CryptedDataConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(ScrambledInt);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			ScrambledInt data = (ScrambledInt)value;
			byte[] bytes = new byte[8];
			BitConverter.TryWriteBytes(new Span<byte>(bytes, 0, 4), data.scrambled);
			BitConverter.TryWriteBytes(new Span<byte>(bytes, 4, 4), data.key);
			writer.WriteValue(Convert.ToBase64String(bytes));
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
			{
				return null;
			}
			byte[] bytes = Convert.FromBase64String((string)reader.Value);
			return new ScrambledInt(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4));
		}
	}
}
