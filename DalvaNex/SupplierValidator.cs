/*
 * Validates supplier figures under ruleset "Group1": attribute rules check each value's range, and
 * a self-validation method adds a rule across two fields that the attribute rules cannot express.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace DalvaNex
{
    [HasSelfValidation]
    public class SupplierValidator
    {
        [RangeValidator(typeof(double), "0",
            RangeBoundaryType.Inclusive, "0",
            RangeBoundaryType.Ignore,
            Ruleset = "Group1", MessageTemplate = "Jaarlevering moet >= 0 zijn")]
        public double AnnualSupply { get; set; }

        [RangeValidator(typeof(double), "0",
            RangeBoundaryType.Inclusive, "0",
            RangeBoundaryType.Ignore,
            Ruleset = "Group1", MessageTemplate = "Pieklevering moet >= 0 zijn")]
        public double PeakSupply { get; set; }


        /// <summary>
        /// The lower bound is exclusive, so unlike the supply values, a maximum pressure of exactly
        /// 0 fails.
        /// </summary>
        [RangeValidator(typeof(double), "0",
            RangeBoundaryType.Exclusive, "0",
            RangeBoundaryType.Ignore,
            Ruleset = "Group1", MessageTemplate = "Pmax moet > 0 zijn")]
        public double MaxPressure { get; set; }
               
        [SelfValidation(Ruleset = "Group1")]
        public void Verify(ValidationResults results)
        {
            // Either supply may be 0 on its own, but if both are 0 one error is added; this runs
            // only when ruleset "Group1" is validated.
            if (AnnualSupply == 0 && PeakSupply == 0)
                results.AddResult(new ValidationResult("Piek- of jaarlevering moet zijn gevuld", this, "Verify", null, null));
        }
    }
}
