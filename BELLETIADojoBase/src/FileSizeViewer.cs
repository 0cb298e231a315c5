/*
 * Computes the total byte size of a file or a directory tree, and scales a large size down so it
 * fits in an int. GetFilesSize uses CheckFolderOrFile to choose its branch, then recurses through
 * subdirectories adding up file lengths. Both GetFilesSizeWithMultiple overloads divide a size by
 * a base until it fits in Int32 and return the divisor through the ref parameter; the path
 * overload gets its size from GetFilesSize first.
 */
using System;
using System.IO;

namespace BELLETIA.Dojo.Base
{
    /// <summary>
    /// 計算檔案大小功能
    /// </summary>
    public class FileSizeViewer
    {
        /// <summary>
        /// 該路徑是檔案還是資料夾
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static EnumFolderOrFile CheckFolderOrFile(string strPath)
        {
            LogCtrl.MethodStart();

            // Any path that is not an existing directory is treated as a file, including a path
            // that does not exist, so that path is read through FileInfo in GetFilesSize.
            if (Directory.Exists(strPath))
            {
                return EnumFolderOrFile.FOF_Folder;
            }
            else
            {
                return EnumFolderOrFile.FOF_File;
            }
        }
        /// <summary>
        /// 獲取指定路徑下檔案總大小
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static long GetFilesSize(string strPath)
        {
            LogCtrl.MethodStart();

            long lngSum = 0;
            if (CheckFolderOrFile(strPath) == EnumFolderOrFile.FOF_Folder)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(strPath);
                DirectoryInfo[] directoryInfos = directoryInfo.GetDirectories();
                // Only the files directly inside this directory are counted here; deeper files are
                // added by the recursive calls below.
                foreach (FileInfo file in directoryInfo.GetFiles())
                {
                    lngSum += file.Length;
                }
                foreach (DirectoryInfo subDirectory in directoryInfos)
                {
                    // Each subdirectory is measured by a recursive call, which checks it again as
                    // a folder.
                    lngSum += GetFilesSize(subDirectory.FullName);
                }
            }
            else
            {
                FileInfo file = new FileInfo(strPath);
                lngSum = file.Length;
            }
            return lngSum;
        }
        /// <summary>
        /// 自動判斷檔案大小於顯示單位
        /// </summary>
        /// <param name="lngSizes"></param>
        /// <param name="intBase"></param>
        /// <param name="intMultiple"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetFilesSizeWithMultiple(long lngSizes, int intBase, ref int intMultiple)
        {
            LogCtrl.MethodStart();

            // The multiplier starts at 1, so a size already within Int32 is returned as it is with
            // a multiplier of 1.
            intMultiple = 1;
            // For example, 5,000,000,000 with base 1024 passes through the loop once and gives
            // 4,882,812 with multiplier 1024; integer division drops the remainder.
            while (lngSizes > Int32.MaxValue)
            {
                intMultiple *= intBase;
                lngSizes /= intBase;
            }
            return (int)lngSizes;
        }
        /// <summary>
        /// 檢索指定路徑檔案大小
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="intBase"></param>
        /// <param name="intMultiple"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetFilesSizeWithMultiple(string strPath, int intBase, ref int intMultiple)
        {
            LogCtrl.MethodStart();

            long lngSizes = GetFilesSize(strPath);
            intMultiple = 1;
            // This is the same scaling loop as the long overload, applied to the recursive total.
            while (lngSizes > Int32.MaxValue)
            {
                intMultiple *= intBase;
                lngSizes /= intBase;
            }
            return (int)lngSizes;
        }
    }
}
