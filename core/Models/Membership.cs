namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A membership of the fund and the people it covers.</summary>
    public class Membership
    {
        public string MembershipId { get; set; }

        /// <summary>A suspended membership keeps its details but pays no benefits.</summary>
        public bool IsSuspended { get; set; }

        public List<Person> People { get; set; } = new List<Person>();

        public Person PolicyHolder => People.FirstOrDefault(person => person.IsPolicyHolder);

        /// <summary>The person of this id, else the policy holder: who the member chose to act as.</summary>
        public Person ChosenPerson(int personId) => People.FirstOrDefault(person => person.PersonId == personId) ?? PolicyHolder;

        /// <summary>The people the signed-in member may see the details of.</summary>
        public List<Person> CoveredPeople => People.Where(person => !person.IsPrivate).ToList();
    }
}
