/*
 * Lists twelve section-title keys whose implicit values run 0 to 11 in declaration order.
 */
namespace obnetra.Enums
{
    public enum SectionTitle
    {
        ContactInfoTitle,
        ObjectiveTitle,
        WorkExpTitle,
        ProjectTitle,
        EducationTitle,
        SkillTitle,
        LanguageTitle,
        InterestTitle,
        AchievementTitle,
        ReferenceTitle,
        DeclarationTitle,
        /// <summary>
        /// Value 11; adding members after it keeps the earlier values unchanged.
        /// </summary>
        CustomSectionTitle
    }
}
