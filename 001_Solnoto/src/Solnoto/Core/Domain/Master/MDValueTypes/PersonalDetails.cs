/*
 * Names, national id, marital status, birth date and contact numbers for a person. Every string
 * stays null until set.
 */
using System;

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

        public string NationalIdNumber { get; set; }

        public MaritalStatas MaritalStatus { get; set; }

        /// <summary>
        /// This is non-nullable, so an unset birth date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateOfBirth { get; set; }

        public string BusinessNo { get; set; }

        public string MobileNo { get; set; }

        public string Email { get; set; }
    }
}
