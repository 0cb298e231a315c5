/*
 * Keeps an editable pitch-accent model of one katakana reading as a list of Accent moras. Each
 * mora is flagged Start or End to mark accent-phrase bounds, and Up for high pitch. ReadWord
 * splits a reading into moras, merging a kana with a following small kana, and when given a
 * UserDic it lays that dictionary's AccentInfo list over them. Up, Down, Separate and Join then
 * edit the flags in place, and SetWordAccentByAccentList turns the flags back into AccentInfo
 * entries on a UserDic. Up and Down treat the silent moras ッ, ン and ー specially when deciding
 * where a rise or fall may sit.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using BELLETIA.Dojo.Base;


namespace BELLETIA.Dojo.Speech.AITalk
{
    /// <summary>
    /// An instance holds one reading's moras in arrayListAccents. Up, Down, Separate and Join index
    /// that list, so ReadWord or the Accents setter has to fill it first.
    /// </summary>
    public class AccentCtrl
    {
        /// <summary>
        /// Accent objects in reading order, one per displayed mora. ReadWord and the Accents setter
        /// replace the whole list; the edit methods only change flags on its items, not its length.
        /// </summary>
        private ArrayList arrayListAccents = new ArrayList();                          //アクセント用
        private Regex regexObjectSmall = new Regex(STR_REGEX_SMALL);                   //小さい音を表現する文字
        /// <summary>
        /// Up, Down and the two silent-mora counters use this to decide where a rise or a fall may
        /// sit.
        /// </summary>
        private Regex regexObjectNone = new Regex(STR_REGEX_NONE);                     //無音を表現する文字
        private Regex regexObjectUpDown = new Regex(STR_REGEX_UPDOWN);                 //上下子音
        private Regex regexObjectAccentMark = new Regex(STR_REGEX_ACCENT_MARK);        //アクセント句読みの特殊なアレ
        /// <summary>
        /// If a reading contains one of these, ReadWord(string) builds no moras and leaves Accents
        /// empty.
        /// </summary>
        private Regex regexCanNotShowChar = new Regex(STR_CAN_NOT_SHOW_CHAR);          //表示できない文字
        private const string STR_REGEX_SMALL = "[ァ,ィ,ゥ,ェ,ォ,ヵ,ヶ,ャ,ュ,ョ,ヮ]";                   //小さな文字の正規表現文字列
        private const string STR_REGEX_NONE = "[ッ,ン,ー]";                                           //無音の正規表現文字列
        private const string STR_REGEX_UPDOWN = "[＾,！]";                                            //上昇ー言の正規表現文字列
        private const string STR_REGEX_ACCENT_MARK = "[＾,！,｜,＠]";                                  //アクセント句の正規表現文字列
        private const string STR_CAN_NOT_SHOW_CHAR = "[ヵ,ヶ]";                                       //表示できない正規表現文字列
        /// <summary>
        /// Comma-joined list of two-kana pairs, each a full-size kana followed by a small one.
        /// ReadWord tests a two-character slice against it with string.Contains and, on a hit,
        /// keeps the pair as a single mora.
        /// </summary>
        private const string STR_SHOW_AS_ONE_CHAR = "アァ,アィ,アゥ,アェ,アォ,アャ,アュ,アョ,イァ,イィ,イゥ,イェ,イォ,イャ,イュ,イョ,ウァ,ウィ,ウゥ,ウェ,ウォ,ウャ,ウュ,ウョ,エァ,エィ,エゥ,エェ,エォ,エャ,エュ,エョ,オァ,オィ,オゥ,オェ,オォ,オャ,オュ,オョ,カァ,カィ,カゥ,カェ,カォ,カャ,カュ,カョ,キァ,キィ,キゥ,キェ,キォ,キャ,キュ,キョ,クァ,クィ,クゥ,クェ,クォ,クャ,クュ,クョ,ケァ,ケィ,ケゥ,ケェ,ケォ,ケャ,ケュ,ケョ,コァ,コィ,コゥ,コェ,コォ,コャ,コュ,コョ,サァ,サィ,サゥ,サェ,サォ,サャ,サュ,サョ,シァ,シィ,シゥ,シェ,シォ,シャ,シュ,ショ,スァ,スィ,スゥ,スェ,スォ,スャ,スュ,スョ,セァ,セィ,セゥ,セェ,セォ,セャ,セュ,セョ,ソァ,ソィ,ソゥ,ソェ,ソォ,ソャ,ソュ,ソョ,タァ,タィ,タゥ,タェ,タォ,タャ,タュ,タョ,チァ,チィ,チゥ,チェ,チォ,チャ,チュ,チョ,ツァ,ツィ,ツゥ,ツェ,ツォ,ツャ,ツュ,ツョ,テァ,ティ,テゥ,テェ,テォ,テャ,テュ,テョ,トァ,トィ,トゥ,トェ,トォ,トャ,トュ,トョ,ナァ,ナィ,ナゥ,ナェ,ナォ,ナャ,ナュ,ナョ,ニァ,ニィ,ニゥ,ニェ,ニォ,ニャ,ニュ,ニョ,ヌァ,ヌィ,ヌゥ,ヌェ,ヌォ,ヌャ,ヌュ,ヌョ,ネァ,ネィ,ネゥ,ネェ,ネォ,ネャ,ネュ,ネョ,ノァ,ノィ,ノゥ,ノェ,ノォ,ノャ,ノュ,ノョ,ハァ,ハィ,ハゥ,ハェ,ハォ,ハャ,ハュ,ハョ,ヒァ,ヒィ,ヒゥ,ヒェ,ヒォ,ヒャ,ヒュ,ヒョ,ファ,フィ,フゥ,フェ,フォ,フャ,フュ,フョ,ヘァ,ヘィ,ヘゥ,ヘェ,ヘォ,ヘャ,ヘュ,ヘョ,ホァ,ホィ,ホゥ,ホェ,ホォ,ホャ,ホュ,ホョ,マァ,マィ,マゥ,マェ,マォ,マャ,マュ,マョ,ミァ,ミィ,ミゥ,ミェ,ミォ,ミャ,ミュ,ミョ,ムァ,ムィ,ムゥ,ムェ,ムォ,ムャ,ムュ,ムョ,メァ,メィ,メゥ,メェ,メォ,メャ,メュ,メョ,モァ,モィ,モゥ,モェ,モォ,モャ,モュ,モョ,ヤァ,ヤィ,ヤゥ,ヤェ,ヤォ,ヤャ,ヤュ,ヤョ,ユァ,ユィ,ユゥ,ユェ,ユォ,ユャ,ユュ,ユョ,ヨァ,ヨィ,ヨゥ,ヨェ,ヨォ,ヨャ,ヨュ,ヨョ,ラァ,ラィ,ラゥ,ラェ,ラォ,ラャ,ラュ,ラョ,リァ,リィ,リゥ,リェ,リォ,リャ,リュ,リョ,ルァ,ルィ,ルゥ,ルェ,ルォ,ルャ,ルュ,ルョ,レァ,レィ,レゥ,レェ,レォ,レャ,レュ,レョ,ロァ,ロィ,ロゥ,ロェ,ロォ,ロャ,ロュ,ロョ,ワァ,ワィ,ワゥ,ワェ,ワォ,ワャ,ワュ,ワョ,ヲァ,ヲィ,ヲゥ,ヲェ,ヲォ,ヲャ,ヲュ,ヲョ,ガァ,ガィ,ガゥ,ガェ,ガォ,ガャ,ガュ,ガョ,ギァ,ギィ,ギゥ,ギェ,ギォ,ギャ,ギュ,ギョ,グァ,グィ,グゥ,グェ,グォ,グャ,グュ,グョ,ゲァ,ゲィ,ゲゥ,ゲェ,ゲォ,ゲャ,ゲュ,ゲョ,ゴァ,ゴィ,ゴゥ,ゴェ,ゴォ,ゴャ,ゴュ,ゴョ,ザァ,ザィ,ザゥ,ザェ,ザォ,ザャ,ザュ,ザョ,ジァ,ジィ,ジゥ,ジェ,ジォ,ジャ,ジュ,ジョ,ズァ,ズィ,ズゥ,ズェ,ズォ,ズャ,ズュ,ズョ,ゼァ,ゼィ,ゼゥ,ゼェ,ゼォ,ゼャ,ゼュ,ゼョ,ゾァ,ゾィ,ゾゥ,ゾェ,ゾォ,ゾャ,ゾュ,ゾョ,ダァ,ダィ,ダゥ,ダェ,ダォ,ダャ,ダュ,ダョ,ヂァ,ヂィ,ヂゥ,ヂェ,ヂォ,ヂャ,ヂュ,ヂョ,ヅァ,ヅィ,ヅゥ,ヅェ,ヅォ,ヅャ,ヅュ,ヅョ,デァ,ディ,デゥ,デェ,デォ,デャ,デュ,デョ,ドァ,ドィ,ドゥ,ドェ,ドォ,ドャ,ドュ,ドョ,バァ,バィ,バゥ,バェ,バォ,バャ,バュ,バョ,ビァ,ビィ,ビゥ,ビェ,ビォ,ビャ,ビュ,ビョ,ブァ,ブィ,ブゥ,ブェ,ブォ,ブャ,ブュ,ブョ,ベァ,ベィ,ベゥ,ベェ,ベォ,ベャ,ベュ,ベョ,ボァ,ボィ,ボゥ,ボェ,ボォ,ボャ,ボュ,ボョ,パァ,パィ,パゥ,パェ,パォ,パャ,パュ,パョ,ピァ,ピィ,ピゥ,ピェ,ピォ,ピャ,ピュ,ピョ,プァ,プィ,プゥ,プェ,プォ,プャ,プュ,プョ,ペァ,ペィ,ペゥ,ペェ,ペォ,ペャ,ペュ,ペョ,ポァ,ポィ,ポゥ,ポェ,ポォ,ポャ,ポュ,ポョ";

        /// <summary>
        /// X of the first mora; ReadWord places each later mora 30 further right, so moras 0, 1 and
        /// 2 sit at 20, 50 and 80.
        /// </summary>
        private const int INT_START_LOCATION = 20;

        #region "プロパティ"

        /// <summary>
        /// The getter hands out the live list, so changes made through it are seen by every edit
        /// method; the setter swaps in a different list.
        /// </summary>
        public ArrayList Accents
        {
            set
            {
                arrayListAccents = value;
            }
            get
            {
                return arrayListAccents;
            }
        }

        #endregion

        #region "外部I/F"

        /// <summary>
        /// 上げる
        /// </summary>
        /// <param name="intIndex"></param>
        public void Up(int intIndex)
        {
            LogCtrl.MethodStart();
            try
            {
                // Raises the mora at intIndex and reshapes its phrase: a phrase start becomes type
                // 1 (only the first mora high), and any other mora becomes the last high mora
                // after a low first one. A negative index fails on the list access and is logged
                // by the catch below.
                if (Accents != null && intIndex < Accents.Count)
                {
                    Accent obj = Accents[intIndex] as Accent;                                               //今回、上げるオブジェクト

                    //上げるオブジェクトがすでに上がっていたら、何もしない
                    if (!obj.Up)
                    {
                        // Index of the Start of the phrase the loop is in. It is updated as the
                        // loop passes each Start, so when i reaches intIndex it points at that
                        // phrase's first mora.
                        int intStartIndex = 0;
                        for (int i = 0; i < Accents.Count; i++)
                        {
                            Accent obj2 = Accents[i] as Accent;                                                 //ループ中のオブジェクト
                            // The target is itself a phrase start. This is checked before
                            // intStartIndex is updated, and the branch handles the whole case
                            // before leaving the loop.
                            if (i == intIndex && obj2.Start)
                            {
                                // A silent mora cannot carry a type 1 rise, so the start stays low
                                // and nothing else changes.
                                if (regexObjectNone.IsMatch(obj2.Char))
                                {
                                    obj2.Up = false;
                                    break;
                                }
                                else
                                {
                                    // Type 1: the start goes high, and the loop below sets each
                                    // later mora low up to and including the phrase End.
                                    obj2.Up = true;
                                    if (!obj2.End)                                                                  //一文字かつ上げの場合って、最後の文字かもしれない
                                    {
                                        for (int index = i + 1; index <= Accents.Count; index++)
                                        {
                                            Accent objNext = Accents[index] as Accent;
                                            objNext.Up = false;
                                            if (objNext.End)
                                                break;
                                        }
                                    }
                                    break;
                                }
                            }

                            if (obj2.Start)
                                intStartIndex = i;

                            // Target inside a phrase: the first mora goes low and the moras after
                            // it up to the target go high. For [L,H,L,L] and intIndex 2 the result
                            // is [L,H,H,L]; moras after the target are not touched.
                            if (i == intIndex)
                            {
                                (Accents[intStartIndex] as Accent).Up = false;                                                              //一文字目はさげる
                                for (int j = intStartIndex + 1; j <= intIndex; j++)                          //一文字から自分自身まではあげる
                                {
                                    (Accents[j] as Accent).Up = true;
                                }

                                #region "上げる文字が小さな相手の場合、その文字も上げる処理"
                                // A silent mora cannot be the last high mora. The rise is carried
                                // over the silent moras that follow, plus one more mora. For
                                // example, if ン is raised and one more silent mora follows, the
                                // two moras after ン are also raised. The carry stops at the
                                // phrase's End and never reaches the next phrase.
                                if (regexObjectNone.IsMatch((Accents[intIndex] as Accent).Char))
                                {
                                    int intSmallTUNum = GetSmallTUNumAfter(Accents, intIndex);
                                    int intEndIndex = intIndex + intSmallTUNum + 1;
                                    // The loop tests the previous mora's End before writing, so
                                    // the phrase's End mora can still be raised but nothing after
                                    // it is.
                                    for (int k = intIndex + 1; k <= intEndIndex && !(Accents[k - 1] as Accent).End; k++)
                                    {
                                        (Accents[k] as Accent).Up = true;
                                    }
                                }
                                #endregion

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors such as an index past the list end are only traced at level 2; flags
                // changed before the error stay changed.
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
        }

        /// <summary>
        /// 下げる
        /// </summary>
        /// <param name="intIndex"></param>
        public void Down(int intIndex)
        {
            LogCtrl.MethodStart();
            try
            {
                // Lowers a high mora and reshapes its phrase; a mora that is already low is left
                // alone. Like Up, it finds the phrase start by scanning from index 0, then picks a
                // case from the target's distance to that start.
                if (Accents != null && intIndex < Accents.Count)
                {
                    Accent objTarget = Accents[intIndex] as Accent;
                    if (objTarget.Up)       //おりている音は下げようがないので無視
                    {
                        int intStartIndex = 0;
                        for (int i = 0; i < Accents.Count; i++)
                        {
                            Accent obj = Accents[i] as Accent;
                            if (obj.Start)
                                intStartIndex = i;

                            // Only the target position is handled; earlier iterations just track
                            // the latest Start.
                            if (i != intIndex)
                                continue;

                            int intStartToTargetLen = intIndex - intStartIndex;

                            switch (intStartToTargetLen)
                            {
                                case 0:         //スタートと対象が同じだったら、そのまま下げるだけ
                                    // Lowering a type 1 start turns the phrase into type 0, so the
                                    // moras after the start become high.
                                    SetTo0Type(Accents, intStartIndex);
                                    break;
                                // The target is the second mora. If the first mora is not silent,
                                // the phrase becomes type 1: start high, the rest up to End low.
                                case 1:
                                    // The only mora directly before the target here is the start
                                    // itself, so this count is 0 or 1.
                                    int intSmallTUCharNum = GetSmallTUNumBefore(Accents, intIndex);
                                    if (intSmallTUCharNum <= 0)
                                    {
                                        (Accents[intStartIndex] as Accent).Up = true;
                                        for (int j = intStartIndex + 1; j < Accents.Count; j++)
                                        {
                                            Accent objNext = Accents[j] as Accent;
                                            objNext.Up = false;
                                            if (objNext.End)
                                                break;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        // The start is silent and cannot hold the only high pitch,
                                        // so the phrase is made type 0 instead.
                                        SetTo0Type(Accents, intStartIndex);
                                        break;
                                    }
                                default:
                                    // Target two or more moras past the start: the fall moves back
                                    // over any silent moras right before it. With start 0, target
                                    // 3 and a silent mora at 2, lowering begins at 2, so [L,H,H,H]
                                    // becomes [L,H,L,L].
                                    int intSmallTUNum = GetSmallTUNumBefore(Accents, intIndex);
                                    // If that walk back lands on the phrase start, no high mora
                                    // would remain before the fall, so the phrase becomes type 0.
                                    if ((Accents[intIndex - intSmallTUNum] as Accent).Start)
                                    {
                                        SetTo0Type(Accents, intStartIndex);
                                        break;
                                    }
                                    else
                                    {
                                        // From the first of those silent moras (or the target
                                        // itself) through the phrase End, all go low; moras before
                                        // it keep their flags.
                                        for (int k = (intIndex - intSmallTUNum); k < Accents.Count; k++)
                                        {
                                            Accent objNext = Accents[k] as Accent;
                                            objNext.Up = false;
                                            if (objNext.End)
                                                break;
                                        }
                                    }
                                    break;
                            }
                            // Leaves the scan once the target has been handled.
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
        }

        #region "下げる時に使うメソッド"

        /// <summary>
        /// 0型に設定する
        /// </summary>
        /// <param name="arrAcc"></param>
        /// <param name="intStart"></param>
        private void SetTo0Type(ArrayList arrAcc, int intStart)
        {
            LogCtrl.MethodStart();
            try
            {
                // Makes the phrase starting at intStart type 0: its first mora low, and each mora
                // after it up to End high. Callers pass Accents, which is the list written here. A
                // single-mora phrase only has its one mora lowered.
                if (arrAcc != null)
                {
                    Accent obj = Accents[intStart] as Accent;
                    obj.Up = false;

                    if (!obj.End)
                    {
                        for (int i = (intStart + 1); i < Accents.Count; i++)
                        {
                            Accent objNext = Accents[i] as Accent;
                            objNext.Up = true;
                            if (objNext.End)
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
        }

        /// <summary>
        /// 小さい文字の数をカウントする
        /// </summary>
        /// <param name="arrAcc"></param>
        /// <param name="intStart"></param>
        /// <returns></returns>
        private int GetSmallTUNumBefore(ArrayList arrAcc, int intStart)
        {
            LogCtrl.MethodStart();
            int intTUCharNum = 0;
            try
            {
                if (arrAcc != null)
                {

                    // Walks backward from the mora before intStart, counting consecutive silent
                    // moras. It stops at the first non-silent one or after counting a silent
                    // phrase Start. [カ,ッ,ー,タ] with intStart 3 gives 2; intStart 0 gives 0.
                    for (int i = (intStart - 1); i >= 0; i--)
                    {
                        Accent objNext = Accents[i] as Accent;
                        if (!regexObjectNone.IsMatch(objNext.Char))
                            break;
                        else
                            intTUCharNum++;

                        if (objNext.Start)
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
            // On an exception, the count gathered so far is returned.
            return intTUCharNum;
        }

        /// <summary>
        /// 小さい文字の数をカウント
        /// </summary>
        /// <param name="arrAcc"></param>
        /// <param name="intStart"></param>
        /// <returns></returns>
        private int GetSmallTUNumAfter(ArrayList arrAcc, int intStart)
        {
            LogCtrl.MethodStart();
            int intTUCharNum = 0;
            try
            {
                if (arrAcc != null)
                {

                    // Walks forward from the mora after intStart, counting consecutive silent
                    // moras. It stops at the first non-silent one, or after counting the phrase
                    // End, so the count does not cross into the next phrase.
                    for (int i = (intStart + 1); i >= 0; i++)
                    {
                        Accent objNext = Accents[i] as Accent;
                        if (!regexObjectNone.IsMatch(objNext.Char))
                            break;
                        else
                            intTUCharNum++;

                        if (objNext.End)
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
            // On an exception, the count gathered so far is returned.
            return intTUCharNum;
        }
        #endregion

        #endregion

        #region "係り受けの分割処理"

        /// <summary>
        /// Splits the phrase containing intSelIndex so that a new phrase starts there: the previous
        /// mora becomes an End and this mora a Start. The new phrase's opening is then fixed from
        /// its first two moras; the earlier phrase's pitch flags are not changed. There is no catch
        /// here, so list errors reach the caller.
        /// </summary>
        public void Separate(int intSelIndex)
        {
            LogCtrl.MethodStart();
            if (Accents != null && Accents.Count > intSelIndex)
            {
                if (intSelIndex > 0)
                    (Accents[intSelIndex - 1] as Accent).End = true;

                Accent acc = Accents[intSelIndex] as Accent;
                acc.Start = true;
                if (!acc.End && intSelIndex + 1 < Accents.Count)
                {
                    Accent accNext = Accents[intSelIndex + 1] as Accent;
                    bool boolStartUp = acc.Up;
                    bool boolNextUp = accNext.Up;
                    // If both are high, lowering the new start gives the low-then-high opening and
                    // later moras stay as they are. If one is high and one low, the pair is kept
                    // as it stands.
                    if ((boolStartUp && boolNextUp))
                    {
                        acc.Up = false;
                        return;
                    }
                    else if (!boolStartUp && !boolNextUp)
                    {
                        // If both are low, the phrase is made type 0 by raising each mora from the
                        // second through End.
                        for (int i = intSelIndex + 1; i < Accents.Count; i++)
                        {
                            Accent accNextNext = Accents[i] as Accent;
                            accNextNext.Up = true;
                            if (accNextNext.End)
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region "係り受け結合処理"

        /// <summary>
        /// Merges the phrase starting at intSelIndex into the one before it. Phrases [L,H] and
        /// [H,L,L] joined at 2 become [L,H,H,L,L]: the moras from the earlier Start's successor to
        /// intSelIndex go high, that Start goes low, and later moras keep their flags.
        /// </summary>
        public void Join(int intSelIndex)
        {
            LogCtrl.MethodStart();
            if (Accents != null && Accents.Count > intSelIndex)
            {
                if (intSelIndex > 0)
                    (Accents[intSelIndex - 1] as Accent).End = false;

                Accent acc = Accents[intSelIndex] as Accent;
                acc.Start = false;
                // When the joined mora is its own End (a one-mora phrase) or the last mora, only
                // the Start and End flags change.
                if (!acc.End && intSelIndex + 1 < Accents.Count)
                {
                    acc.Up = true;

                    for (int i = intSelIndex - 1; i >= 0; i--)
                    {
                        Accent accNext = Accents[i] as Accent;
                        if (accNext.Start)
                        {
                            accNext.Up = false;
                            return;
                        }
                        else
                            accNext.Up = true;
                    }
                }
            }
        }

        #endregion

        #region "アクセント取得"

        /// <summary>
        /// Rebuilds userDic.AccInfoList from mora flags, one AccentInfo per phrase in order. A high
        /// phrase Start gives type 1. Otherwise, with n high non-start moras, the type is 0 when n
        /// is 0 or when every mora after the first is high, else n + 1.
        /// </summary>
        public void SetWordAccentByAccentList(ArrayList arrAccent, ref UserDic userDic)
        {
            LogCtrl.MethodStart();
            try
            {
                if (arrAccent != null && userDic != null)
                {
                    // intUpNum counts high moras after the start, intCharNum counts moras in the
                    // current phrase, and boolUp marks a type 1 phrase; all three reset at each
                    // End.
                    int intUpNum = 0;
                    int intCharNum = 0;
                    bool boolUp = false;
                    System.Collections.Generic.List<AccentInfo> aList = userDic.AccInfoList;
                    // Cleared in place, so the UserDic's own list receives the new entries.
                    aList.Clear();

                    // AccentInfo is a struct, so each Add stores a copy; reusing this one variable
                    // does not alter entries already added.
                    AccentInfo info = new AccentInfo();

                    for (int i = 0; i < arrAccent.Count; i++)
                    {
                        // Counted before the null check, so a non-Accent item still adds to the
                        // phrase length.
                        intCharNum++;
                        Accent acc = arrAccent[i] as Accent;

                        if (acc != null)
                        {

                            if ((acc.Start) && (acc.Up))
                            {
                                info.AccentType = 1;
                                boolUp = true;
                            }
                            else if (acc.Up)
                                intUpNum++;

                            if (acc.End)
                            {

                                if (!boolUp)
                                {
                                    // For [L,H,L,L]: intUpNum is 1 and intCharNum is 4, giving
                                    // type 2. For [L,H,H]: intUpNum is 2, which equals 3 - 1,
                                    // giving type 0.
                                    if (intUpNum == 0 || intUpNum == (intCharNum - 1))
                                        info.AccentType = 0;
                                    else
                                        info.AccentType = intUpNum + 1;
                                }

                                info.AccentLen = intCharNum;
                                // Entries are added only at an End, so moras after the last End
                                // produce no entry.
                                aList.Add(info);
                                intCharNum = 0;
                                intUpNum = 0;
                                boolUp = false;

                            }


                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
        }

        #endregion

        #region "その他補助メソッド"

        /// <summary>
        /// アクセントオブジェクトのリスト化
        /// </summary>
        /// <param name="strWord"></param>
        public void ReadWord(string strWord)
        {
            LogCtrl.MethodStart();
            ArrayList arrAccent = new ArrayList();
            try
            {
                // Builds a fresh list in which the first mora is a low Start and the rest are
                // high: one type 0 phrase whose last mora is its End. キャット gives キャ, ッ and ト at X
                // 20, 50 and 80, with ト as End.
                if (!regexCanNotShowChar.IsMatch(strWord))
                {
                    string strWithNextChar = string.Empty;
                    int intIndex = 0;
                    for (int i = 0; i < strWord.Length; i++)
                    {
                        Accent accent = new Accent();
                        // intIndex counts moras, not characters, so a merged pair takes one slot
                        // of screen space.
                        accent.X = INT_START_LOCATION + intIndex * 30;

                        #region "アクセント：アクセントによる上下設定と起点、終点設定"

                        if (i == 0)
                        {
                            accent.Start = true;
                            accent.Up = false;
                        }
                        else
                        {
                            accent.Start = false;
                            accent.Up = true;
                        }
                        #endregion

                        #region "文字：2文字でcharとなる文字は2文字使用し、indexを回避"

                        // Empty at the last character, so that character is taken alone.
                        strWithNextChar = GetWithNextChar(strWord, i);

                        if (string.Empty != strWithNextChar && STR_SHOW_AS_ONE_CHAR.Contains(strWithNextChar))
                        {
                            accent.Char = strWithNextChar;
                            // Skips the small kana so it is not read again as its own mora; the
                            // End check below then tests the pair's second index.
                            i++;
                        }
                        else
                        {
                            accent.Char = strWord.Substring(i, 1);
                        }
                        #endregion

                        #region "アクセント：終端設定"

                        if (i == strWord.Length - 1)
                            accent.End = true;
                        else
                            accent.End = false;
                        #endregion

                        intIndex++;
                        arrAccent.Add(accent);
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
            // Assigned even after an exception, so a failure leaves Accents holding the moras
            // built so far, or none.
            this.arrayListAccents = arrAccent;
        }

        /// <summary>
        /// Loads userDic.Read as moras, then applies AccInfoList phrase by phrase. Each AccentInfo
        /// covers AccentLen moras from index, marking Start and End and setting pitch by
        /// AccentType.
        /// </summary>
        public void ReadWord(UserDic userDic)
        {
            LogCtrl.MethodStart();
            try
            {
                if (userDic != null)
                {
                    ReadWord(userDic.Read);

                    if (Accents != null)
                    {
                        System.Collections.Generic.List<AccentInfo> aList = userDic.AccInfoList;
                        int index = 0;
                        foreach (AccentInfo info in aList)
                        {
                            if (Accents.Count > index)
                                (Accents[index] as Accent).Start = true;

                            int endIndex = index + info.AccentLen - 1;
                            if (Accents.Count > endIndex)
                                (Accents[endIndex] as Accent).End = true;

                            int accType = info.AccentType;
                            switch (accType)
                            {
                                // Type 0: only the first mora is set low; the rest keep the high
                                // flag ReadWord gave them.
                                case 0:
                                    (Accents[index] as Accent).Up = false;
                                    break;
                                case 1:
                                    (Accents[index] as Accent).Up = true;
                                    // Type 1: first mora high, the rest of the phrase low, with
                                    // the bound clamped to Accents.Count.
                                    int endUpIndex = (index + info.AccentLen) > Accents.Count ? Accents.Count : (index + info.AccentLen);
                                    for (int i = (index + 1); i < (endUpIndex); i++)
                                    {
                                        (Accents[i] as Accent).Up = false;
                                    }
                                    break;
                                default:
                                    (Accents[index] as Accent).Up = false;

                                    // Type n: first mora low, the next n - 1 moras high, the rest
                                    // low. Type 2 with AccentLen 4 at index 0 gives [L,H,L,L].
                                    int endAccTypeIndex = index + accType;
                                    for (int i = (index + 1); i < endAccTypeIndex; i++)
                                    {
                                        (Accents[i] as Accent).Up = true;
                                    }

                                    endAccTypeIndex = index + info.AccentLen;
                                    for (int i = (index + accType); i < endAccTypeIndex; i++)
                                    {
                                        (Accents[i] as Accent).Up = false;
                                    }
                                    break;
                            }
                            // The next phrase starts right after this one. If the lengths sum to
                            // fewer than the mora count, the trailing moras keep ReadWord's
                            // defaults.
                            index += info.AccentLen;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // An index past the list end stops the overlay, and phrases already applied keep
                // their flags.
                LogCtrl.WriteTrace(2, this.GetType(), exc.Message, exc.StackTrace);
            }
        }

        /// <summary>
        /// ２文字で１文字になるものを１文字として取得
        /// </summary>
        /// <param name="strWord"></param>
        /// <param name="intCurIndex"></param>
        /// <returns></returns>
        private string GetWithNextChar(string strWord, int intCurIndex)
        {
            LogCtrl.MethodStart();

            // Returns the two characters starting at intCurIndex, or an empty string at the last
            // position, which the caller reads as no pair.
            if (strWord.Length > (intCurIndex + 1))
            {
                return strWord.Substring(intCurIndex, 2);
            }
            else
                return string.Empty;
        }

        #endregion
    }
    /// <summary>
    /// One phrase's accent as stored in a UserDic. AccentLen is its mora count and AccentType its
    /// pitch shape: 0 is a low first mora then high, 1 is only the first mora high, and n is moras
    /// 2 to n high with the rest low, as AccentCtrl reads and writes them.
    /// </summary>
    public struct AccentInfo
    {
        public int AccentType { get; set; }
        public int AccentLen { get; set; }
    }
}
