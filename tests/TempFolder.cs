using System;
using System.IO;
using BELLETIA.Dojo.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives each test its own folders and points GlobalInfo at them.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dojo-" + Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            Directory.CreateDirectory(Dir + "/lesson");
            GlobalInfo.CustomDataFolderPath = Dir + "/custom";
            GlobalInfo.strCommonTempFolderPath = Dir;
            GlobalInfo.currentLessonPath = Dir + "/lesson/";
            GlobalInfo.TTSType = TTSTypeFlag.None;
        }

        public virtual void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }
}
