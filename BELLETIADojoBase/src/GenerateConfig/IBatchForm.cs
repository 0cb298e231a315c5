/*
 * Lists what a batch output form must provide: checks before changing step, the save path,
 * progress text and the selected output type.
 */
using System.Runtime.CompilerServices;

namespace BELLETIA.Dojo.Base.GenerateConfig
{
    public interface IBatchForm
    {


        bool ChangeBunchForm();


        bool BunchFinalPage();


        string GetBunchSavePath();

	
        bool BunchCheckOk(bool boolDirection);


        bool HaveModeSelected();

	
        string BunchDoProgress();


        enumBunchOutputType GetBunchType();


    }

    /// <summary>
    /// Values are not in declaration order: HTML is 4 and MP4 is 3, so together the members cover 0
    /// to 18 without gaps.
    /// </summary>
    public enum enumBunchOutputType
    {
        NONE = 0,
        SMARTPHONE = 1,
        SBSMARTPHONE = 2,
        TWORD = 5,
        WORD = 6,
        TPOWERPOINT = 7,
        PPT = 8,
        EXCEL = 9,
        BPO = 10,
        PDF = 11,
        SB = 12,
        SM = 13,
        MANUAL = 14,
        NEWDHTML = 15,
        NEWSBDHTML = 16,
        NEWSCORM = 17,
        HTML = 4,
        HTML5 = 18,
        MP4 = 3
    }
}
