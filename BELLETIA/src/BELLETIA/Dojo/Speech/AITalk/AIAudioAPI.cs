/*
 * Binds managed calls to audio-output exports of the native aitalk.dll. A caller opens an output
 * with a config, feeds sample buffers and tick events, controls playback with Start, ClearData,
 * Suspend and Resume, and ends with Close. SaveWave writes samples to a file, and GetDescriptor
 * and AIAudioAPI_DeviceInfo query devices. Each call reports success or failure as an
 * AIAudioResultCode rather than an exception, so the result must be checked. String arguments use
 * the default ANSI marshalling.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BELLETIA.Dojo.Speech.AITalk
{
  public static class AIAudioAPI
  {
    /// <summary>
    /// The config goes by reference, so the native side reads the caller's struct as laid out in
    /// AIAudio_TConfig.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_Open")]
    public static extern AIAudioResultCode Open(ref AIAudio_TConfig config);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_Close")]
    public static extern AIAudioResultCode Close();

    /// <summary>
    /// len travels apart from buf, so it must stay within buf.Length; stop is an int flag, not a
    /// bool.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_PushData")]
    public static extern AIAudioResultCode PushData(byte[] buf, uint len, int stop);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_PushEvent")]
    public static extern AIAudioResultCode PushEvent(ulong tick, IntPtr userData);

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_Start")]
    public static extern AIAudioResultCode Start();

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_ClearData")]
    public static extern AIAudioResultCode ClearData();

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_Suspend")]
    public static extern AIAudioResultCode Suspend();

    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_Resume")]
    public static extern AIAudioResultCode Resume();

    /// <summary>
    /// source_hz is passed separately from the format's own hzSamplesPerSec.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_SaveWave")]
    public static extern AIAudioResultCode SaveWave(
      string path,
      ref AIAudio_TWaveFormat format,
      uint source_hz,
      byte[] buf,
      uint len);

    /// <summary>
    /// len gives the capacity of desc; the byte count the native side reports comes back through
    /// size.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_GetDescriptor")]
    public static extern AIAudioResultCode GetDescriptor(
      int target,
      byte[] desc,
      uint len,
      out uint size);

    /// <summary>
    /// The native side fills bufName, of lenName characters, and gives the name's size back.
    /// </summary>
    [DllImport("\\AITalk\\aitalk.dll", EntryPoint = "AIAudioAPI_DeviceInfo")]
    public static extern AIAudioResultCode AIAudioAPI_DeviceInfo(
      string desc,
      StringBuilder bufName,
      uint lenName,
      out uint size);
  }
}
