/*
 * Binds managed calls to the speech engine exports of the native aitalk.dll. Global settings go
 * through SetConfigValue and SetConfigString, and the engine is set up by Init and shut down by
 * End. LangLoad and VoiceLoad load resources, and their Clear counterparts release them.
 * TextToSpeech and TextToKana start jobs and hand back an opaque job handle. That handle is then
 * passed to GetStatus, GetData or GetKana, and CloseSpeech or CloseKana. Each call returns an
 * AITalkResultCode instead of throwing, and strings use default ANSI marshalling.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BELLETIA.Dojo.Speech.AITalk
{
  public static class AITalkAPI
  {
    /// <summary>
    /// The value is marshalled as the enum's underlying int.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_SetConfigValue")]
    public static extern AITalkResultCode SetConfigValue(
      AITalkSdkSettingKey key,
      AITalkCharSet value);

    /// <summary>
    /// Handles the string-valued settings chosen by key; the string is copied in as ANSI.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_SetConfigString")]
    public static extern AITalkResultCode SetConfigString(
      AITalkSdkSettingKey key,
      string voiceName);

    /// <summary>
    /// The config is read from the caller's struct by reference.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_Init")]
    public static extern AITalkResultCode Init(ref AITalk_TConfig config);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_End")]
    public static extern AITalkResultCode End();

    /// <summary>
    /// len tells native code how much room sjis has, so the StringBuilder needs at least that
    /// capacity.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_VersionInfo")]
    public static extern AITalkResultCode VersionInfo(
      int verbose,
      StringBuilder sjis,
      uint len,
      out uint size);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_GetStatus")]
    public static extern AITalkResultCode GetStatus(
      IntPtr jobID,
      out AITalkStatusCode status);

    /// <summary>
    /// Parameters cross as a raw pointer, so the caller allocates, lays out and frees the unmanaged
    /// block.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_SetParam")]
    public static extern AITalkResultCode SetParam(IntPtr pParam);

    /// <summary>
    /// The pointed-to block is filled by native code, and its size comes back through size.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_GetParam")]
    public static extern AITalkResultCode GetParam(IntPtr pParam, out uint size);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_LangLoad")]
    public static extern AITalkResultCode LangLoad(string dirLang);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_LangClear")]
    public static extern AITalkResultCode LangClear();

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_VoiceLoad")]
    public static extern AITalkResultCode VoiceLoad(string voiceName);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_VoiceClear")]
    public static extern AITalkResultCode VoiceClear();

    /// <summary>
    /// The handle written to jobID is the one every later job call takes; param carries the mode
    /// and the caller's pointer.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_TextToSpeech")]
    public static extern AITalkResultCode TextToSpeech(
      out IntPtr jobID,
      ref AITalk_TJobParam param,
      string text);

    /// <summary>
    /// useEvent is an int flag, not a bool.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_CloseSpeech")]
    public static extern AITalkResultCode CloseSpeech(IntPtr jobID, int useEvent);

    /// <summary>
    /// rawBuf receives 16-bit samples, lenBuf states its capacity, and size reports how much was
    /// written.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_GetData")]
    public static extern AITalkResultCode GetData(
      IntPtr jobID,
      short[] rawBuf,
      uint lenBuf,
      out uint size);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_TextToKana")]
    public static extern AITalkResultCode TextToKana(
      out IntPtr jobID,
      ref AITalk_TJobParam param,
      string text);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_CloseKana")]
    public static extern AITalkResultCode CloseKana(IntPtr jobID, int useEvent);

    /// <summary>
    /// Besides the size, pos reports a position through an out parameter alongside the text.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_GetKana")]
    public static extern AITalkResultCode GetKana(
      IntPtr jobID,
      StringBuilder textBuf,
      uint lenBuf,
      out uint size,
      out uint pos);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_GetJeitaControl")]
    public static extern AITalkResultCode GetJeitaControl(IntPtr jobID, string ctrl);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_BLoadWordDic")]
    public static extern AITalkResultCode BLoadWordDic();

    /// <summary>
    /// The three Reload calls each take a dictionary path as an ANSI string.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_ReloadWordDic")]
    public static extern AITalkResultCode ReloadWordDic(string pathDic);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_ReloadPhraseDic")]
    public static extern AITalkResultCode ReloadPhraseDic(string pathDic);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AITalkAPI_ReloadSymbolDic")]
    public static extern AITalkResultCode ReloadSymbolDic(string pathDic);
  }
}
