/*
 * Runs data-annotation validation on a master entity and wraps the failures in a
 * ValidationResultInfo.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Solnoto.Core.Domain.Master;

namespace Solnoto.Core.Utility.Validation
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// Checks the entity's data-annotation attributes, such as [Required] and
        /// [RegularExpression].
        /// </summary>
        public static ValidationResultInfo BasicValidation<T>(this MasterEntity<T> entity) where T : MasterDataRef
        {
            var info = new ValidationResultInfo();
            var results = new List<ValidationResult>();
            // Passing true checks every annotated property, not only the [Required] ones. The
            // returned Boolean is dropped because an empty results list already makes IsValid
            // true.
            Validator.TryValidateObject(entity, new ValidationContext(entity), results, true);
            info.Results.AddRange(results);
            return info;
        }
    }
}
