/*
 * Shows the last page of the student declaration, putting the dependant's given name into the
 * success message.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>The end of the student declaration.</summary>
    public class StudentDeclarationSuccessViewModel : DependantFlowViewModel
    {
        public StudentDeclarationSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.StudentDeclarationTitle;
        }

        /// <summary>
        /// Uses the raw name, not the HTML-encoded GivenName, and leaves it empty when no person is
        /// set.
        /// </summary>
        public string BodyLabel => string.Format(Resources.StudentDeclarationSuccessMessage, Person?.GivenName);
    }
}
