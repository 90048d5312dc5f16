// Stands in for the Unity engine: UnityEngine.UI.Slider, a holder of its value.
namespace UnityEngine.UI
{
    /// <summary>
    /// A value kept between a minimum and a maximum.
    /// </summary>
    public class Slider : Selectable
    {
        private float _minValue;
        private float _maxValue = 1f;
        private float _value;

        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                this.value = _value;
            }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                this.value = _value;
            }
        }

        public virtual float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp(value, _minValue, _maxValue); }
        }
    }
}
