// Stand-in for Unity's Application: quitting sends OnApplicationQuit and saves PlayerPrefs.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit()
        {
            foreach (var go in Host.objects.ToArray())
            {
                foreach (var c in go.GetComponents<MonoBehaviour>())
                {
                    Host.Send(c, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }
    }
}
