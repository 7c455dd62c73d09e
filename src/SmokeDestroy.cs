using UnityEngine;

public class SmokeDestroy : MonoBehaviour {

    public float asd = 0.4f;
    

    void awake()
    {
       
    }


    // Update is called once per frame
    void Update () {
        // Removes the smoke asd seconds after its first frame.
        Destroy(gameObject, asd);
	}
}
