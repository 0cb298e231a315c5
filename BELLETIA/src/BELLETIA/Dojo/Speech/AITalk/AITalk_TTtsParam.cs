using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>
  /// Moved whole by GetParam and SetParam; field order and Pack = 1 must match native.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
  public struct AITalk_TTtsParam
  {
    public const int MAX_VOICENAME = 80;
    public const int MAX_SPEAKERS = 8;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_VOICENAME)]
    public string voiceName;
    public uint lenRawBufBytes;
    public int pauseBegin;
    public int pauseTerm;
    public uint numSpeakers;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SPEAKERS)]
    public AITalk_TSpeakerParam[] Speaker;
  }
}
