/*
 * Wraps the native engine calls (AITalkAPI) and audio calls (AIAudioAPI) behind one lazily created
 * instance. Most methods pass their arguments straight through. GetParam and SetParam copy the
 * parameter struct through a temporary unmanaged block. TextToWave runs a whole synthesis job and
 * collects its samples, and TextToSpeech and SaveWave turn that sample array into bytes with
 * ToBytes before handing it to the audio side.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>
  /// Joins AITalkBase to the engine (AITalkAPI) and the audio device (AIAudioAPI). Result codes
  /// go back unchanged.
  /// </summary>
  public class AITalkUtil
  {
    private static AITalkUtil instance;

    private AITalkUtil()
    {
    }

    public static AITalkUtil GetInstance()
    {
      // The first call creates the instance, and later calls return that same one.
      return instance ?? (instance = new AITalkUtil());
    }

    public AITalkResultCode Init(AITalk_TConfig config)
    {
      return AITalkAPI.Init(ref config);
    }

    public AITalkResultCode LangLoad(string dirLang)
    {
      return AITalkAPI.LangLoad(dirLang);
    }

    public AITalkResultCode VoiceClear()
    {
      return AITalkAPI.VoiceClear();
    }

    public AITalkResultCode ReloadWordDic(string pathDic)
    {
      return AITalkAPI.ReloadWordDic(pathDic);
    }

    public AITalkResultCode ReloadSymbolDic(string pathDic)
    {
      return AITalkAPI.ReloadSymbolDic(pathDic);
    }

    public AITalkResultCode GetParam(ref AITalk_TTtsParam param)
    {
      // The block is sized by the marshaled layout of AITalk_TTtsParam, so the native side sees
      // the packed field order; the finally frees it whatever GetParam returns.
      IntPtr pParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AITalk_TTtsParam)));
      try
      {
        uint size;
        AITalkResultCode result = AITalkAPI.GetParam(pParam, out size);
        if (result == AITalkResultCode.AITALKERR_SUCCESS)
        {
          // param is only overwritten on success; on any other code the caller's value is left as
          // it was.
          param = (AITalk_TTtsParam)Marshal.PtrToStructure(pParam, typeof(AITalk_TTtsParam));
        }
        return result;
      }
      finally
      {
        Marshal.FreeHGlobal(pParam);
      }
    }

    public AITalkResultCode SetParam(ref AITalk_TTtsParam param)
    {
      IntPtr pParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AITalk_TTtsParam)));
      try
      {
        Marshal.StructureToPtr(param, pParam, false);
        return AITalkAPI.SetParam(pParam);
      }
      finally
      {
        Marshal.FreeHGlobal(pParam);
      }
    }

    /// <summary>
    /// Synthesizes text and gives all its samples.
    /// </summary>
    public AITalkResultCode TextToWave(string text, out short[] samples)
    {
      samples = null;
      AITalk_TJobParam jobParam = new AITalk_TJobParam();
      jobParam.modeInOut = AITalkJobInOut.AITALKIOMODE_PLAIN_TO_WAVE;
      IntPtr jobID;
      AITalkResultCode result = AITalkAPI.TextToSpeech(out jobID, ref jobParam, text);
      if (result != AITalkResultCode.AITALKERR_SUCCESS)
      {
        return result;
      }
      // From here on a job exists, so the finally closes it on every exit path, including the
      // error return inside the loop.
      try
      {
        List<short> wave = new List<short>();
        short[] buf = new short[0x4000];
        while (true)
        {
          uint size;
          // Each call fills up to 16384 (0x4000) samples, and size tells how many are valid. Those
          // are appended even on the call that reports no more data. For example, if the calls
          // yield 16384, then 16384, then 7232 with NOMORE_DATA, the result holds 40000 samples.
          result = AITalkAPI.GetData(jobID, buf, (uint)buf.Length, out size);
          wave.AddRange(new ArraySegment<short>(buf, 0, (int)size));
          if (result == AITalkResultCode.AITALKERR_NOMORE_DATA)
          {
            break;
          }
          if (result != AITalkResultCode.AITALKERR_SUCCESS)
          {
            // On this path samples stays null.
            return result;
          }
        }
        samples = wave.ToArray();
        return AITalkResultCode.AITALKERR_SUCCESS;
      }
      finally
      {
        AITalkAPI.CloseSpeech(jobID, 0);
      }
    }

    /// <summary>
    /// Synthesizes text and plays it through the audio device.
    /// </summary>
    public AITalkResultCode TextToSpeech(string text)
    {
      short[] samples;
      AITalkResultCode result = TextToWave(text, out samples);
      if (result != AITalkResultCode.AITALKERR_SUCCESS)
      {
        return result;
      }
      byte[] buf = ToBytes(samples);
      // Playback starts only after the push succeeded, and the audio code is returned as its
      // number through the talk result type.
      AIAudioResultCode audio = AIAudioAPI.PushData(buf, (uint)buf.Length, 1);
      if (audio == AIAudioResultCode.AIAUDIOERR_SUCCESS)
      {
        audio = AIAudioAPI.Start();
      }
      return (AITalkResultCode)audio;
    }

    public AIAudioResultCode OpenAudio(ref AIAudio_TConfig config)
    {
      return AIAudioAPI.Open(ref config);
    }

    /// <summary>
    /// Drops what is queued on the audio device.
    /// </summary>
    public AIAudioResultCode StopAudio()
    {
      return AIAudioAPI.ClearData();
    }

    public AIAudioResultCode SaveWave(string path, ref AIAudio_TWaveFormat format, uint hz, short[] samples)
    {
      byte[] buf = ToBytes(samples);
      return AIAudioAPI.SaveWave(path, ref format, hz, buf, (uint)buf.Length);
    }

    public void Dispose()
    {
      AIAudioAPI.Close();
    }

    private static byte[] ToBytes(short[] samples)
    {
      // Each sample takes two bytes in the machine's byte order, so 3 samples give 6 bytes.
      byte[] buf = new byte[samples.Length * 2];
      Buffer.BlockCopy(samples, 0, buf, 0, buf.Length);
      return buf;
    }
  }
}
