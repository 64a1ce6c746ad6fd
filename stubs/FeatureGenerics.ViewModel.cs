// Stand-in for the host program's FeatureGenerics.ViewModel library: parameters with ranges and
// statuses, and the view model that holds them, validates them and tells of their changes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    public enum ParameterStatus
    {
        Valid,
        OutOfRange
    }

    /// <summary>
    /// One setting of a feature, named by its key and shown with its label.
    /// </summary>
    public abstract class Parameter
    {
        protected Parameter(string key, string label)
        {
            Key = key;
            Label = label;
        }

        public event Action ValueChanged;

        public string Key { get; }

        public string Label { get; }

        public string Unit { get; set; }

        public ParameterStatus Status { get; set; }

        public string StatusMessage { get; set; }

        /// <summary>
        /// The value, whatever its type.
        /// </summary>
        public abstract object ObjectValue { get; }

        internal abstract bool IsInRange { get; }

        /// <summary>
        /// Takes the value, range and status of a parameter of the same type.
        /// </summary>
        internal abstract void CopyFrom(Parameter source);

        protected void OnValueChanged()
        {
            ValueChanged?.Invoke();
        }
    }

    public class Parameter<T> : Parameter
    {
        private T _value;

        public Parameter(string key, string label) : base(key, label)
        {
        }

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }

                _value = value;
                OnValueChanged();
            }
        }

        public T Min { get; set; }

        public T Max { get; set; }

        public override object ObjectValue => Value;

        internal override void CopyFrom(Parameter source)
        {
            var typedSource = (Parameter<T>)source;
            Min = typedSource.Min;
            Max = typedSource.Max;
            Value = typedSource.Value;
            Status = source.Status;
        }

        /// <summary>
        /// A parameter without Min or Max, such as a string, has no range to leave.
        /// </summary>
        internal override bool IsInRange =>
            Min == null || Max == null || (Comparer<T>.Default.Compare(Value, Min) >= 0 && Comparer<T>.Default.Compare(Value, Max) <= 0);
    }

    /// <summary>
    /// The parameters of one feature, with the header that names the feature.
    /// </summary>
    public abstract class FeatureViewModel : ICloneable
    {
        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        /// <summary>
        /// Raised when the model changes; the flag tells whether dependents are to be notified.
        /// </summary>
        public event Action<bool> ViewModelChanged;

        public string FeatureId { get; }

        public string ReadableName { get; }

        public int FeatureVersion { get; }

        public int? FeatureIdExtension { get; }

        public Dictionary<string, Parameter> Parameters { get; protected set; }

        public bool HasEnabled { get; protected set; }

        public Action<FeatureViewModel> ValidateModelDelegate { get; protected set; }

        public Action<FeatureViewModel> CorrectModelDelegate { get; protected set; }

        public bool IsValid => Parameters.Values.All(parameter => parameter.Status == ParameterStatus.Valid);

        /// <summary>
        /// Marks each parameter Valid or OutOfRange by its range, then runs the feature's own checks.
        /// </summary>
        public void Validate()
        {
            foreach (Parameter parameter in Parameters.Values)
            {
                parameter.Status = parameter.IsInRange ? ParameterStatus.Valid : ParameterStatus.OutOfRange;
                parameter.StatusMessage = null;
            }

            ValidateModelDelegate?.Invoke(this);
        }

        /// <summary>
        /// Takes the value, range and status of each parameter that the given model holds under the same key.
        /// </summary>
        public virtual void Copy(FeatureViewModel model)
        {
            foreach (KeyValuePair<string, Parameter> pair in Parameters)
            {
                if (model.Parameters.TryGetValue(pair.Key, out Parameter source))
                {
                    pair.Value.CopyFrom(source);
                }
            }
        }

        public void InvokeViewModelChanged(bool notifyDependents = true)
        {
            ViewModelChanged?.Invoke(notifyDependents);
        }

        public abstract object Clone();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        public abstract void InitializeParameterDictionary();

        /// <summary>
        /// With compareConfiguration, true when every parameter's value equals the other model's.
        /// </summary>
        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return !compareConfiguration
                || Parameters.All(pair => other.Parameters.TryGetValue(pair.Key, out Parameter parameter) && Equals(pair.Value.ObjectValue, parameter.ObjectValue));
        }

        protected void SubscribeEvents()
        {
            foreach (Parameter parameter in Parameters.Values)
            {
                parameter.ValueChanged += OnParameterValueChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (Parameter parameter in Parameters.Values)
            {
                parameter.ValueChanged -= OnParameterValueChanged;
            }
        }

        private void OnParameterValueChanged()
        {
            InvokeViewModelChanged();
        }
    }
}
