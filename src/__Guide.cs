using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; Start and Update are empty.
/// </summary>
public class __Guide : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
