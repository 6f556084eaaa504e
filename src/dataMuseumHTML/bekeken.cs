using UnityEngine;
using System;

[System.Serializable]
public class bekeken : MonoBehaviour
{
    // Het doek waar de bezoeker naar kijkt

    public void OnTriggerEnter()
    {
        webmuseum.bekekenKunstwerk = Convert.ToInt32(transform.name);
    }

    public void OnTriggerExit()
    {
        webmuseum.bekekenKunstwerk = 0;
    }
}
