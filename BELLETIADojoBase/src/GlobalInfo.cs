using System;
using System.IO;

namespace BELLETIA.Dojo.Base
{
    /// <summary>
    /// 全域資訊, set by the caller.
    /// </summary>
    public static class GlobalInfo
    {
        /// <summary>
        /// 執行檔資料夾, no trailing separator
        /// </summary>
        public static string dojoExecutablePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, '\\');

        /// <summary>
        /// 使用者資料夾
        /// </summary>
        public static string CustomDataFolderPath;

        /// <summary>
        /// 共用暫存資料夾
        /// </summary>
        public static string strCommonTempFolderPath;

        /// <summary>
        /// 目前課程資料夾, ending with a separator
        /// </summary>
        public static string currentLessonPath;

        /// <summary>
        /// 目前TTS語音類型
        /// </summary>
        public static TTSTypeFlag TTSType = TTSTypeFlag.None;
    }
}
