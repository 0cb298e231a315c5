/*
 * Tests saving and reading .tts files, storing speech parameters in the application settings XML,
 * and choosing the current speech language. A .tts file saved under one language and read under
 * the other takes its parameters from the settings instead of from the file. The language choice
 * depends on the two AuthCtrl rights and on the LastLan node in the settings, which the choice may
 * also write.
 */
using System.IO;
using System.Text;
using System.Xml;
using BELLETIA.Dojo.Base;
using BELLETIA.Dojo.Base.Auth;
using BELLETIA.Dojo.Base.Xml;
using BELLETIA.Dojo.Speech;
using Xunit;

namespace Tests
{
    public class TTSFileTests : TempFolder
    {
        /// <summary>
        /// Every field gets a non-default value, so a round trip that drops or swaps any of them
        /// fails.
        /// </summary>
        private static TTSParam Param()
        {
            return new TTSParam { VoiceDB_AIT = "seiji_emo_os48", SampleRate_AIT = 22050, Volumn_AIT = 1.5, Speed_AIT = 0.8, Pitch_AIT = 1.2, Range_AIT = 0.9, EndPause_AIT = 500, VoiceDB_MS = "Mandarin", Volumn_MS = 70, Speed_MS = -3, Delay_MS = 20 };
        }

        [Fact]
        public void SaveEncryptsAndReadGivesContextAndParametersBack()
        {
            new TTSFile { Path = Dir + "/a.tts", Context = "こんにちは", Param = Param() }.Save();
            // Saving into a folder that does not exist must throw an IOException or a subclass of
            // it.
            Assert.ThrowsAny<IOException>(() => new TTSFile { Path = Dir + "/none/a.tts" }.Save());
            // The saved file must not load as plain XML, because Save encrypts it.
            Assert.Throws<XmlException>(() => new XmlDocument().Load(Dir + "/a.tts"));
            // The file was saved with the current type, None from TempFolder, so it matches.
            Assert.True(TTSFile.IsSameTTSWithCurrent(Dir + "/a.tts"));

            var read = new TTSFile(Dir + "/a.tts");
            Assert.Equal("こんにちは", read.Context);
            TTSParam p = read.Param;
            Assert.Equal(new object[] { "seiji_emo_os48", 22050, 1.5, 0.8, 1.2, 0.9, 500, "Mandarin", 70, -3, 20 },
                new object[] { p.VoiceDB_AIT, p.SampleRate_AIT, p.Volumn_AIT, p.Speed_AIT, p.Pitch_AIT, p.Range_AIT, p.EndPause_AIT, p.VoiceDB_MS, p.Volumn_MS, p.Speed_MS, p.Delay_MS });
        }

        [Fact]
        public void FileOfTheOtherLanguageTakesTheSettings()
        {
            // The file is saved while the Chinese type is current, and the settings are then saved
            // with Speed_AIT 1.75 under the Japanese type.
            GlobalInfo.TTSType = TTSTypeFlag.MultiSpeechCN;
            new TTSFile { Path = Dir + "/cn.tts", Context = "你好", Param = Param() }.Save();
            GlobalInfo.TTSType = TTSTypeFlag.MultiSpeech;
            new TTSParam { Speed_AIT = 1.75 }.SaveToAppInfoXml();

            // Read under the other language, the file's text is dropped and its parameters come
            // from the settings: Speed_AIT is 1.75 and VoiceDB_MS is empty.
            Assert.False(TTSFile.IsSameTTSWithCurrent(Dir + "/cn.tts"));
            var read = new TTSFile(Dir + "/cn.tts");
            Assert.Equal(string.Empty, read.Context);
            Assert.Equal(1.75, read.Param.Speed_AIT);
            Assert.Equal(string.Empty, read.Param.VoiceDB_MS);
        }

        [Fact]
        public void OldLayoutTakesTheOldDefaults()
        {
            // An older layout, encrypted the same way, with a Content root and an Aitalk element.
            // Its Context is read, but the test expects the default values listed, so the Speed of
            // 2 is not carried into Speed_AIT.
            FileCtrl.EnCryptoFile(Dir + "/old.tts", new MemoryStream(Encoding.UTF8.GetBytes("<Content><Context>古い</Context><Aitalk><Speed>2</Speed></Aitalk></Content>")));
            var read = new TTSFile(Dir + "/old.tts");
            Assert.Equal("古い", read.Context);
            Assert.Equal(new object[] { "akari_48", 48000, 1.0, 1.0, 800, 100 },
                new object[] { read.Param.VoiceDB_AIT, read.Param.SampleRate_AIT, read.Param.Volumn_AIT, read.Param.Speed_AIT, read.Param.EndPause_AIT, read.Param.Volumn_MS });
        }
    }

    public class TTSParamTests : TempFolder
    {
        [Fact]
        public void SaveThenLoadGivesTheValuesBackAtTwoDecimals()
        {
            new TTSParam { VoiceDB_AIT = "kenta_emo_os48", Volumn_AIT = 1.234, Pitch_AIT = 0.5, EndPause_AIT = 300, VoiceDB_MS = "cmn", Speed_MS = 4 }.SaveToAppInfoXml();
            var loaded = new TTSParam();
            loaded.LoadFromAppInfoXml();
            // Volumn_AIT 1.234 comes back as 1.23, because values are kept to two decimals.
            Assert.Equal(new object[] { "kenta_emo_os48", 1.23, 0.5, 300, "cmn", 4 },
                new object[] { loaded.VoiceDB_AIT, loaded.Volumn_AIT, loaded.Pitch_AIT, loaded.EndPause_AIT, loaded.VoiceDB_MS, loaded.Speed_MS });

            var fromBase = new TTSParam();
            // The base settings ignore what was just saved and give the defaults.
            fromBase.LoadFromBaseAppInfoXml();
            Assert.Equal(new object[] { "akari_48", 1.0, 1.0, "" },
                new object[] { fromBase.VoiceDB_AIT, fromBase.Volumn_AIT, fromBase.Pitch_AIT, fromBase.VoiceDB_MS });

            // Points both the executable and custom folders at an empty path. Loading again must
            // reset Volumn_AIT to 1.0 rather than keep the 1.23 loaded earlier.
            GlobalInfo.dojoExecutablePath = GlobalInfo.CustomDataFolderPath = Dir + "/empty";
            loaded.LoadFromAppInfoXml();
            fromBase.LoadFromBaseAppInfoXml();
            Assert.Equal(new[] { 1.0, 1.0 }, new[] { loaded.Volumn_AIT, fromBase.Volumn_AIT });
        }

        [Fact]
        public void LongVoiceNameIsShortened()
        {
            new TTSParam { VoiceDB_MS = "Microsoft Server Speech Text to Speech Voice (zh-CN, HuiHui)" }.SaveToAppInfoXml();
            var loaded = new TTSParam();
            loaded.LoadFromAppInfoXml();
            // The long name is shortened to "MSS" and keeps its parenthesised part.
            Assert.Equal("MSS (zh-CN, HuiHui)", loaded.VoiceDB_MS);
        }
    }

    public class TTSHelperTests : TempFolder
    {
        private static string LastLan()
        {
            // Returns "none" when the LastLan node is absent, so the tests can tell that nothing
            // was stored.
            return new AppInfoXml().GetNodeText("Content/TTS/LastLan", "none");
        }

        [Fact]
        public void NoRightGivesNone()
        {
            // Without either right the type is None, and nothing is written to LastLan.
            Assert.Equal(TTSTypeFlag.None, TTSHelper.GetCurrentTTSType());
            Assert.Equal("none", LastLan());
        }

        [Fact]
        public void BothRightsAndNoLastLanGiveJapaneseAndSaveIt()
        {
            AuthCtrl.boolCanTextSpeech = AuthCtrl.boolCanTextSpeechCN = true;
            // With both rights and no stored language, Japanese wins and is stored as "JP".
            Assert.Equal(TTSTypeFlag.MultiSpeech, TTSHelper.GetCurrentTTSType());
            Assert.Equal("JP", LastLan());
        }

        [Fact]
        public void StoredLanguageWithoutItsRightFallsBack()
        {
            var xml = new AppInfoXml();
            xml.SetNodeText("Content/TTS/LastLan", "JP");
            xml.Save();
            AuthCtrl.boolCanTextSpeechCN = true;
            // A stored "JP" without the Japanese right falls back to the Chinese type.
            Assert.Equal(TTSTypeFlag.MultiSpeechCN, TTSHelper.GetCurrentTTSType());
            xml.SetNodeText("Content/TTS/LastLan", "CN");
            xml.Save();
            AuthCtrl.boolCanTextSpeechCN = false;
            AuthCtrl.boolCanTextSpeech = true;
            // The fallback does not overwrite the stored language, which stays "CN".
            Assert.Equal(TTSTypeFlag.MultiSpeech, TTSHelper.GetCurrentTTSType());
            Assert.Equal("CN", LastLan());
        }
    }
}
