namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>How members reach the fund.</summary>
    public class FundContactDetails
    {
        public string EmailAddress { get; set; }

        public string Phone { get; set; }

        /// <summary>The page listing the fund's branches.</summary>
        public string FindUsUrl { get; set; }

        public string Website { get; set; }

        public string FacebookPageName { get; set; }

        /// <summary>Where members book an appointment at the fund's dental centres.</summary>
        public string DentalAppointmentUrl { get; set; }

        /// <summary>Where members book an appointment at the fund's eye care centres.</summary>
        public string OpticalAppointmentUrl { get; set; }
    }
}
