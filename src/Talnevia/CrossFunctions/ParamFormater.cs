/*
 * Parses the text of a JSValue, or of an array's first element, into a JSON object that callers
 * read by key.
 */
using DotNetBrowser;
using Newtonsoft.Json.Linq;
using System.Text;

namespace Talnevia.CrossFunctions
{
    class ParamFormater
    {
        public static JObject format(JSValue input) {
            return JObject.Parse(input.GetString());
        }
        public static JObject format(JSValue[] input) {
            return JObject.Parse(input[0].GetString());
        }
    }
}
