namespace BELLETIA.Dojo.Base.Auth
{
    /// <summary>
    /// 授權: the licence rights. The check that grants them is not part of this library.
    /// </summary>
    public static class AuthCtrl
    {
        /// <summary>
        /// 日文語音的權利
        /// </summary>
        public static bool boolCanTextSpeech;

        /// <summary>
        /// 中文語音的權利
        /// </summary>
        public static bool boolCanTextSpeechCN;
    }
}
