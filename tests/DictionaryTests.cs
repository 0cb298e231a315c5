/*
 * Tests the Japanese user dictionary pieces. These are the semicolon-separated entry line and its
 * part-of-speech names, converting the older parenthesised Shift-JIS dictionary into the new UTF-8
 * one, the accent editor that turns a reading into moras with high/low flags and back into
 * type-length pairs, and the pause dictionary file that loads into and saves from a ListView. The
 * accent tests go through two helpers, Flags and Types, so each edit can be checked both as
 * per-mora flags and as the stored accent list.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BELLETIA.Dojo.Speech.AITalk;
using Xunit;

namespace Tests
{
    public class UserDicTests : TempFolder
    {
        /// <summary>
        /// Fields are part of speech, word, a number, reading and accents. The accent field holds
        /// comma-separated type-length pairs followed by ":*".
        /// </summary>
        private const string Line = "名詞-一般;東京;2000;トウキョウ;0-4:*";

        [Fact]
        public void LineParsesAndWritesBack()
        {
            var dic = new UserDic(Line);
            Assert.Equal(EnumPOS.N_NORMAL, dic.POSType);
            Assert.Equal("東京", dic.DspWord);
            Assert.Equal("トウキョウ", dic.Read);
            Assert.Equal(new[] { new AccentInfo { AccentType = 0, AccentLen = 4 } }, dic.AccInfoList);
            // ToString must rebuild exactly the line that was parsed.
            Assert.Equal(Line, dic.ToString());
            Assert.Equal(EnumPOS.N_PN_GROUP, new UserDic("名詞-固有名詞-組織;国連;2000;コクレン;0-4:*").POSType);
            // With AccInfoList null, the test expects the third field written as 0 and nothing
            // between the reading's semicolon and ":*".
            Assert.Equal("記号-一般;●;0;マル;:*", new UserDic("記号-一般;●;9;マル;") { AccInfoList = null }.ToString());
        }

        [Fact]
        public void MalformedAccentLeavesNoAccents()
        {
            // The second accent entry "x" has no type-length form, so the whole accent list is
            // expected empty. The part of speech and the reading still parse.
            var dic = new UserDic("名詞-固有名詞-地域-一般;渋谷;2000;シブヤ;1-3,x:*");
            Assert.Equal(EnumPOS.N_PN_PLACE_NORMAL, dic.POSType);
            Assert.Equal("シブヤ", dic.Read);
            Assert.Empty(dic.AccInfoList);
        }

        [Fact]
        public void DisplayNamesComeFromTheStringsFile()
        {
            Assert.Equal("地名", new UserDic { POSType = EnumPOS.N_PN_PLACE_NORMAL }.POSDisplayName);
            Assert.Equal("名詞", new UserDic { POSType = EnumPOS.N_NORMAL }.POSDisplayName);
            Assert.Equal(EnumPOS.NOTE_NORMAL, UserDic.GetPOSTypeByDisplayName("語尾"));
            // A display name that matches nothing falls back to N_NORMAL instead of failing.
            Assert.Equal(EnumPOS.N_NORMAL, UserDic.GetPOSTypeByDisplayName("unknown"));
        }
    }

    public class UpdateAITalkUserDicTests : TempFolder
    {
        /// <summary>
        /// Code page 932 is Shift JIS, the encoding the old dictionary and pause files are written
        /// in.
        /// </summary>
        private static readonly Encoding ShiftJis = Encoding.GetEncoding(932);
        /// <summary>
        /// The old form nests the part of speech as space-separated words, then the headword, the
        /// reading and the accent inside an ACCENT= block.
        /// </summary>
        private const string OldLine = "(品詞 (名詞 固有名詞 人名 姓)) (見出し語 (山田) (読み ヤマダ) (付加情報 {ACCENT=0-3:*})";

        [Fact]
        public void OldDictionaryBecomesTheNewOne()
        {
            // Writes two entries; the second changes the word, the reading and the accent type
            // (1-3), so the conversion must carry each one over.
            File.WriteAllText(Dir + "/old.dic", OldLine + "\r\n" + OldLine.Replace("山田", "田中").Replace("ヤマダ", "タナカ").Replace("0-3", "1-3") + "\r\n", ShiftJis);
            // The "new" folder does not exist yet; success here means the conversion creates it.
            Assert.True(UpdateAITalkUserDic.UpdateUserDic(Dir + "/old.dic", Dir + "/new/user.wdic"));
            // The output is UTF-8 and CRLF-terminated. The part-of-speech words are joined with
            // hyphens, and every line gets 2000 in the third field.
            Assert.Equal("名詞-固有名詞-人名-姓;山田;2000;ヤマダ;0-3:*\r\n名詞-固有名詞-人名-姓;田中;2000;タナカ;1-3:*\r\n",
                File.ReadAllText(Dir + "/new/user.wdic", Encoding.UTF8));
        }

        [Fact]
        public void MissingSourceExistingTargetOrBlankLineGiveFalse()
        {
            Assert.False(UpdateAITalkUserDic.UpdateUserDic(Dir + "/none.dic", Dir + "/a.wdic"));
            File.WriteAllText(Dir + "/old.dic", OldLine, ShiftJis);
            File.WriteAllText(Dir + "/b.wdic", "");
            // An existing target, even an empty one, makes the conversion refuse.
            Assert.False(UpdateAITalkUserDic.UpdateUserDic(Dir + "/old.dic", Dir + "/b.wdic"));
            File.WriteAllText(Dir + "/blank.dic", OldLine + "\r\n\r\n" + OldLine, ShiftJis);
            // A blank line between entries makes the whole conversion report false.
            Assert.False(UpdateAITalkUserDic.UpdateUserDic(Dir + "/blank.dic", Dir + "/c.wdic"));
        }
    }

    public class AccentCtrlTests : TempFolder
    {
        /// <summary>
        /// Renders each mora as its text followed by + (high) or - (low), with "[" before a phrase
        /// start and "]" after a phrase end, for example "[ト- ウ+]".
        /// </summary>
        private static string Flags(AccentCtrl ctrl)
        {
            return string.Join(" ", ctrl.Accents.Cast<Accent>().Select(a => (a.Start ? "[" : "") + a.Char + (a.Up ? "+" : "-") + (a.End ? "]" : "")));
        }

        /// <summary>
        /// Writes the editor's accents into a fresh UserDic and lists the resulting type-length
        /// pairs, for example "1-4".
        /// </summary>
        private static string Types(AccentCtrl ctrl)
        {
            var dic = new UserDic();
            ctrl.SetWordAccentByAccentList(ctrl.Accents, ref dic);
            return string.Join(",", dic.AccInfoList.Select(i => i.AccentType + "-" + i.AccentLen));
        }

        [Fact]
        public void ReadWordGivesOneAccentAMora()
        {
            var ctrl = new AccentCtrl();
            ctrl.ReadWord("トウキョウ");
            // Five kana give four moras because the small ョ joins キ. A bare reading starts low and
            // rises on the second mora.
            Assert.Equal("[ト- ウ+ キョ+ ウ+]", Flags(ctrl));
            // Mora positions start at 20 and step by 30.
            Assert.Equal(new[] { 20, 50, 80, 110 }, ctrl.Accents.Cast<Accent>().Select(a => a.X));
            ctrl.ReadWord("ヵゲツ");
            // A reading that starts with the small ヵ is expected to give no moras at all.
            Assert.Empty(ctrl.Accents);
        }

        [Fact]
        public void EditsChangeTheFlagsAndWriteBackTheTypes()
        {
            var ctrl = new AccentCtrl();
            ctrl.ReadWord(new UserDic("名詞-一般;東京;2000;トウキョウ;1-4:*"));
            // Type 1 over 4 moras means the first mora is high and the rest low.
            Assert.Equal("[ト+ ウ- キョ- ウ-]", Flags(ctrl));
            Assert.Equal("1-4", Types(ctrl));

            // Raising mora 2 raises everything up to it and drops after it, so the type becomes 3.
            // Lowering it again gives type 2.
            ctrl.Up(2);
            Assert.Equal("[ト- ウ+ キョ+ ウ-]", Flags(ctrl));
            Assert.Equal("3-4", Types(ctrl));
            ctrl.Down(2);
            Assert.Equal("2-4", Types(ctrl));
            // Lowering mora 1 is expected to give the type-1 shape, with the first mora high.
            ctrl.Down(1);
            Assert.Equal("[ト+ ウ- キョ- ウ-]", Flags(ctrl));
            ctrl.Down(0);
            Assert.Equal("0-4", Types(ctrl));

            // Separate(2) splits the phrase before mora 2, and each half becomes its own 2-mora
            // phrase of type 0.
            ctrl.Separate(2);
            Assert.Equal("[ト- ウ+] [キョ- ウ+]", Flags(ctrl));
            Assert.Equal("0-2,0-2", Types(ctrl));
            // Join(2) merges the halves back into one 4-mora type-0 phrase.
            ctrl.Join(2);
            Assert.Equal("[ト- ウ+ キョ+ ウ+]", Flags(ctrl));
        }

        [Fact]
        public void ReadWordLaysSeveralPhrasesOverTheMoras()
        {
            var ctrl = new AccentCtrl();
            ctrl.ReadWord(new UserDic("名詞-一般;東京都;2000;トウキョウト;2-4,1-1:*"));
            // The pairs fill the moras in order: 4 moras of type 2 (high only on moras 2 and 3),
            // then 1 mora of type 1.
            Assert.Equal("[ト- ウ+ キョ- ウ-] [ト+]", Flags(ctrl));
            Assert.Equal("2-4,1-1", Types(ctrl));

            ctrl.ReadWord(new UserDic("名詞-一般;本家;2000;ホンケー;1-2,0-2:*"));
            // Raising mora 1 in the first phrase must leave the second phrase's flags untouched.
            ctrl.Up(1);
            Assert.Equal("[ホ- ン+] [ケ- ー+]", Flags(ctrl));
        }
    }

    public class PauseDicTests : TempFolder
    {
        private static readonly Encoding ShiftJis = Encoding.GetEncoding(932);

        [Fact]
        public void DefaultDictionaryLoadsAndSavesBack()
        {
            PauseDic.MakeDefaultPauseDic();
            // The default file is a count header, a word line and a pause tag holding 800.
            Assert.Equal(new[] { "num:0", "●", "＜｛＆Ｐａｕ\u3000ＭＳＥＣ＝800＆｝＞" }, File.ReadAllLines(AITalkBase.PAUSE_UDIC_FULL_FILENAME, ShiftJis));

            using (var view = new ListView())
            {
                Assert.True(PauseDic.Load(view.Items));
                // Each entry loads as one ListView item: the word, then the pause length in
                // milliseconds.
                Assert.Equal(new[] { "●", "800" }, new[] { view.Items[0].SubItems[0].Text, view.Items[0].SubItems[1].Text });
                view.Items.Add(new ListViewItem(new[] { "、", "300" }));
                // After saving, a fresh ListView must load the original entry and the added one,
                // in that order.
                PauseDic.Save(view.Items);
            }
            using (var view = new ListView())
            {
                PauseDic.Load(view.Items);
                Assert.Equal(new[] { "●800", "、300" }, view.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + i.SubItems[1].Text));
            }
        }

        [Fact]
        public void FullWidthDigitsReadAsHalfWidth()
        {
            // PAUSE_UDIC_FULL_FILENAME points into custom/AITalk under Dir, so the folder has to
            // exist before writing.
            Directory.CreateDirectory(Dir + "/custom/AITalk");
            File.WriteAllText(AITalkBase.PAUSE_UDIC_FULL_FILENAME, "num:0\r\n。\r\n＜｛＆Ｐａｕ\u3000ＭＳＥＣ＝１２０＆｝＞\r\n＜｛＆Ｐａｕ\u3000ＭＳＥＣ＝５＆｝＞\r\n", ShiftJis);
            using (var view = new ListView())
            {
                // Only one item is expected from this file, and its full-width digits must come
                // back as the half-width "120".
                PauseDic.Load(view.Items);
                Assert.Single(view.Items);
                Assert.Equal("120", view.Items[0].SubItems[1].Text);
            }
        }
    }
}
