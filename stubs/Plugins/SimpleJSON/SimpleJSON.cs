// Stand-in for SimpleJSON (JSON reader): JSON.Parse hands the text to System.Text.Json and JSONNode reads the result by key, index and value.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON ?? ""))
            {
                return JSONNode.Wrap(doc.RootElement.Clone());
            }
        }
    }

    // A value of the parsed document. A key or index that isn't there gives a missing node:
    // its Value is "", its numbers 0, and (string) of it is null.
    public class JSONNode
    {
        protected readonly JsonElement mElement;
        protected readonly bool mMissing;

        protected JSONNode(JsonElement element, bool missing)
        {
            mElement = element;
            mMissing = missing;
        }

        internal static JSONNode Wrap(JsonElement element)
        {
            if (element.ValueKind == JsonValueKind.Array)
            {
                return new JSONArray(element);
            }
            return new JSONNode(element, false);
        }

        private static JSONNode Missing()
        {
            return new JSONNode(default(JsonElement), true);
        }

        public virtual JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (!mMissing && mElement.ValueKind == JsonValueKind.Object && mElement.TryGetProperty(aKey, out child))
                {
                    return Wrap(child);
                }
                return Missing();
            }
        }

        public virtual JSONNode this[int aIndex]
        {
            get
            {
                if (!mMissing && mElement.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < mElement.GetArrayLength())
                {
                    return Wrap(mElement[aIndex]);
                }
                return Missing();
            }
        }

        public virtual int Count
        {
            get
            {
                if (mMissing)
                {
                    return 0;
                }
                if (mElement.ValueKind == JsonValueKind.Array)
                {
                    return mElement.GetArrayLength();
                }
                if (mElement.ValueKind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in mElement.EnumerateObject())
                    {
                        n++;
                    }
                    return n;
                }
                return 0;
            }
        }

        public virtual string Value
        {
            get
            {
                if (mMissing)
                {
                    return "";
                }
                switch (mElement.ValueKind)
                {
                    case JsonValueKind.String:
                        return mElement.GetString();
                    case JsonValueKind.Number:
                        return mElement.GetRawText();
                    case JsonValueKind.True:
                        return "true";
                    case JsonValueKind.False:
                        return "false";
                    case JsonValueKind.Null:
                        return "null";
                    default:
                        return "";
                }
            }
        }

        public virtual int AsInt
        {
            get { return (int)AsDouble; }
        }

        public virtual float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public virtual bool AsBool
        {
            get
            {
                if (!mMissing && mElement.ValueKind == JsonValueKind.True)
                {
                    return true;
                }
                bool b;
                return bool.TryParse(Value, out b) ? b : AsDouble != 0.0;
            }
        }

        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public override string ToString()
        {
            return mMissing ? "" : mElement.GetRawText();
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null || d.mMissing ? null : d.Value;
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement element) : base(element, false)
        {
        }
    }
}
