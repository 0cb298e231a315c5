/*
 * Gives every test a fresh folder under the system temp path and resets the static paths, the
 * speech type and both speech rights before each test, then deletes the folder in Dispose. Because
 * this state is static and shared, test parallelization is switched off for the assembly.
 */
using System;
using System.IO;
using BELLETIA.Dojo.Base;
using BELLETIA.Dojo.Base.Auth;
using BELLETIA.Dojo.Speech.AITalk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives each test its own folders and points GlobalInfo at them.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        /// <summary>
        /// Read once when the type is first used, so a test that moves dojoExecutablePath elsewhere
        /// is put back by the next constructor.
        /// </summary>
        private static readonly string ExecutablePath = GlobalInfo.dojoExecutablePath;

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance has its own folder
        /// name.
        /// </summary>
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dojo-" + Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            // Also creates Dir itself, since the lesson folder sits inside it.
            Directory.CreateDirectory(Dir + "/lesson");
            GlobalInfo.dojoExecutablePath = ExecutablePath;
            GlobalInfo.CustomDataFolderPath = Dir + "/custom";
            GlobalInfo.strCommonTempFolderPath = Dir;
            GlobalInfo.currentLessonPath = Dir + "/lesson/";
            GlobalInfo.TTSType = TTSTypeFlag.None;
            AuthCtrl.boolCanTextSpeech = false;
            AuthCtrl.boolCanTextSpeechCN = false;
            // All three AITalk paths are derived from the new custom folder, so dictionary files
            // land inside Dir.
            AITalkBase.STR_UDIC_PATH = GlobalInfo.CustomDataFolderPath + "\\AITalk";
            AITalkBase.STR_UDIC_FULL_FILENAME = AITalkBase.STR_UDIC_PATH + "\\user.wdic";
            AITalkBase.PAUSE_UDIC_FULL_FILENAME = AITalkBase.STR_UDIC_PATH + "\\user.sdic";
        }

        public virtual void Dispose()
        {
            // Deletes recursively, taking every file the test wrote along with the folder.
            Directory.Delete(Dir, true);
        }
    }
}
