/*
 * Declares a COM dispatch interface for a speech voice, matched to its COM type by the Guid and
 * TypeIdentifier attributes. Each member is reached through its DispId, so those numbers must not
 * change. It exposes the current status, the chosen voice and output stream, and the rate and
 * volume. It also lets a caller speak text, pause, list available voices and wait for speech to
 * finish.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SpeechLib
{
  [Guid("269316D8-57BD-11D2-9EEE-00C04F797396")]
  [TypeIdentifier]
  [ComImport]
  public interface ISpeechVoice
  {
    /// <summary>
    /// Read-only; the returned status object gives the running state.
    /// </summary>
    [DispId(1)]
    ISpeechVoiceStatus Status { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(2)]
    SpObjectToken Voice { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

    [DispId(4)]
    ISpeechBaseStream AudioOutputStream { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

    [DispId(5)]
    int Rate { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }

    [DispId(6)]
    int Volume { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In] set; }

    /// <summary>
    /// Flags default to SVSFDefault; with SVSFlagsAsync the call returns without waiting, so use
    /// WaitUntilDone or Status.RunningState to learn when speech ends.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(12)]
    int Speak([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] SpeechVoiceSpeakFlags Flags = SpeechVoiceSpeakFlags.SVSFDefault);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    void Pause();

    /// <summary>
    /// Both attribute filters default to empty strings when omitted.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(17)]
    [return: MarshalAs(UnmanagedType.Interface)]
    ISpeechObjectTokens GetVoices([In] [MarshalAs(UnmanagedType.BStr)] string RequiredAttributes = "", [In] [MarshalAs(UnmanagedType.BStr)] string OptionalAttributes = "");

    /// <summary>
    /// Returns true if speaking finished within msTimeout milliseconds, false if the wait ran out
    /// first.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(19)]
    bool WaitUntilDone([In] int msTimeout);
  }
}
