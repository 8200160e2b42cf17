// Replacement for Blazored.FluentValidation's FluentValidationValidator, written from the product's usages:
// placed inside an EditForm, it validates the form's model with the IValidator<model type> registered in
// the services (or the Validator given), on submit and on each field change, into the EditContext.
using FluentValidation;
using FluentValidation.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation
{
    public class FluentValidationValidator : ComponentBase, IDisposable
    {
        [CascadingParameter] private EditContext? CurrentEditContext { get; set; }
        [Inject] private IServiceProvider ServiceProvider { get; set; }
        [Parameter] public IValidator? Validator { get; set; }

        private ValidationMessageStore? _messages;
        private EditContext? _context;

        protected override void OnInitialized()
        {
            _context = CurrentEditContext ?? throw new InvalidOperationException($"{nameof(FluentValidationValidator)} requires a cascading EditContext: place it inside an EditForm.");
            _messages = new ValidationMessageStore(_context);
            _context.OnValidationRequested += OnValidationRequested;
            _context.OnFieldChanged += OnFieldChanged;
        }

        /// <summary>
        /// The validator comes only from the Validator parameter or from an IValidator&lt;T&gt;
        /// registered for the model's runtime type. With neither, this component adds no messages,
        /// whereas Blazored.FluentValidation also searches assemblies for a validator.
        /// </summary>
        private IValidator? GetValidator() =>
            Validator ?? ServiceProvider.GetService(typeof(IValidator<>).MakeGenericType(_context!.Model.GetType())) as IValidator;

        private void OnValidationRequested(object? sender, ValidationRequestedEventArgs e)
        {
            _messages!.Clear();
            Apply(GetValidator()?.Validate(new ValidationContext<object>(_context!.Model)));
        }

        private void OnFieldChanged(object? sender, FieldChangedEventArgs e)
        {
            var field = e.FieldIdentifier;
            _messages!.Clear(field);
            var selector = new MemberNameValidatorSelector(new[] { field.FieldName });
            var result = GetValidator()?.Validate(new ValidationContext<object>(field.Model, new PropertyChain(), selector));
            Apply(result, field);
        }

        private void Apply(global::FluentValidation.Results.ValidationResult? result, FieldIdentifier? only = null)
        {
            foreach (var error in result?.Errors ?? new List<global::FluentValidation.Results.ValidationFailure>())
            {
                var name = error.PropertyName.Split('.').Last();
                var field = only is { } f && f.FieldName == name ? f : _context!.Field(name);
                _messages!.Add(field, error.ErrorMessage);
            }
            _context!.NotifyValidationStateChanged();
        }

        /// <summary>Validates the whole model; true when it is valid.</summary>
        public bool Validate() => _context!.Validate();

        /// <summary>
        /// This runs the synchronous Validate, whereas Blazored.FluentValidation's ValidateAsync
        /// awaits the validator's asynchronous rules.
        /// </summary>
        public Task<bool> ValidateAsync() => Task.FromResult(Validate());

        public void Dispose()
        {
            if (_context == null) return;
            _context.OnValidationRequested -= OnValidationRequested;
            _context.OnFieldChanged -= OnFieldChanged;
        }
    }
}
