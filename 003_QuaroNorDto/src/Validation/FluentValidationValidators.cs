/*
 * FluentValidation property validators that accept a value only when it appears in a fixed list,
 * two for strings and one for nullable chars; the OrNull forms also accept null. Each builds its
 * error message from the list at construction and uses the code MustBeInList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack.FluentValidation.Validators;

namespace QuaroNor.Dto.Validation
{
    public class StringInListValidator : PropertyValidator
    {
        private List<string> _allowedValues;
        public StringInListValidator(string allowedValues)
            : base("Property {PropertyName} must be in list (" + allowedValues + ")", "MustBeInList")
        {
            // Entries are split on commas and not trimmed, so "a,b" allows a and b, while "a, b"
            // stores " b" with its leading space.
            this._allowedValues = new List<string>(allowedValues.Split(','));
        }
        protected override bool IsValid(PropertyValidatorContext context)
        {
            // A non-string value becomes null and fails; matching ignores case under the current
            // culture, so with "Red,Green" the value "red" passes.
            return _allowedValues.Contains(context.PropertyValue as string, StringComparer.CurrentCultureIgnoreCase);

        }

    }
    public class StringInListOrNullValidator : PropertyValidator
    {
        private List<string> _allowedValues;
        public StringInListOrNullValidator(string allowedValues)
            : base("Property {PropertyName} must be in list (" + allowedValues + ") or null", "MustBeInList")
        {
            this._allowedValues = new List<string>(allowedValues.Split(','));
        }
        protected override bool IsValid(PropertyValidatorContext context)
        {
            // Same matching as StringInListValidator, except that a null value passes before the
            // list is searched.
            return context.PropertyValue == null || _allowedValues.Contains(context.PropertyValue as string, StringComparer.CurrentCultureIgnoreCase);
        }

    }
    public class CharInListOrNullValidator : PropertyValidator
    {
        private char[] _allowedValues;
        public CharInListOrNullValidator(char[] allowedValues)
            : base("Property {PropertyName} must be in list (" + string.Join(",", allowedValues ?? new char[0]) + ") or null", "MustBeInList")
        {
            this._allowedValues = allowedValues;
        }
        protected override bool IsValid(PropertyValidatorContext context)
        {
            // Null is accepted before the list is searched; with { '0', '1', '2' }, a State of '1'
            // passes and '3' fails.
            return context.PropertyValue == null || _allowedValues.Contains((char)(context.PropertyValue as char?));
        }

    }
}
