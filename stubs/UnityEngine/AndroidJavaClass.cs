// Stand-in for Unity's AndroidJavaClass: UnityPlayer's currentActivity is the SDK activity
// stand-in of stubs/Android.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)Android.SdkActivity.current;
            }
            return default(T);
        }
    }
}
