/*
 * Converts a Shift-JIS user dictionary in the older line format into a new UTF-8 file.
 * LoadUserDic3331 reads the source, rejects it if it holds a blank line, and turns each non-empty
 * CRLF-separated line into a UserDicUp. UpdateUserDic then writes each entry's ToString text,
 * followed by CRLF, into the target. The conversion runs only when the source exists and the
 * target does not. Every failure path returns false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;

namespace BELLETIA.Dojo.Speech.AITalk
{
    public class UpdateAITalkUserDic
    {

        /// <summary>
        /// Returns null for a missing or empty file, a rejected file, or any exception. This
        /// includes a malformed accent pair thrown by the UserDicUp constructor, so one bad line
        /// discards the whole file.
        /// </summary>
        private static System.Collections.Generic.List<UserDicUp> LoadUserDic3331(string userDicPath)
        {
            try
            {
                if (File.Exists(userDicPath))
                {
                    FileStream fs = new FileStream(userDicPath, FileMode.Open, FileAccess.Read);
                    StreamReader sr = new StreamReader(fs, Encoding.GetEncoding(AITalkBase.INT_AITALK_SHIFT_JIS));//code = shift_jis
                    string fileData = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();

                    if (fileData.Length > 0)
                    {
                        // A line break followed by a blank line rejects the whole file, and the
                        // method returns null.
                        Regex endReg = new Regex("\\n[\\s| ]*\\r");
                        if (endReg.IsMatch(fileData))
                            return null;

                        fileData = fileData.Trim();

                        // Splits on CRLF only. Trim has already removed the trailing blank lines.
                        Regex retDic = new Regex("\r\n");
                        string[] dicData = retDic.Split(fileData);
                        if (dicData != null)
                        {
                            System.Collections.Generic.List<UserDicUp> retUserDicList = new System.Collections.Generic.List<UserDicUp>();

                            foreach (string data in dicData)
                            {
                                // Lines that are only whitespace after the split are skipped, and
                                // each kept line is trimmed before it is parsed.
                                if (data.Trim().Length > 0)
                                {
                                    UserDicUp userDicUp = new UserDicUp(data.Trim());
                                    retUserDicList.Add(userDicUp);
                                }
                            }
                            return retUserDicList;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 3331以降版のaitalk.exe用ユーザー辞書を更新する。
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="desFilePath"></param>
        /// <returns></returns>
        public static bool UpdateUserDic(string sourceFilePath, string desFilePath)
        {
            try
            {
                if (!File.Exists(sourceFilePath))
                    return false;

                // An existing target is never overwritten. Once a conversion has produced a file,
                // later calls return false and leave that file as it is.
                if (File.Exists(desFilePath))
                    return false;

                DirectoryInfo desInfo = new DirectoryInfo(Path.GetDirectoryName(desFilePath));
                if (!Directory.Exists(desInfo.FullName))
                    Directory.CreateDirectory(desInfo.FullName);

                List<UserDicUp> list = LoadUserDic3331(sourceFilePath);

                bool isCreateFile = false;

                // A null list skips file creation entirely, and isCreateFile stays false.
                if (list != null)
                {
                    FileStream fs = null;
                    StreamWriter sw = null;
                    try
                    {
                        fs = new FileStream(desFilePath, FileMode.Create, FileAccess.ReadWrite);
                        sw = new StreamWriter(fs, Encoding.UTF8);
                        StringBuilder sb = new StringBuilder();
                        foreach (UserDicUp line in list)
                        {
                            // Every entry, the last one included, is followed by CRLF. The whole
                            // text is built before a single Write call.
                            sb.Append(line.ToString());
                            sb.Append("\r\n");
                        }

                        if (sb.Length > 0)
                        {
                            sw.Write(sb.ToString());
                            isCreateFile = true;
                        }

                        sw.Close();
                        fs.Close();
                    }
                    catch (Exception)
                    {
                        // On a write error, both streams are closed and false is returned. The
                        // target file opened with FileMode.Create stays on disk, so a retry stops
                        // at the existence check above.
                        if (sw != null)
                            sw.Close();

                        if (fs != null)
                            fs.Close();

                        return false;
                    }

                }

                // A source that parses to an empty list leaves a zero-length target file and
                // returns false.
                return isCreateFile;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
