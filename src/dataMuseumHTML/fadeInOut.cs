/*
 * Once changeLevelFade is set, this dims the ambient light over fadeTijd seconds, from its value
 * at that moment down to black, then asks for levelToLoad and stops fading.
 */
using UnityEngine;

[System.Serializable]
public class fadeInOut : MonoBehaviour
{
    public int levelToLoad = 0;
    public bool changeLevelFade = false;
    private float fadeTijd = 1f;
    private float helderheid = 1f;
    private Color beginLicht;

    public void Update()
    {
        // Langzaam donker maken, daarna het gekozen level laden

        if (!changeLevelFade)
            return;
        if (helderheid == 1f)
            beginLicht = RenderSettings.ambientLight;
        helderheid -= Time.deltaTime / fadeTijd;
        if (helderheid < 0f)
            helderheid = 0f;
        RenderSettings.ambientLight = new Color(beginLicht.r * helderheid, beginLicht.g * helderheid, beginLicht.b * helderheid, 1f);
        if (helderheid == 0f)
        {
            changeLevelFade = false;
            Application.LoadLevel(levelToLoad);
        }
    }
}
