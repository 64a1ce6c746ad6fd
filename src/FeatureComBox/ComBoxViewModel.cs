using FeatureGenerics.Constants;
using FeatureGenerics.ViewModel;

using Utility;

namespace FeatureComBox
{
  /// <summary>
  /// View model for the communication box.
  /// </summary>
  public sealed class ComBoxViewModel : ComBoxViewModelData
  {
    /// <summary>
    /// Constructor for the view model.
    /// </summary>
    /// <param name="featureId">Feature ID for the view model.</param>
    /// <param name="readableName">Readable name for the view model.</param>
    /// <param name="featureVersion">Feature version for the view model.</param>
    /// <param name="featureIdExtension">Feature extension ID for the view model.</param>
    public ComBoxViewModel(string featureId, string readableName, int featureVersion = FeatureConstants.FeatureVersion1, int? featureIdExtension = null)
      : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      // Handlers are attached only after the base constructor has built the parameters and their
      // defaults, so setting those defaults raises no change handling.
      SubscribeEvents();
    }

    /// <summary>
    /// Copy the setup with the chosen luminaire info from the source luminaire.
    /// </summary>
    /// <param name="model">Model to be copied.</param>
    public override void Copy(FeatureViewModel model)
    {
      // Handlers are detached while the base copies values, so each parameter write is not handled
      // one by one; a single change notice, with notification to dependents, is raised afterwards
      // instead.
      UnsubscribeEvents();
      base.Copy(model);
      InvokeViewModelChanged();
      SubscribeEvents();
    }
  }
}
