using System.Reflection;

namespace Viewer.Engine.Reading
{
    public class Variablen
    {
        /// <summary>
        /// The program's folder with its trailing separator, computed as StartForm does.
        /// </summary>
        public static string s_AppPath = Assembly.GetExecutingAssembly().Location.Remove(Assembly.GetExecutingAssembly().Location.LastIndexOf("Viewer.exe"), 10);

        /// <summary>
        /// The demo file to replay, the first argument of Main.
        /// </summary>
        public static string s_DemoFile = "";
    }
}
