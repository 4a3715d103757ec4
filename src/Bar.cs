using UnityEngine;

public class Bar : MonoBehaviour
{
    public int pcur;
    public int pmax;

    public void SetMax(int m)
    {
        pmax = m;
    }

    /// <summary>
    /// Keeps the value within 0..pmax and shows pcur/pmax as the fill, the bar's width.
    /// </summary>
    public void SetCurrent(int c)
    {
        pcur = Mathf.Clamp(c, 0, pmax);
        transform.localScale = new Vector3((float)pcur / pmax, 1, 1);
    }
}
