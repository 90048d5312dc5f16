using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// The program's button. A click comes from the pointer, from the controller's OK button
    /// through CenterCross, or from the gaze: while the gaze rests on the button its fill image
    /// fills up over fillDuration seconds, and when it is full the button clicks once. The gaze
    /// has to leave and come back for the next click. With a joystick connected there is no gaze
    /// fill. SetSelectable keeps the hover look after the pointer leaves, as for the chosen tab.
    /// </summary>
    public class BFButton : BFSelectablePanel
    {
        /// <summary>
        /// True while a joystick is connected; the joystick's OK button clicks instead of the gaze.
        /// </summary>
        public static bool joystickStatus = false;

        /// <summary>
        /// Fills while the gaze rests on the button; it is empty when the gaze is elsewhere.
        /// </summary>
        public Image fillImage;
        /// <summary>
        /// Seconds of gaze until the click.
        /// </summary>
        public float fillDuration = 1.5f;
        /// <summary>
        /// The label. Unset means the first Text under the button.
        /// </summary>
        public Text text;
        /// <summary>
        /// Whatever the owner wants to keep with the button, such as its index or its nav data.
        /// </summary>
        public object Data;
        /// <summary>
        /// False makes clicks do nothing and stops the gaze fill.
        /// </summary>
        public bool Clickable = true;
        /// <summary>
        /// Keeps the fill image full while the gaze is elsewhere, as the lit levels of the
        /// brightness bar do.
        /// </summary>
        public bool isfillFullAfterExit = false;

        /// <summary>
        /// False makes a click on the chosen button (SetSelectable) do nothing.
        /// </summary>
        public bool ClickAgain
        {
            set { _repeatOnChosen = value; }
        }
        protected bool _repeatOnChosen = true;
        /// <summary>
        /// Gets where the pointer hits the button, for buttons with HitPositon set.
        /// </summary>
        public System.Action<Vector3> setHitPositionAction;

        protected bool _isSelectable = false;
        private bool _isBlocked = false;
        private bool _isFilled = false;

        public override void Awake()
        {
            if (_isStart)
            {
                return;
            }
            base.Awake();
            if (text == null)
            {
                text = GetComponentInChildren<Text>();
            }
        }

        /// <summary>
        /// The panel hides its margin on enable; a chosen button shows it again.
        /// </summary>
        public void OnEnable()
        {
            base.OnEnable();
            RestFill();
            if (_isSelectable)
            {
                ShowState(true);
            }
        }

        void Update()
        {
            if (!isSelected || _isFilled || fillImage == null)
            {
                return;
            }
            if (!Clickable || _isBlocked || !ShowWaiting || joystickStatus)
            {
                return;
            }
            float duration = fillDuration > 0 ? fillDuration : 0.01f;
            fillImage.fillAmount = Mathf.Min(1f, fillImage.fillAmount + Time.deltaTime / duration);
            if (fillImage.fillAmount >= 1f)
            {
                _isFilled = true;
                OnClick();
            }
        }

        public override void OnClick()
        {
            if (!Clickable || _isBlocked || (!_repeatOnChosen && _isSelectable))
            {
                return;
            }
            // Any click, not only the gaze's, waits for the gaze to leave and come back.
            _isFilled = true;
            base.OnClick();
        }

        /// <summary>
        /// Marks the button as the chosen one: it keeps the hover look until SetNormal.
        /// </summary>
        public void SetSelectable()
        {
            Awake();
            _isSelectable = true;
            ShowState(true);
        }

        /// <summary>
        /// Drops the chosen look. A button under the pointer keeps its hover look until the pointer
        /// leaves.
        /// </summary>
        public void SetNormal()
        {
            Awake();
            _isSelectable = false;
            _isBlocked = false;
            if (!isSelected)
            {
                ShowState(false);
            }
        }

        /// <summary>
        /// The button takes no clicks until SetNormal.
        /// </summary>
        public void SetDisable()
        {
            Awake();
            _isBlocked = true;
        }

        /// <summary>
        /// Redraws the fill image after its owner changed it.
        /// </summary>
        public void FreshFillImage()
        {
            if (fillImage != null)
            {
                fillImage.SetAllDirty();
            }
        }

        public override void SetHitPosition(Vector3 position)
        {
            if (setHitPositionAction != null)
            {
                setHitPositionAction(position);
            }
        }

        protected override void Select()
        {
            ClearFill();
            base.Select();
        }

        protected override void Deselect()
        {
            base.Deselect();
            RestFill();
            if (_isSelectable)
            {
                ShowState(true);
            }
        }

        private void ClearFill()
        {
            _isFilled = false;
            if (fillImage != null)
            {
                fillImage.fillAmount = 0f;
            }
        }

        /// <summary>
        /// The fill at rest: full with isfillFullAfterExit, else empty.
        /// </summary>
        private void RestFill()
        {
            ClearFill();
            if (isfillFullAfterExit && fillImage != null)
            {
                fillImage.fillAmount = 1f;
            }
        }

        private void ShowState(bool hover)
        {
            if (margin != null)
            {
                margin.gameObject.SetActive(hover);
            }
            BFBaseHoverState[] states = GetComponents<BFBaseHoverState>();
            for (int i = 0; i < states.Length; i++)
            {
                states[i].SetState(hover ? SelectabelStateType.Hover : SelectabelStateType.Normal);
            }
        }
    }
}
