/*
 * Plays the Animator state named "shrug" followed by animIndex, once in Awake and again in Start.
 */
using UnityEngine;

public class UItemBrick : MonoBehaviour
{
    public Animator anim;
    public int animIndex;

    void Awake()
    {
        anim.Play("shrug" + animIndex);
    }

    void Start()
    {
        anim.Play("shrug" + animIndex);
    }
}
