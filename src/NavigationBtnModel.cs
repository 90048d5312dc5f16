using UnityEngine;

/// <summary>
/// Holds no state or behaviour; Start and Update are empty, so attaching it changes nothing at
/// runtime.
/// </summary>
public class NavigationBtnModel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
