// Stand-in for com.pridenor.SimpleJSON, the JSON library bundled with the voucher redeem SDK: a tree
// of objects, arrays and text values, with the members the SDK and the game call. Parsing and
// writing hand on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.pridenor.SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return JSONNode.From(JToken.Parse(aJSON)); }
    }

    /// <summary>A node; a missing key answers a node that equals null.</summary>
    public class JSONNode : IEnumerable<JSONNode>
    {
        internal static readonly JSONNode Missing = new JSONNode();

        public virtual JSONNode this[string aKey] { get { return Missing; } set { } }
        public virtual JSONNode this[int aIndex] { get { return Missing; } set { } }
        public virtual string Value { get { return null; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual IEnumerable<string> Keys { get { return Enumerable.Empty<string>(); } }
        public JSONClass AsObject { get { return this as JSONClass; } }
        public JSONArray AsArray { get { return this as JSONArray; } }

        public virtual IEnumerator<JSONNode> GetEnumerator() { return Enumerable.Empty<JSONNode>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal virtual JToken ToToken() { return JValue.CreateNull(); }

        public override string ToString() { return ToToken().ToString(Formatting.None); }

        internal static JSONNode From(JToken token)
        {
            switch (token)
            {
                case JObject o:
                    var node = new JSONClass();
                    foreach (JProperty p in o.Properties()) node.Add(p.Name, From(p.Value));
                    return node;
                case JArray a:
                    var array = new JSONArray();
                    foreach (JToken item in a) array.Add(From(item));
                    return array;
                default:
                    var value = (JValue)token;
                    // A JSON null becomes the shared Missing node. true comes out as "True",
                    // because Convert.ToString is used. A date-shaped string is reread as a date
                    // and rewritten in invariant format. SimpleJSON keeps "true" and the date text
                    // as written.
                    return value.Value == null ? Missing : new JSONData(Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public static implicit operator JSONNode(string s) { return new JSONData(s); }
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null) return ReferenceEquals(a, null) || ReferenceEquals(a, Missing);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class JSONData : JSONNode
    {
        string data;
        public JSONData(string aData) { data = aData; }
        public override string Value { get { return data; } set { data = value; } }
        internal override JToken ToToken() { return new JValue(data); }
    }

    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> entries = new List<KeyValuePair<string, JSONNode>>();

        public JSONClass() { }

        /// <summary>An object read from its JSON text.</summary>
        public JSONClass(object aJSON)
        {
            JSONClass parsed = JSON.Parse(aJSON.ToString()).AsObject;
            if (parsed == null) throw new FormatException("not a JSON object");
            entries.AddRange(parsed.entries);
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                int i = entries.FindIndex(e => e.Key == aKey);
                // A missing key gives the one shared Missing node, whose setters drop what is
                // written, so json["a"]["b"] = x stores nothing; SimpleJSON instead hands out a
                // node that adds the key to this object once it is assigned.
                return i < 0 ? Missing : entries[i].Value;
            }
            set { Add(aKey, value); }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < entries.Count ? entries[aIndex].Value : Missing; }
            set { entries[aIndex] = new KeyValuePair<string, JSONNode>(entries[aIndex].Key, value); }
        }

        public override int Count { get { return entries.Count; } }
        public override IEnumerable<string> Keys { get { return entries.Select(e => e.Key).ToList(); } }

        public void Add(string aKey, JSONNode aItem)
        {
            int i = entries.FindIndex(e => e.Key == aKey);
            if (i >= 0) entries[i] = new KeyValuePair<string, JSONNode>(aKey, aItem);
            else entries.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
        }

        public override IEnumerator<JSONNode> GetEnumerator() { return entries.Select(e => e.Value).GetEnumerator(); }

        internal override JToken ToToken()
        {
            var o = new JObject();
            foreach (var e in entries) o[e.Key] = e.Value.ToToken();
            return o;
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        public JSONArray() { }

        public JSONArray(List<object> aItems)
        {
            foreach (object item in aItems) Add(item as JSONNode ?? new JSONData(item.ToString()));
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : Missing; }
            // An index past the end throws here, where SimpleJSON appends the node to the list
            // instead.
            set { items[aIndex] = value; }
        }

        public override int Count { get { return items.Count; } }
        public void Add(JSONNode aItem) { items.Add(aItem); }
        public override IEnumerator<JSONNode> GetEnumerator() { return items.ToList().GetEnumerator(); }
        internal override JToken ToToken() { return new JArray(items.Select(i => i.ToToken())); }
    }
}
