/*
 * Holds the two voice parameter sets kept for speech: fields ending in _AIT, stored under an
 * Aitalk node, and those ending in _MS, stored under MultiSpeech. Clone copies another instance's
 * values into this one. SaveToAppInfoXml writes them to the Content/TTS settings and saves, while
 * LoadFromAppInfoXml and LoadFromBaseAppInfoXml read them back with fallback text. TTSFile writes
 * and reads this same set for each recording.
 */
namespace BELLETIA.Dojo.Speech
{
    using System;
    using BELLETIA.Dojo.Base.Xml;

    /// <summary>
    /// TTSConfig
    /// </summary>
    public class TTSParam
    {
        /// <summary>
        /// Gets or sets AITALKVOICE DB Name
        /// </summary>
        public string VoiceDB_AIT { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets AITALKVOICE取樣率
        /// </summary>
        public int SampleRate_AIT { get; set; } = 48000;

        /// <summary>
        /// Gets or sets AITALKVOICE音量
        /// </summary>
        public double Volumn_AIT { get; set; } = 1.0;  // 0.1 ~ 2.0預設1.0

        /// <summary>
        /// Gets or sets AITALKVOICE 速度
        /// </summary>
        public double Speed_AIT { get; set; } = 1.0;  // 0.1 ~ 2.0預設1.0

        /// <summary>
        /// Gets or sets AITALKVOICE Pitch
        /// </summary>
        public double Pitch_AIT { get; set; } = 1.0; // 0.1 ~ 2.0預設1.0

        /// <summary>
        /// Gets or sets AITALKVOICE 語調
        /// </summary>
        public double Range_AIT { get; set; } = 1.0; // 0.1 ~ 2.0預設1.0

        /// <summary>
        /// Gets or sets AITALKVOICE 分段停頓時間(毫秒)
        /// </summary>
        public int EndPause_AIT { get; set; } = 800; // 100 ~ 1000預設800

        /// <summary>
        /// Gets or sets Local DB Name
        /// </summary>
        public string VoiceDB_MS { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets MSVOICE Volumn
        /// </summary>
        public int Volumn_MS { get; set; } = 100;

        /// <summary>
        /// Gets or sets MSVOICE 速度
        /// </summary>
        public int Speed_MS { get; set; }  // -10 ~ 10 預設0

        /// <summary>
        /// Gets or sets 斷行延遲
        /// </summary>
        public int Delay_MS { get; set; }  // 毫秒

        /// <summary>
        /// 複製參數
        /// </summary>
        /// <param name="param">param</param>
        public void Clone(TTSParam param)
        {
            // Copies each value from param into this instance rather than making a new object; a
            // null param throws NullReferenceException.
            this.VoiceDB_AIT = param.VoiceDB_AIT;
            this.SampleRate_AIT = param.SampleRate_AIT;
            this.Volumn_AIT = param.Volumn_AIT;
            this.Speed_AIT = param.Speed_AIT;
            this.Pitch_AIT = param.Pitch_AIT;
            this.Range_AIT = param.Range_AIT;
            this.EndPause_AIT = param.EndPause_AIT;
            this.VoiceDB_MS = param.VoiceDB_MS;
            this.Volumn_MS = param.Volumn_MS;
            this.Speed_MS = param.Speed_MS;
            this.Delay_MS = param.Delay_MS;
            this.EndPause_AIT = param.EndPause_AIT;
        }

        /// <summary>
        /// 保存參數到AppInfo
        /// </summary>
        public void SaveToAppInfoXml()
        {
            // Doubles are written with two decimals, so a volume of 1.234 is stored as "1.23" and
            // reads back rounded. Integers are written in full.
            AppInfoXml appInfoXml = new AppInfoXml();
            appInfoXml.SetNodeText("Content/TTS/Aitalk/DBName", this.VoiceDB_AIT);
            appInfoXml.SetNodeText("Content/TTS/Aitalk/SampleRate", this.SampleRate_AIT.ToString());
            appInfoXml.SetNodeText("Content/TTS/Aitalk/Volumn", this.Volumn_AIT.ToString("0.00"));
            appInfoXml.SetNodeText("Content/TTS/Aitalk/Speed", this.Speed_AIT.ToString("0.00"));
            appInfoXml.SetNodeText("Content/TTS/Aitalk/Pitch", this.Pitch_AIT.ToString("0.00"));
            appInfoXml.SetNodeText("Content/TTS/Aitalk/Range", this.Range_AIT.ToString("0.00"));
            appInfoXml.SetNodeText("Content/TTS/Aitalk/EndPause", this.EndPause_AIT.ToString());

            appInfoXml.SetNodeText("Content/TTS/MultiSpeech/DBName", this.VoiceDB_MS);
            appInfoXml.SetNodeText("Content/TTS/MultiSpeech/Volumn", this.Volumn_MS.ToString());
            appInfoXml.SetNodeText("Content/TTS/MultiSpeech/Speed", this.Speed_MS.ToString());
            appInfoXml.SetNodeText("Content/TTS/MultiSpeech/Delay", this.Delay_MS.ToString());
            appInfoXml.Save();
        }

        /// <summary>
        /// 從AppInfo讀取參數
        /// </summary>
        public void LoadFromAppInfoXml()
        {
            AppInfoXml appInfoXml = new AppInfoXml();
            // The second argument is the fallback text passed to GetNodeText. The fallbacks match
            // the property defaults, except the Aitalk DBName, which falls back to "akari_48"
            // instead of an empty string.
            this.VoiceDB_AIT = appInfoXml.GetNodeText("Content/TTS/Aitalk/DBName", "akari_48");
            // Stored text is parsed with Convert and there is no try block here, so a value that
            // is not a number throws out of this method.
            this.SampleRate_AIT = Convert.ToInt32(appInfoXml.GetNodeText("Content/TTS/Aitalk/SampleRate", "48000"));
            this.Volumn_AIT = Convert.ToDouble(appInfoXml.GetNodeText("Content/TTS/Aitalk/Volumn", "1.00"));
            this.Speed_AIT = Convert.ToDouble(appInfoXml.GetNodeText("Content/TTS/Aitalk/Speed", "1.00"));
            this.Pitch_AIT = Convert.ToDouble(appInfoXml.GetNodeText("Content/TTS/Aitalk/Pitch", "1.00"));
            this.Range_AIT = Convert.ToDouble(appInfoXml.GetNodeText("Content/TTS/Aitalk/Range", "1.00"));
            this.EndPause_AIT = Convert.ToInt32(appInfoXml.GetNodeText("Content/TTS/Aitalk/EndPause", "800"));

            this.VoiceDB_MS = appInfoXml.GetNodeText("Content/TTS/MultiSpeech/DBName", string.Empty);
            // A stored name containing the long prefix is shortened, so "Microsoft Server Speech
            // Text to Speech Voice (x)" becomes "MSS (x)". Other names pass through unchanged.
            if (this.VoiceDB_MS.Contains("Microsoft Server Speech Text to Speech Voice"))
            {
                this.VoiceDB_MS = this.VoiceDB_MS.Replace("Microsoft Server Speech Text to Speech Voice", "MSS");
            }

            this.Volumn_MS = Convert.ToInt32(appInfoXml.GetNodeText("Content/TTS/MultiSpeech/Volumn", "100"));

            this.Speed_MS = Convert.ToInt32(appInfoXml.GetNodeText("Content/TTS/MultiSpeech/Speed", "0"));
            this.Delay_MS = Convert.ToInt32(appInfoXml.GetNodeText("Content/TTS/MultiSpeech/Delay", "0"));
        }

        /// <summary>
        /// 從BaseAppInfo讀取參數
        /// </summary>
        public void LoadFromBaseAppInfoXml()
        {
            // Uses the same keys, fallbacks, parsing and name shortening as LoadFromAppInfoXml,
            // but each value comes through GetNodeTextBase instead of GetNodeText.
            AppInfoXml appInfoXml = new AppInfoXml();
            this.VoiceDB_AIT = appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/DBName", "akari_48");
            this.SampleRate_AIT = Convert.ToInt32(appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/SampleRate", "48000"));
            this.Volumn_AIT = Convert.ToDouble(appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/Volumn", "1.00"));
            this.Speed_AIT = Convert.ToDouble(appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/Speed", "1.00"));
            this.Pitch_AIT = Convert.ToDouble(appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/Pitch", "1.00"));
            this.Range_AIT = Convert.ToDouble(appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/Range", "1.00"));
            this.EndPause_AIT = Convert.ToInt32(appInfoXml.GetNodeTextBase("Content/TTS/Aitalk/EndPause", "800"));

            this.VoiceDB_MS = appInfoXml.GetNodeTextBase("Content/TTS/MultiSpeech/DBName", string.Empty);
            if (this.VoiceDB_MS.Contains("Microsoft Server Speech Text to Speech Voice"))
            {
                this.VoiceDB_MS = this.VoiceDB_MS.Replace("Microsoft Server Speech Text to Speech Voice", "MSS");
            }

            this.Volumn_MS = Convert.ToInt32(appInfoXml.GetNodeTextBase("Content/TTS/MultiSpeech/Volumn", "100"));

            this.Speed_MS = Convert.ToInt32(appInfoXml.GetNodeTextBase("Content/TTS/MultiSpeech/Speed", "0"));
            this.Delay_MS = Convert.ToInt32(appInfoXml.GetNodeTextBase("Content/TTS/MultiSpeech/Delay", "0"));
        }
    }
}
