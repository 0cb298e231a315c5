/*
 * Holds the engine start-up settings passed by reference to AITalkAPI.Init, with strings sent as
 * ANSI pointers.
 */
using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct AITalk_TConfig
  {
    public uint hzVoiceDB;
    public string dirVoiceDBS;
    public uint msecTimeout;
    public string pathLicense;
    public string codeAuthSeed;
    public uint __reserved__;
  }
}
