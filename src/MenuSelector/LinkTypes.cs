/*
 * Kinds of links numbered from 1, used as integer keys when LinkInfo looks up a link.
 */
namespace Renreza.MenuSelector
{
    public enum LinkTypes
    {
        VersionLink = 1,
        InformationLink,
        FormAdvertisementLink,
        ServiceLink,
        FeedbackLink,
        RequestMenuItem,
        AboutUs,
        ReportAProblem
    }
}
