// Stand-in for Microsoft.Practices.EnterpriseLibrary.Validation (Enterprise Library's Validation
// Application Block, not served for net48): attribute-based range checks and self-validation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>One failed check.</summary>
    public class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, object validator)
        {
            Message = message;
            Target = target;
            Key = key;
            Tag = tag;
        }

        public string Message { get; }
        public object Target { get; }
        public string Key { get; }
        public string Tag { get; }
    }

    /// <summary>The failed checks of one validation; valid when there are none.</summary>
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        public bool IsValid { get { return results.Count == 0; } }

        public void AddResult(ValidationResult validationResult)
        {
            results.Add(validationResult);
        }

        public IEnumerator<ValidationResult> GetEnumerator() { return results.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Validates an object against the validator attributes of its type.</summary>
    public static class Validation
    {
        /// <summary>
        /// Checks every public property and field carrying a [RangeValidator] of one of the rule
        /// sets (no rule set given: the default one, ""), then, on a [HasSelfValidation] type, runs
        /// its [SelfValidation] methods of those rule sets.
        /// </summary>
        public static ValidationResults Validate<T>(T target, params string[] rulesets)
        {
            if (rulesets == null || rulesets.Length == 0) rulesets = new[] { "" };
            var results = new ValidationResults();
            Type type = target.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;

            foreach (MemberInfo member in type.GetProperties(flags).Cast<MemberInfo>().Concat(type.GetFields(flags)))
            {
                foreach (RangeValidatorAttribute range in member.GetCustomAttributes(typeof(RangeValidatorAttribute), true))
                {
                    if (!rulesets.Contains(range.Ruleset ?? "")) continue;
                    object value = member is PropertyInfo p ? p.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
                    if (!range.IsInRange(value))
                        results.AddResult(new ValidationResult(range.MessageTemplate ?? member.Name + " is out of range", target, member.Name, null, range));
                }
            }

            if (type.IsDefined(typeof(HasSelfValidationAttribute), true))
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    foreach (SelfValidationAttribute self in method.GetCustomAttributes(typeof(SelfValidationAttribute), true))
                    {
                        if (rulesets.Contains(self.Ruleset ?? ""))
                            method.Invoke(target, new object[] { results });
                    }
                }
            }
            return results;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>How a range bound is applied.</summary>
    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive,
        Exclusive,
    }

    /// <summary>Base of the validator attributes: the rule set it belongs to and its message.</summary>
    public abstract class ValidatorAttribute : Attribute
    {
        public string Ruleset { get; set; } = "";
        public string MessageTemplate { get; set; }
    }

    /// <summary>Requires a comparable value to lie within its bounds.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class RangeValidatorAttribute : ValidatorAttribute
    {
        private readonly IComparable lowerBound, upperBound;
        private readonly RangeBoundaryType lowerBoundType, upperBoundType;

        public RangeValidatorAttribute(double lowerBound, RangeBoundaryType lowerBoundType, double upperBound, RangeBoundaryType upperBoundType)
            : this((IComparable)lowerBound, lowerBoundType, upperBound, upperBoundType)
        {
        }

        /// <summary>Bounds given as invariant text of the type.</summary>
        public RangeValidatorAttribute(Type boundsType, string lowerBound, RangeBoundaryType lowerBoundType, string upperBound, RangeBoundaryType upperBoundType)
            : this((IComparable)Convert.ChangeType(lowerBound, boundsType, CultureInfo.InvariantCulture), lowerBoundType,
                   (IComparable)Convert.ChangeType(upperBound, boundsType, CultureInfo.InvariantCulture), upperBoundType)
        {
        }

        private RangeValidatorAttribute(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound, RangeBoundaryType upperBoundType)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        internal bool IsInRange(object value)
        {
            if (value == null) return false;
            int toLower = lowerBound.CompareTo(Convert.ChangeType(value, lowerBound.GetType(), CultureInfo.InvariantCulture));
            int toUpper = upperBound.CompareTo(Convert.ChangeType(value, upperBound.GetType(), CultureInfo.InvariantCulture));
            // double.NaN compares below every number, so NaN fails an applied lower bound
            if (lowerBoundType == RangeBoundaryType.Inclusive && toLower > 0) return false;
            if (lowerBoundType == RangeBoundaryType.Exclusive && toLower >= 0) return false;
            if (upperBoundType == RangeBoundaryType.Inclusive && toUpper < 0) return false;
            if (upperBoundType == RangeBoundaryType.Exclusive && toUpper <= 0) return false;
            return true;
        }
    }

    /// <summary>Marks a type whose [SelfValidation] methods take part in its validation.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class HasSelfValidationAttribute : Attribute
    {
    }

    /// <summary>Marks a method void M(ValidationResults) that adds its own failed checks.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class SelfValidationAttribute : Attribute
    {
        public string Ruleset { get; set; } = "";
    }
}
