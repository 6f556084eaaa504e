/*
 * Highlights a canvas white while the mouse is over it and dims it to grey when the mouse leaves;
 * a click while the museum menu is closed reads the object's name as a work number and starts the
 * museum's ToonWerk coroutine.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PaintingMouseHandler : MonoBehaviour
{
    public void OnMouseEnter()
    {
        renderer.material.SetColor("_Color", Color.white);
    }

    public void OnMouseExit()
    {
        renderer.material.SetColor("_Color", new Color(0.7f, 0.7f, 0.7f, 1f));
    }

    public void OnMouseDown()
    {
        if (museum.menu == 0)
        {
            int werk = UnityBuiltins.parseInt(transform.name);
            museum museumScript = (museum)FindObjectOfType(typeof(museum));
            StartCoroutine_Auto(museumScript.ToonWerk(werk));
        }
    }
}
