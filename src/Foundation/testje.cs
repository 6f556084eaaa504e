/*
 * Logs a message on entering and on leaving a trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class testje : MonoBehaviour
{
    public void OnTriggerEnter()
    {
        print("Hallo");
    }

    public void OnTriggerExit()
    {
        print("Dag");
    }
}
