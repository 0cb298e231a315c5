/*
 * Declares small integer flag enums for speech type, Office application, and Word import marking
 * and hit testing.
 */
namespace BELLETIA.Dojo.Base
{
    public enum TTSTypeFlag
    {
        No,
        AITalk,
        Multi_Speech,
        /// <summary>
        /// None and MultiSpeech are aliases of 0 and 2, so MultiSpeechCN becomes 3 and OLD 4.
        /// </summary>
        None = No,
        MultiSpeech = Multi_Speech,
        MultiSpeechCN,
        OLD
    }
    public enum OfficeFlag
    {
             Word
        ,    PowerPoint = 1
        ,    Execl      = 2        
    }

    public enum WordImportMarkFlag
    {
        /// <summary>
        /// No through Note are 0 to 3, matching WordImportHitTestFlag's first four values.
        /// </summary>
        No ,        Title
        
        ,    Description

        ,    Note
    }

    public enum WordImportHitTestFlag
    {
        No
        ,      Title      = 1
        ,      Description= 2
        ,      Note       = 3
        ,      Delete     = 4
        ,      HitTest    = 5
    }

}
