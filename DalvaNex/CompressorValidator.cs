/*
 * Declares Enterprise Library validation rules, in ruleset "Group1", for a compressor's inlet
 * pressure and its minimum and maximum capacity, each failing only when below zero.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace DalvaNex
{
    public class CompressorValidator
    {
        /// <summary>
        /// The lower bound 0 is inclusive and the upper bound is ignored, so 0 passes and -0.1
        /// fails; the second 0 is never checked.
        /// </summary>
        [RangeValidator(0d,
        RangeBoundaryType.Inclusive, 0d,
        RangeBoundaryType.Ignore,
        Ruleset = "Group1", MessageTemplate = "Inlaat druk >= 0")]
        public double InletPressure { get; set; }

        [RangeValidator(0d,
        RangeBoundaryType.Inclusive, 0d,
        RangeBoundaryType.Ignore,
        Ruleset = "Group1", MessageTemplate = "Minimum capaciteit >= 0.")]
        public double MinimumCapacity { get; set; }

        [RangeValidator(0d,
        RangeBoundaryType.Inclusive, 0d,
        RangeBoundaryType.Ignore,
        Ruleset = "Group1", MessageTemplate = "Maximum capaciteit >= 0.")]
        public double MaximumCapacity { get; set; }
    }
}
