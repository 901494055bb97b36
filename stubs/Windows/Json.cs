// Stand-in for WinRT's Windows.Data.Json (Windows only), with the members the program calls.
// Parsing is handed on to Newtonsoft.Json; like WinRT's, a getter of a value that is missing or of another type throws.
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Windows.Data.Json
{
    public interface IJsonValue
    {
        double GetNumber();
        JsonObject GetObject();
    }

    /// <summary>
    /// a JSON value of any type
    /// </summary>
    public class JsonValue : IJsonValue
    {
        const int E_ILLEGAL_METHOD_CALL = unchecked((int)0x8000000E);

        internal readonly JToken _jToken;

        internal JsonValue(JToken jToken)
        {
            _jToken = jToken;
        }

        public static bool TryParse(string input, out JsonValue result)
        {
            try
            {
                // Newtonsoft's JToken.Parse accepts text that WinRT rejects, such as comments and
                // single-quoted strings, so TryParse here can return true where WinRT's returns
                // false.
                result = new JsonValue(JToken.Parse(input));
                return true;
            }
            catch (JsonException)
            {
                result = null;
                return false;
            }
        }

        internal static COMException InvalidType()
        {
            return new COMException("The JSON value is not of the type asked for.", E_ILLEGAL_METHOD_CALL);
        }

        internal static T As<T>(JToken jToken) where T : JToken
        {
            T t = jToken as T;
            if (null == t)
            {
                throw InvalidType();
            }
            return t;
        }

        public double GetNumber()
        {
            JValue jValue = As<JValue>(_jToken);
            if (jValue.Type != JTokenType.Integer && jValue.Type != JTokenType.Float)
            {
                throw InvalidType();
            }
            return jValue.Value<double>();
        }

        public JsonObject GetObject()
        {
            return new JsonObject(As<JObject>(_jToken));
        }
    }

    /// <summary>
    /// a JSON object
    /// </summary>
    public sealed class JsonObject : JsonValue
    {
        const int WEB_E_JSON_VALUE_NOT_FOUND = unchecked((int)0x83750009);

        readonly JObject _jObject;

        /// <summary>
        /// Here JsonObject derives from JsonValue and hands it the same JObject, so GetNumber and
        /// GetObject also work through it; in WinRT, JsonObject is a separate class that only
        /// implements IJsonValue.
        /// </summary>
        internal JsonObject(JObject jObject)
            : base(jObject)
        {
            _jObject = jObject;
        }

        public bool ContainsKey(string key)
        {
            return _jObject.ContainsKey(key);
        }

        JToken GetNamed(string name)
        {
            JToken jToken;
            if (!_jObject.TryGetValue(name, out jToken))
            {
                throw new COMException("The JSON object has no value named " + name + ".", WEB_E_JSON_VALUE_NOT_FOUND);
            }
            return jToken;
        }

        public JsonArray GetNamedArray(string name)
        {
            return new JsonArray(As<JArray>(GetNamed(name)));
        }

        public JsonObject GetNamedObject(string name)
        {
            return new JsonObject(As<JObject>(GetNamed(name)));
        }

        public string GetNamedString(string name)
        {
            JValue jValue = As<JValue>(GetNamed(name));
            if (jValue.Type != JTokenType.String)
            {
                throw InvalidType();
            }
            return (string)jValue;
        }
    }

    /// <summary>
    /// a JSON array
    /// </summary>
    public sealed class JsonArray : JsonValue
    {
        readonly JArray _jArray;

        internal JsonArray(JArray jArray)
            : base(jArray)
        {
            _jArray = jArray;
        }

        public int Count
        {
            get { return _jArray.Count; }
        }

        public IJsonValue this[int index]
        {
            get { return new JsonValue(_jArray[index]); }
        }
    }
}
