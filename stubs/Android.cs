// Plain stand-in for the Android device's Java bridge, written for this project from the share
// button's calls: objects keep what is set on them, static fields answer their names, createChooser
// wraps the intent, and startActivity on the current activity prints what would be shared.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args) => Call<AndroidJavaObject>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction":
                    values["action"] = args[0];
                    break;
                case "setType":
                    values["type"] = args[0];
                    break;
                case "putExtra":
                    values[(string)args[0]] = args[1];
                    break;
                case "startActivity":
                    var intent = (AndroidJavaObject)((AndroidJavaObject)args[0]).values["intent"];
                    Console.WriteLine("[share] " + intent.values.GetValueOrDefault("EXTRA_SUBJECT") + ": " + intent.values.GetValueOrDefault("EXTRA_TEXT"));
                    break;
            }
            return (T)(object)this;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) =>
            (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(methodName);
            result.values["intent"] = args[0];
            result.values["title"] = args[1];
            return (T)(object)result;
        }
    }
}
