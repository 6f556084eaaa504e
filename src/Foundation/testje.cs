using System;
using UnityEngine;

[Serializable]
public class testje : MonoBehaviour
{
    public testje() { }

    public void OnTriggerEnter()
    {
        UnityEngine.MonoBehaviour.print("Hallo");
    }

    public void OnTriggerExit()
    {
        UnityEngine.MonoBehaviour.print("Dag");
    }
}
