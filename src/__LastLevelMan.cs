using UnityEngine;
using UnityEngine.SceneManagement;

public class __LastLevelMan : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }


    public void BtnPlayAgainClicked()
    {
        // Loads by build index, so reordering scenes in the build changes the target.
        SceneManager.LoadScene(2); //Load Scene Number 2
    }
}
