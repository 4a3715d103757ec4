using UnityEngine;

public class FadeRed : MonoBehaviour
{
    public float fadeSpeed;
    GUITexture gt;
    float alpha;

    void Awake()
    {
        gt = GetComponent<GUITexture>();
    }

    /// <summary>
    /// Shows the red overlay at full; Update fades it out at fadeSpeed per second.
    /// </summary>
    public void StartFade()
    {
        alpha = 1;
        gt.color = new Color(1, 0, 0, alpha);
    }

    void Update()
    {
        if (alpha > 0)
        {
            alpha -= fadeSpeed * Time.deltaTime;
            if (alpha < 0)
            {
                alpha = 0;
            }
            gt.color = new Color(1, 0, 0, alpha);
        }
    }
}
