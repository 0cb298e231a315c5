using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BELLETIA.Dojo.Base
{
    /// <summary>
    /// 記錄檔: one line a call through System.Diagnostics.Trace.
    /// </summary>
    public static class LogCtrl
    {
        public enum LblType
        {
            L_UNEXPECT
        }

        public enum LogType
        {
            ERROR
        }

        /// <summary>
        /// 記錄呼叫的方法名稱
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodStart()
        {
            var method = new StackFrame(1).GetMethod();
            Trace.WriteLine("MethodStart\t" + method.DeclaringType?.FullName + "." + method.Name);
        }

        /// <summary>
        /// 記錄訊息
        /// </summary>
        /// <param name="level">EnumLogMessageKind, LblType, LogLevel, LogType or a plain int</param>
        /// <param name="type">the type that logs, or null</param>
        public static void WriteTrace(object level, Type type, string message, string detail)
        {
            Trace.WriteLine(level + "\t" + type?.FullName + "\t" + message + "\t" + detail);
        }
    }

    public enum EnumLogMessageKind
    {
        Trace
    }

    public enum LogLevel
    {
        ERROR
    }
}
