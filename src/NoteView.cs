/*
 * Note editor that stores its text in PlayerPrefs under NotePersistKey. Start looks up the
 * buttons, input field and content text once and wires the buttons. ViewBind, OnEnable and
 * SetContent all call Start, so whichever runs first does the setup. On enable the saved note is
 * loaded, the view enters edit mode, and one frame later the shared keypad opens on the input
 * field. Save hides the keypad, trims the note and stores it, while Edit reopens the keypad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

public class NoteView : BaseView
{
	public const string NotePersistKey = "NotePersistKey";

	DorvaRo.BFButton _EditBtn;

	DorvaRo.BFButton _SaveBtn;

	DorvaRo.BFButton _CloseBtn;

	InputField3D _inputField;
	
	Text _ContentText;

	private bool _isStart;

	public override void ViewBind()
	{
		base.ViewBind();
		RegisterAction(typeof(NoteViewAction).Name);
        Start();
	}
	
	public void Start()
	{
        if (_isStart)
		{
			return;
		}

		_isStart = true;
		
		_EditBtn = this.GetChildWight<BFButton>("EditBtn");
		
		_SaveBtn = this.GetChildWight<BFButton>("SaveBtn");
		
		_SaveBtn.gameObject.SetActive(false);
		
		_CloseBtn = this.GetChildWight<BFButton>("CloseBtn");
		
		_inputField = this.GetChildWight<InputField3D>("InputField");

		_ContentText = this.GetChildWight<Text>("ContentText");
		
		// Each mode switch disables the button that has just appeared. WaitButtonInterable
		// re-enables it after one second, so it cannot be pressed immediately.
		_EditBtn.onClick = delegate
		{
			_EditBtn.gameObject.SetActive(false);
			_SaveBtn.gameObject.SetActive(true);

			_SaveBtn.SetDisable();
			StartCoroutine(WaitButtonInterable(_SaveBtn));
			
			App.Notifier.SendNotification("OpenCommonKeypad", new object[]{_inputField, _ContentText});
		};
		
		_CloseBtn.onClick = delegate
		{
			// Closing the view also hides the persistent keypad, which would otherwise stay up.
			App.UIMgr.CloseView();
			App.UIMgr.HidePersistentView("KeypadView");
		};
		
		_SaveBtn.onClick = delegate
		{
			_EditBtn.gameObject.SetActive(true);
			_EditBtn.SetDisable();

			_SaveBtn.gameObject.SetActive(false);
		
			App.UIMgr.HidePersistentView("KeypadView");
			
			StartCoroutine(WaitButtonInterable(_EditBtn));
				
			// The grey "|" rich-text markup is stripped before saving, and a note over 350
			// characters is cut to its first 350.
			string note = _ContentText.text.Replace("<color=#727272FF>|</color>",string.Empty);
			if (note.Length > 350)
			{
				note = note.Substring(0, 350);
				_ContentText.text = note;
			}
			
			PlayerPrefs.SetString(NotePersistKey, note);
		};
	}

	public IEnumerator WaitButtonInterable(BFButton btn)
	{
		yield return new WaitForSeconds(1f);
		
		btn.SetNormal();
	}

	public void OnEnable()
	{
        Start();
        _SaveBtn.gameObject.SetActive(true);
		_EditBtn.gameObject.SetActive(false);
		// If nothing has been saved, this loads an empty string.
		_ContentText.text = PlayerPrefs.GetString(NotePersistKey);
		StartCoroutine(WaitFor());
	}

	public IEnumerator WaitFor()
	{
		// Waits one frame before requesting the keypad.
		yield return null;
		App.Notifier.SendNotification("OpenCommonKeypad", new object[]{_inputField, _ContentText});
	}

	public void SetContent()
	{
        Start();
    }
}
