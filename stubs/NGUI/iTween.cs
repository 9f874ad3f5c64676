// Stand-in for the iTween animation library: ScaleTo brings the object to the scale at once.
using UnityEngine;

public static class iTween
{
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        if (target != null)
        {
            target.transform.localScale = scale;
        }
    }
}
