using FeatureGenerics.ViewModel;
using System;

namespace FeatureComBox
{
    /// <summary>
    /// Data-based checks for the ComBox model, applied on top of its own validity state.
    /// </summary>
    public static class ComBoxModelValidator
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            var model = viewModel as ComBoxViewModelData;
            // Any model that is not ComBoxViewModelData is a caller error and throws, instead of
            // being treated as invalid.
            if (model == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, "ComBox"));

            // Range checks are skipped when the model is already invalid, so earlier statuses are
            // not overwritten.
            if (!model.IsValid)
                return;

            // Any data based validation goes here

            // Switching
            // Switching must be one of the keys in SwitchingOptions. Any other value is marked
            // OutOfRange.
            if (!ComBoxViewModelDefaults.SwitchingOptions.ContainsKey(model.Switching.Value))
            {
                model.Switching.Status = ParameterStatus.OutOfRange;
                model.Switching.StatusMessage = Strings.InvalidSwitchingOptionMessage;
            }
        }

        internal static void Validate(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }
    }
}
