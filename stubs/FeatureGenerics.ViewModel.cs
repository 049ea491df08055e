// Stand-in for the configurator's FeatureGenerics library: a feature's view model and its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    public abstract class Parameter
    {
        protected Parameter(string name, string description)
        {
            Description = description;
        }

        public event EventHandler ValueChanged;

        public string Description { get; }
        public abstract bool IsValid { get; }

        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        internal abstract void Copy(Parameter parameter);
        internal abstract bool EqualsValue(Parameter parameter);
    }

    public class Parameter<T> : Parameter where T : IComparable<T>
    {
        private T value;

        public Parameter(string name, string description) : base(name, description) { }

        public T Min { get; set; }
        public T Max { get; set; }

        public T Value
        {
            get => value;
            set
            {
                this.value = value;
                InvokeValueChanged();
            }
        }

        public override bool IsValid => Value.CompareTo(Min) >= 0 && Value.CompareTo(Max) <= 0;

        internal override void Copy(Parameter parameter)
        {
            var source = (Parameter<T>)parameter;
            Min = source.Min;
            Max = source.Max;
            Value = source.Value;
        }

        internal override bool EqualsValue(Parameter parameter)
        {
            return Value.CompareTo(((Parameter<T>)parameter).Value) == 0;
        }
    }

    public abstract class FeatureViewModel
    {
        private Dictionary<string, Parameter> parameters;
        private bool eventsSuspended;

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        public event EventHandler<bool> ViewModelChanged;

        public string FeatureId { get; }
        public string ReadableName { get; }
        public int FeatureVersion { get; }
        public int? FeatureIdExtension { get; }
        public bool HasEnabled { get; set; }
        public bool IsValid { get; private set; }

        public Dictionary<string, Parameter> Parameters
        {
            get => parameters;
            protected set
            {
                parameters = value;
                SubscribeEvents();
            }
        }

        public void Validate()
        {
            IsValid = Parameters.Values.All(parameter => parameter.IsValid);
        }

        public void SuspendEvents()
        {
            eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            eventsSuspended = false;
        }

        public void SubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged += HandleParameterChanged;
            }
        }

        public void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged -= HandleParameterChanged;
            }
        }

        public void InvokeViewModelChanged(bool updateView)
        {
            ViewModelChanged?.Invoke(this, updateView);
        }

        public virtual void Copy(FeatureViewModel model)
        {
            HasEnabled = model.HasEnabled;
            foreach (var pair in model.Parameters)
            {
                Parameters[pair.Key].Copy(pair.Value);
            }

            Validate();
        }

        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (compareEnable && HasEnabled != other.HasEnabled)
            {
                return false;
            }

            return !compareConfiguration || Parameters.All(pair => pair.Value.EqualsValue(other.Parameters[pair.Key]));
        }

        public abstract object Clone();
        public abstract void InitializeParameterDictionary();
        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        private void HandleParameterChanged(object sender, EventArgs e)
        {
            if (eventsSuspended)
            {
                return;
            }

            Validate();
            InvokeViewModelChanged(false);
        }
    }
}
