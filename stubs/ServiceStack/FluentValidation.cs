// Stand-in for ServiceStack's embedded FluentValidation: hands every rule on to the real
// FluentValidation 9.5.4 package and adds the (message, code) validator base constructor.
using System;
using FluentValidation;
using Fv = FluentValidation.Validators;

namespace ServiceStack.FluentValidation
{
    public abstract class AbstractValidator<T> : global::FluentValidation.AbstractValidator<T> { }

    public static class DefaultValidatorExtensions
    {
        public static IRuleBuilderOptions<T, TProperty> NotEmpty<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return global::FluentValidation.DefaultValidatorExtensions.NotEmpty(ruleBuilder);
        }

        public static IRuleBuilderOptions<T, TProperty> NotNull<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return global::FluentValidation.DefaultValidatorExtensions.NotNull(ruleBuilder);
        }

        public static IRuleBuilderOptions<T, string> EmailAddress<T>(this IRuleBuilder<T, string> ruleBuilder)
        {
            return global::FluentValidation.DefaultValidatorExtensions.EmailAddress(ruleBuilder);
        }

        public static IRuleBuilderOptions<T, string> Length<T>(this IRuleBuilder<T, string> ruleBuilder, int min, int max)
        {
            return global::FluentValidation.DefaultValidatorExtensions.Length(ruleBuilder, min, max);
        }

        public static IRuleBuilderOptions<T, TProperty> InclusiveBetween<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, TProperty from, TProperty to)
            where TProperty : IComparable<TProperty>, IComparable
        {
            return global::FluentValidation.DefaultValidatorExtensions.InclusiveBetween(ruleBuilder, from, to);
        }

        public static IRuleBuilderOptions<T, TProperty> GreaterThan<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, TProperty valueToCompare)
            where TProperty : IComparable<TProperty>, IComparable
        {
            return global::FluentValidation.DefaultValidatorExtensions.GreaterThan(ruleBuilder, valueToCompare);
        }

        public static IRuleBuilderOptions<T, TProperty> IsInEnum<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return global::FluentValidation.DefaultValidatorExtensions.IsInEnum(ruleBuilder);
        }

        public static IRuleBuilderOptions<T, TProperty> Must<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, Func<TProperty, bool> predicate)
        {
            return global::FluentValidation.DefaultValidatorExtensions.Must(ruleBuilder, predicate);
        }
    }
}

namespace ServiceStack.FluentValidation.Validators
{
    /// <summary>A custom property rule with its own message template and error code.</summary>
    public abstract class PropertyValidator : Fv.PropertyValidator
    {
        protected PropertyValidator(string errorMessage, string errorCode)
        {
            SetErrorMessage(errorMessage);
            ErrorCode = errorCode;
        }

        protected abstract bool IsValid(PropertyValidatorContext context);

        protected sealed override bool IsValid(Fv.PropertyValidatorContext context)
        {
            // The context passed on carries only the property value. ServiceStack's own context
            // also carries the instance and the property name, which this stub drops.
            return IsValid(new PropertyValidatorContext(context.PropertyValue));
        }
    }

    public class PropertyValidatorContext
    {
        public PropertyValidatorContext(object propertyValue)
        {
            PropertyValue = propertyValue;
        }

        public object PropertyValue { get; private set; }
    }
}
