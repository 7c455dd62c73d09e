/*
 * A MonoBehaviour whose Awake and Start callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class _Menus_Manager : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }
}
