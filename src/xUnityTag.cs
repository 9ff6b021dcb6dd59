/*
 * FontColor("Hi", "red") gives "<color=red>Hi</color>".
 */
namespace Velvero {
    public static class xUnityTag {
        public static string FontColor(string Text, string Color) {
            return string.Format("<color={0}>{1}</color>", Color, Text);
        }
    }
}
