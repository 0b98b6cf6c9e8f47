// Stand-in for the Unity engine: AndroidJavaObject / AndroidJavaClass. There is no Java VM here:
// objects are made, and every call answers the default value of its result type (a Java object result is a new
// such object, whose calls answer the same way). The one exception: the game's native plugin (its billing) is not
// on this device, so "InitSDK" answers its callback object's OnInitCallBack with a failed init, as the plugin's
// UnitySendMessage would (at the next frame).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "InitSDK" && args.Length > 0 && args[0] is string)
                EngineHost.SendMessageNextFrame((string)args[0], "OnInitCallBack", "1_no billing plugin");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Answer<ReturnType>();
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Answer<ReturnType>();
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Answer<FieldType>();
        }

        static T Answer<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(null);
            return default(T);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
