using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no behaviour; Start and Update are empty, so it does no scene loading.
/// </summary>
public class _Scene_Managment : MonoBehaviour
{
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

}
