using System.Diagnostics;
using System.Reflection;

namespace Velvero {
    public static class xDebug {
        public enum eLogLevel { DebugNormal, Release }

        // DebugNormal lines are written in debug builds only.
        public static void Log(eLogLevel Level, string Message) {
            if (Level == eLogLevel.DebugNormal && !UnityEngine.Debug.isDebugBuild)
                return;
            UnityEngine.Debug.Log(Message);
        }

        // "Type.Method" of the frame Skip steps up the stack, with ":line" when FileInfo.
        public static string CallFunctionPos(int Skip, bool FileInfo) {
            StackFrame Frame = new StackFrame(Skip, FileInfo);
            MethodBase Method = Frame.GetMethod();
            string Position = (Method == null) ? "?" : Method.DeclaringType.Name + "." + Method.Name;
            return FileInfo ? Position + ":" + Frame.GetFileLineNumber() : Position;
        }
    }
}
