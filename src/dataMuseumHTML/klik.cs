/*
 * Clicking a canvas while no menu is open shows that work, taking the work's number from the
 * object's name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class klik : MonoBehaviour
{
    public void OnMouseDown()
    {
        // Vergroting en informatie van het aangeklikte doek

        if (webmuseum.menu == 0)
        {
            webmuseum museumScript = (webmuseum)FindObjectOfType(typeof(webmuseum));
            StartCoroutine(museumScript.ToonWerk(Convert.ToInt32(transform.name)));
        }
    }
}
