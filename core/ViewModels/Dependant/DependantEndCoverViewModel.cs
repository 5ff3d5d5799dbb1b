/*
 * Gives the text for the end-of-cover step. The given name fills the heading and the body, and is
 * empty when no person is set. DirectFromCoveragePage reports whether the coverage page's
 * end-cover command set the shared flag.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>What happens once the member chooses to let a dependant's cover end.</summary>
    public class DependantEndCoverViewModel : DependantFlowViewModel
    {
        public DependantEndCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.DependantCoverageTitle;
        }

        public string Heading => string.Format(Resources.EndCoverHeading, Person?.GivenName);

        public string BodyLabel => string.Format(Resources.EndCoverBody, Person?.GivenName);

        public string SubtextLabel => Resources.EndCoverSubtext;

        public bool DirectFromCoveragePage => Details.DirectFromCoveragePage;
    }
}
