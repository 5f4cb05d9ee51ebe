using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Solnoto.Core.Utility.Validation
{
    /// <summary>
    /// The results of validating one entity; it is valid when none were added.
    /// </summary>
    public class ValidationResultInfo
    {
        public ValidationResultInfo()
        {
            Results = new List<ValidationResult>();
        }

        public List<ValidationResult> Results { get; set; }

        public bool IsValid
        {
            get { return Results.Count == 0; }
        }
    }
}
