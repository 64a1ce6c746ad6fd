/*
 * Adds event wiring on top of the data class. Events are subscribed on construction, and Copy
 * detaches them while values change, raises a change notification, then subscribes again.
 */
using FeatureGenerics.Constants;
using FeatureGenerics.ViewModel;

namespace FeatureComBox
{
  public sealed class ComBoxReadOnlyViewModel : ComBoxReadOnlyViewModelData
  {
    public ComBoxReadOnlyViewModel(string featureId, string readableName, int featureVersion = FeatureConstants.FeatureVersion1, int? featureIdExtension = null)
      : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      SubscribeEvents();
    }

    public override void Copy(FeatureViewModel model)
    {
      UnsubscribeEvents();
      base.Copy(model);
      InvokeViewModelChanged();
      SubscribeEvents();
    }
  }
}
