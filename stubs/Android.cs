// Stand-in for the Android device behind the engine's AndroidJavaObject bridge: no Java runs.
// Each object records the calls made on it, and each intent given to startActivity is kept in
// Started and printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<AndroidJavaObject> Started = new List<AndroidJavaObject>();
        public readonly string className;
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        // setAction, putExtra and setType return the intent itself.
        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName != "startActivity") return;
            Started.Add((AndroidJavaObject)args[0]);
            Console.WriteLine("device: startActivity " + args[0]);
        }

        // A static field is its qualified name; a static call (Uri.parse) gives an object holding it.
        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(field));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(className);
            result.Record(methodName, args);
            return (T)(object)result;
        }

        void Record(string methodName, object[] args) => calls.Add(methodName + "(" + string.Join(", ", args) + ")");

        public override string ToString() => className + "[" + string.Join(", ", calls) + "]";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
