/*
 * On Start, finds the child named QuitAppBtn and hides its button's game object.
 */
using UnityEngine;
using Horizon;
using UnityEngine.UI;
using DorvaRo;

public class QuiteView : MonoBehaviour
{
	BFButton _QuitBtn;

	void Start () {

		_QuitBtn = Util.GetObjectExactMatch(gameObject, "QuitAppBtn").GetComponent<BFButton>() ;

		_QuitBtn.gameObject.SetActive(false);
	}
	void Update () {
		
	}
}
