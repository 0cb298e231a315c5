/*
 * Stores the text of one recording together with the voice parameters used for it, as encrypted
 * XML. Save builds the XML from Context, Param and the current GlobalInfo.TTSType and hands it to
 * FileCtrl.EnCryptoFile; the path constructor decrypts it back through Read. Read and
 * IsSameTTSWithCurrent both compare the file's TTSTYPE with the current type. On a mismatch, Read
 * loads Param from the application settings instead, and files lacking the Aitalk/Volumn node get
 * a fixed parameter set.
 */
namespace BELLETIA.Dojo.Speech
{
    using System;
    using System.IO;
    using System.Xml;
    using BELLETIA.Dojo.Base;

    /// <summary>
    /// VoiceConfig
    /// </summary>
    public class TTSFile
    {
        /// <summary>
        /// Gets or sets TTS文件路徑
        /// </summary>
        public string Path { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets 欲發聲的文字
        /// </summary>
        public string Context { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets 參數
        /// </summary>
        public TTSParam Param { get; set; } = new TTSParam();

        /// <summary>
        /// Init VoiceConfig.
        /// </summary>
        public TTSFile()
        {
        }

        /// <summary>
        /// Init VoiceConfig.
        /// </summary>
        /// <param name="path">path</param>
        public TTSFile(string path)
        {
            // Read runs at construction, so the object is filled as soon as it exists. A failure
            // inside the read is only logged, leaving the defaults or whatever was set before the
            // error.
            this.Path = path;
            this.Read(this.Path);
        }

        /// <summary>
        /// 保存到文件
        /// </summary>
        public void Save()
        {
            // Writes the recording's text and both voice parameter sets as XML, encrypted into
            // Path. Errors are logged and go on to the caller.
            LogCtrl.MethodStart();
            try
            {
                // Layout: Content holds TTSTYPE, Context, an Aitalk node with seven values and a
                // MultiSpeech node with four.
                XmlDocument xmlDoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                xmlDoc.AppendChild(xmldecl);

                // 建立根節點
                XmlElement newXmlRootElement = xmlDoc.CreateElement("Content");
                xmlDoc.AppendChild(newXmlRootElement);

                XmlElement nodeTTSTYPE = xmlDoc.CreateElement("TTSTYPE");
                // The type tag comes from the program's current setting at save time, not from
                // Param: "1" for MultiSpeechCN and "0" for anything else. Read and
                // IsSameTTSWithCurrent use this same mapping.
                nodeTTSTYPE.InnerText = GlobalInfo.TTSType == TTSTypeFlag.MultiSpeechCN ? "1" : "0";
                newXmlRootElement.AppendChild(nodeTTSTYPE);

                XmlElement nodeContext = xmlDoc.CreateElement("Context");
                nodeContext.InnerText = this.Context;
                newXmlRootElement.AppendChild(nodeContext);

                XmlElement nodeAitalk = xmlDoc.CreateElement("Aitalk");
                newXmlRootElement.AppendChild(nodeAitalk);

                XmlElement nodeAitalkDBName = xmlDoc.CreateElement("DBName");
                nodeAitalkDBName.InnerText = this.Param.VoiceDB_AIT;
                nodeAitalk.AppendChild(nodeAitalkDBName);

                XmlElement nodeAitalkSampleRate = xmlDoc.CreateElement("SampleRate");
                nodeAitalkSampleRate.InnerText = this.Param.SampleRate_AIT.ToString();
                nodeAitalk.AppendChild(nodeAitalkSampleRate);

                // Read looks these nodes up by the same paths, for example Content/Aitalk/Volumn,
                // so a name changed here must be changed there too.
                XmlElement nodeAitalkVolumn = xmlDoc.CreateElement("Volumn");
                nodeAitalkVolumn.InnerText = this.Param.Volumn_AIT.ToString();
                nodeAitalk.AppendChild(nodeAitalkVolumn);

                XmlElement nodeAitalkSpeed = xmlDoc.CreateElement("Speed");
                nodeAitalkSpeed.InnerText = this.Param.Speed_AIT.ToString();
                nodeAitalk.AppendChild(nodeAitalkSpeed);

                XmlElement nodeAitalkPitch = xmlDoc.CreateElement("Pitch");
                nodeAitalkPitch.InnerText = this.Param.Pitch_AIT.ToString();
                nodeAitalk.AppendChild(nodeAitalkPitch);

                XmlElement nodeAitalkRange = xmlDoc.CreateElement("Range");
                nodeAitalkRange.InnerText = this.Param.Range_AIT.ToString();
                nodeAitalk.AppendChild(nodeAitalkRange);

                XmlElement nodeAitalkEndPause = xmlDoc.CreateElement("EndPause");
                nodeAitalkEndPause.InnerText = this.Param.EndPause_AIT.ToString();
                nodeAitalk.AppendChild(nodeAitalkEndPause);

                XmlElement nodeMultiSpeech = xmlDoc.CreateElement("MultiSpeech");
                newXmlRootElement.AppendChild(nodeMultiSpeech);

                XmlElement nodeMultiSpeechDBName = xmlDoc.CreateElement("DBName");
                nodeMultiSpeechDBName.InnerText = this.Param.VoiceDB_MS;
                nodeMultiSpeech.AppendChild(nodeMultiSpeechDBName);

                XmlElement nodeMultiSpeechVolumn = xmlDoc.CreateElement("Volumn");
                nodeMultiSpeechVolumn.InnerText = this.Param.Volumn_MS.ToString();
                nodeMultiSpeech.AppendChild(nodeMultiSpeechVolumn);

                XmlElement nodeMultiSpeechSpeed = xmlDoc.CreateElement("Speed");
                nodeMultiSpeechSpeed.InnerText = this.Param.Speed_MS.ToString();
                nodeMultiSpeech.AppendChild(nodeMultiSpeechSpeed);

                XmlElement nodeMultiSpeechDelay = xmlDoc.CreateElement("Delay");
                nodeMultiSpeechDelay.InnerText = this.Param.Delay_MS.ToString();
                nodeMultiSpeech.AppendChild(nodeMultiSpeechDelay);

                MemoryStream memoryStream = new MemoryStream();
                xmlDoc.Save(memoryStream);
                // Saving leaves the stream at its end; rewinding lets EnCryptoFile read the XML
                // from the first byte.
                memoryStream.Position = 0;

                FileCtrl.EnCryptoFile(this.Path, memoryStream);
                memoryStream.Dispose();
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(2, ex.GetType(), ex.Message, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// 讀入設定
        /// </summary>
        /// <param name="path">string</param>
        private void Read(string path)
        {
            LogCtrl.MethodStart();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(FileCtrl.DeCryptoFile(path));

                // A file without TTSTYPE, or with it empty, counts as type "0".
                string ttsType = xmlDoc.SelectSingleNode("Content/TTSTYPE")?.InnerText;
                if (string.IsNullOrEmpty(ttsType))
                {
                    ttsType = "0";  // 日文
                }

                string current = GlobalInfo.TTSType == TTSTypeFlag.MultiSpeechCN ? "1" : "0";

                if (ttsType == current)
                {
                    this.Context = xmlDoc.SelectSingleNode("Content/Context")?.InnerText;
                    // The presence of Aitalk/Volumn decides between reading each stored value and
                    // using the fixed set in the else branch. Context is read in both cases.
                    XmlNode nodeAitalkVolumn = xmlDoc.SelectSingleNode("Content/Aitalk/Volumn");

                    if (nodeAitalkVolumn != null)
                    {
                        this.Param.VoiceDB_AIT = xmlDoc.SelectSingleNode("Content/Aitalk/DBName")?.InnerText;
                        // Convert turns a missing node's null into 0, and the checks below replace
                        // that 0 with a default: SampleRate 48000, Volumn 1.0, EndPause 800 and
                        // MultiSpeech Volumn 100. Speed, Pitch, Range, Delay and MultiSpeech Speed
                        // have no fallback and stay 0. Text that is not a number throws, which
                        // ends the read with the earlier fields already set.
                        this.Param.SampleRate_AIT = Convert.ToInt32(xmlDoc.SelectSingleNode("Content/Aitalk/SampleRate")?.InnerText);
                        if (this.Param.SampleRate_AIT <= 0)
                        {
                            this.Param.SampleRate_AIT = 48000;
                        }

                        this.Param.Volumn_AIT = Convert.ToDouble(xmlDoc.SelectSingleNode("Content/Aitalk/Volumn")?.InnerText);
                        if (this.Param.Volumn_AIT <= 0.0)
                        {
                            this.Param.Volumn_AIT = 1.0;
                        }

                        this.Param.Speed_AIT = Convert.ToDouble(xmlDoc.SelectSingleNode("Content/Aitalk/Speed")?.InnerText);
                        this.Param.Pitch_AIT = Convert.ToDouble(xmlDoc.SelectSingleNode("Content/Aitalk/Pitch")?.InnerText);
                        this.Param.Range_AIT = Convert.ToDouble(xmlDoc.SelectSingleNode("Content/Aitalk/Range")?.InnerText);
                        this.Param.EndPause_AIT = Convert.ToInt32(xmlDoc.SelectSingleNode("Content/Aitalk/EndPause")?.InnerText);
                        if (this.Param.EndPause_AIT <= 0)
                        {
                            this.Param.EndPause_AIT = 800;
                        }

                        this.Param.VoiceDB_MS = xmlDoc.SelectSingleNode("Content/MultiSpeech/DBName")?.InnerText;
                        this.Param.Volumn_MS = Convert.ToInt32(xmlDoc.SelectSingleNode("Content/MultiSpeech/Volumn")?.InnerText);
                        if (this.Param.Volumn_MS <= 0)
                        {
                            this.Param.Volumn_MS = 100;
                        }

                        this.Param.Speed_MS = Convert.ToInt32(xmlDoc.SelectSingleNode("Content/MultiSpeech/Speed")?.InnerText);
                        this.Param.Delay_MS = Convert.ToInt32(xmlDoc.SelectSingleNode("Content/MultiSpeech/Delay")?.InnerText);
                    }
                    else
                    {
                        // old
                        this.Param.VoiceDB_AIT = "akari_48";
                        this.Param.SampleRate_AIT = 48000;
                        this.Param.Volumn_AIT = 1.0;
                        this.Param.Speed_AIT = 1.0;
                        this.Param.Pitch_AIT = 1.0;
                        this.Param.Range_AIT = 1.0;
                        this.Param.EndPause_AIT = 800;
                        this.Param.VoiceDB_MS = string.Empty;
                        this.Param.Volumn_MS = 100;
                        this.Param.Speed_MS = 0;
                        this.Param.Delay_MS = 0;
                    }
                }
                else
                {
                    // For a file made under the other type, Param comes from the application
                    // settings and Context keeps its prior value, which is empty for a new object.
                    this.Param.LoadFromAppInfoXml();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at level 2 and not rethrown.
                LogCtrl.WriteTrace(2, ex.GetType(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// 判斷音檔是否與當前語言一致
        /// </summary>
        /// <param name="ttsFilePath">talkFilePath</param>
        /// <returns>talkFilePath</returns>
        public static bool IsSameTTSWithCurrent(string ttsFilePath)
        {
            // Unlike Read, this method has no try block, so a missing or unreadable file raises to
            // the caller. It returns true only when the stored type, defaulting to "0", equals the
            // current one.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(FileCtrl.DeCryptoFile(ttsFilePath));

            string ttsType = xmlDoc.SelectSingleNode("Content/TTSTYPE")?.InnerText;
            if (string.IsNullOrEmpty(ttsType))
            {
                ttsType = "0";   // 日文
            }

            string current = GlobalInfo.TTSType == TTSTypeFlag.MultiSpeechCN ? "1" : "0";

            if (ttsType == current)
            {
                return true;
            }

            return false;
        }
    }
}
