/*
 * Rejects a proposed measure change whose ObjectName is null, empty or only whitespace.
 */
using FluentValidation;
using Ixlalix.Shared.AppPatch.Changes;


namespace Ixlalix.Shared.Validators;


public class ProposedMeasureChangeValidator : AbstractValidator<ProposedMeasureChange>
{
    public ProposedMeasureChangeValidator()
    {
        RuleFor(x => x.ObjectName)
            .NotEmpty().WithMessage(x => "New Measure Name is required");


    }
}
