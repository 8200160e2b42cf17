/*
 * Checks that QlikEngineTimeout is set and lies between 5 and 9999 inclusive; with
 * FluentValidation's default cascade, a value of 0 reports both messages.
 */
using FluentValidation;
using Ixlalix.Shared.Model.Meta;


namespace Ixlalix.Shared.Validators;

public class CollectorOptionsValidator : AbstractValidator<CollectorOptions>
{
    public CollectorOptionsValidator()
    {
        RuleFor(x => x.QlikEngineTimeout)
            .NotEmpty().WithMessage("Engine Timeout is required")
            .GreaterThanOrEqualTo(5).WithMessage(x => "Value must be between 5 and 9999")
            .LessThanOrEqualTo(9999).WithMessage(x => "Value must be between 5 and 9999");

    }
}
