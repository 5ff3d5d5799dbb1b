/*
 * Shows the last page of the family cover request, putting the dependant's given name and the
 * chosen cover start date into the success message.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>The end of the family cover request.</summary>
    public class DependantFamilyCoverSuccessViewModel : DependantFlowViewModel
    {
        public DependantFamilyCoverSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ReviewFamilyCover;
        }

        /// <summary>
        /// Unlike the base class's GivenName, this uses the raw name, which is left empty when no
        /// person is set.
        /// </summary>
        public string BodyLabel => string.Format(Resources.FamilyCoverSuccessMessage, Person?.GivenName, Details.CoverStartDateString);
    }
}
