namespace Solnoto.Core.Domain.Master.MDValueTypes
{
    /// <summary>
    /// A person's names, kept on a farmer.
    /// </summary>
    public class PersonalDetails
    {
        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string Surname { get; set; }
    }
}
