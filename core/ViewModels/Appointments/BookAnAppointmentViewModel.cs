using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Appointments
{
    public class BookAnAppointmentViewModel : BaseViewModel
    {
        public BookAnAppointmentViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
