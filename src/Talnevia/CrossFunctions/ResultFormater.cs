/*
 * Serializes any object, array or list into a JSON string with Json.NET and wraps it in a JSValue
 * to return to page script.
 */
using DotNetBrowser;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Talnevia.CrossFunctions
{
    class ResultFormater
    {
        public static JSValue format(object data) {
            return JSValue.Create(JsonConvert.SerializeObject(data));
        }
        public static JSValue format(object[] data)
        {
            return JSValue.Create(JsonConvert.SerializeObject(data));
        }
        public static JSValue format(List<object> data){
            return JSValue.Create(JsonConvert.SerializeObject(data));
        }
    }
}
