namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>A person's age from their birth date.</summary>
    public static class AgeExtensions
    {
        /// <summary>Whole years of age today.</summary>
        public static int ToAge(this DateTime birthDate)
        {
            var today = DateTime.Today;
            var age = today.Year - birthDate.Year;
            return birthDate.Date > today.AddYears(-age) ? age - 1 : age;
        }

        /// <summary>Years of age today with the part year: a baby of six months gives 0.5.</summary>
        public static double ToAgeDouble(this DateTime birthDate)
        {
            var today = DateTime.Today;
            var months = (today.Year - birthDate.Year) * 12 + today.Month - birthDate.Month - (today.Day < birthDate.Day ? 1 : 0);
            var from = birthDate.Date.AddMonths(months);
            var part = (today - from).TotalDays / (from.AddMonths(1) - from).TotalDays;
            return (months + part) / 12;
        }
    }
}
