/*
 * Lists five text keys; reordering them shifts their implicit values 0 to 4.
 */
namespace obnetra.Enums
{
    public enum ResumeText
    {
        PresentTxt,
        MarriedTxt,
        SingleTxt,
        MarkTxt,
        TeamSizeTxt
    }
}
