using UnityEngine;
using Horizon;
using UnityEngine.UI;
using DorvaRo;

public class QuiteView : MonoBehaviour
{
	BFButton _QuitView;

	/// <summary>
	/// Hides the quit button, which is found by its exact name, when the view starts.
	/// </summary>
	void Start () {

		_QuitView = Util.GetObjectExactMatch(gameObject, "QuitAppBtn").GetComponent<BFButton>() ;

		_QuitView.gameObject.SetActive(false);
	}
	void Update () {
		
	}
}
