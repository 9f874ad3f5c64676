/*
 * Once within 4 units of the camera horizontally, the rocket flies left at 2 units per second and
 * flashes its effect three times. It is destroyed once it is 3 units left of the camera.
 */
using UnityEngine;
using System.Collections;

public class Rocket : MonoBehaviour
{
    bool first_time;
    private static Vector3 V = new Vector3(-2, 0, 0);
    public GameObject effect;

    void Start()
    {

    }

    void FixedUpdate()
    {

        if (GamePlay.I.InsideCamera_Far_2(this.transform.position))
        {
            this.transform.Translate(V * Time.deltaTime);
            if (!first_time)
            {
                first_time = true;
                StartEffect();
            }
        }

        if (this.transform.position.x < GamePlay.I.CAM.transform.position.x - 3f)
        {
            DestroyImmediate(this.gameObject);
        }
    }

    void StartEffect()
    {
        // Flashes start at 0, 0.2 and 0.3 seconds and each lasts 0.09 seconds, so they never
        // overlap.
        StartCoroutine(effectchop(0, 0.09f));
        StartCoroutine(effectchop(0.2f, 0.09f));
        StartCoroutine(effectchop(0.3f, 0.09f));
    }

    IEnumerator effectchop(float time_delay, float time_out)
    {
        yield return new WaitForSeconds(time_delay);
        effect.SetActive(true);
        yield return new WaitForSeconds(time_out);
        effect.SetActive(false);
    }

    void OnCollisionEnter2D(Collision2D o)
    {
    }
}
