using UnityEngine;

/// <summary>
/// Awake and Start are empty, so this component does nothing at runtime.
/// </summary>
public class _Man_Bullets : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		
	}

    void Start()
    {

    }
   
}
