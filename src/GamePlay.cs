/*
 * Runs a level: each physics step moves the camera right and records the distance moved in
 * CAM_D_X. The speed combines the base speed V, a fivefold multiplier while the player has a
 * flying skill, and an optional short boost curve. Self-restarting coroutines raise V over time,
 * trigger map tile recycling, kill a player who falls behind the camera and refresh the distance
 * and coin labels. The static fields carry the run's state and are reset in Awake and Start each
 * time the scene loads.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class GamePlay : MonoBehaviour
{
    public static GamePlay I;
    public Camera CAM;
    public static float V = -1f;
    public Player PLAYER;
    public static float real_v;

    public float CAM_X;
    public float CAM_X_OLD;
    public float CAM_D_X;

    public Transform target;

    public static bool IS_END_GAME = false;
    public static int GAME_TIME_SECOND;

    /// <summary>
    /// -1 means no boost is running; otherwise this is the next entry of array_boost to apply.
    /// </summary>
    private int BOOST_INDEX = -1;
    private float BOOST_VALUE = 1;

    public static int CURRENT_THEME = 0;
    public static int LENGTH_PASS = 0;
    public static int COIN_BONUS = 0;

    public static bool IS_USED_ITEM_ENDGAME = false;
    public static bool IS_PAUSE_GAME = false;
    private void Awake()
    {
        IS_USED_ITEM_ENDGAME = false;
        IS_PAUSE_GAME = false;
        IS_END_GAME = false;
        V = 1.9f;
        I = this;
        this.CAM_X_OLD = this.CAM_X = this.CAM.transform.position.x;
        Application.targetFrameRate = 50;
        GAME_TIME_SECOND = -1;
    }

    private void Start()
    {
        GAME_TIME_SECOND = 0;
        LENGTH_PASS = 0;
        COIN_BONUS = 0;


        StartCoroutine(counting_second());
        StartCoroutine(counting_50millisecond());
        StartCoroutine(counting_200millisecond());
        SoundManager.playBgRandom();
    }

    /// <summary>
    /// Restarts the boost from its first entry; a call during a boost restarts the curve with the
    /// new value.
    /// </summary>
    public void SetBoost(float value)
    {
        BOOST_VALUE = value;
        BOOST_INDEX = 0;
    }

    private void FixedUpdate()
    {
        // Pausing stops only this step; the coroutines below keep counting and raising V.
        if (IS_PAUSE_GAME)
            return;
        real_v = V;

        foreach (Skill a in Player.I.MY_SKILL)
        {
            if (a == Skill.FLY || a == Skill.FLY_DISTANCE || a == Skill.FLY_LAST)
            {
                real_v *= 5;
                break;
            }
        }

        if (this.BOOST_INDEX >= 0)
        {

            // With BOOST_VALUE 10, the middle entry 0.0798 makes the speed about 1.8 times normal;
            // a boost lasts one step per array entry, 19 steps.
            real_v *= 1 + this.BOOST_VALUE * array_boost[this.BOOST_INDEX];
            this.BOOST_INDEX++;
            if (this.BOOST_INDEX == array_boost.Length)
            {
                this.BOOST_INDEX = -1;
            }
        }
        CAM_X_OLD = CAM_X;
        this.CAM.transform.Translate(real_v * Time.deltaTime, 0, 0);
        this.CAM_X = this.CAM.transform.position.x;
        // BackGroundGroup uses this per-step camera movement to scroll its sprites.
        this.CAM_D_X = CAM_X - CAM_X_OLD;

        if (IS_END_GAME)
        {
            // After the game ends, the base speed shrinks 1.5% per step, so the camera slows
            // smoothly toward a stop.
            V = V * 0.985f;
        }
    }

    /// <summary>
    /// Each coroutine waits, does its work and starts a fresh copy of itself, so it repeats while
    /// this object lives. Starting from 1.9 and adding 0.007 per second, V reaches the cap of 3
    /// after about 158 seconds.
    /// </summary>
    IEnumerator counting_second()
    {
        yield return new WaitForSeconds(1);
        GAME_TIME_SECOND++;
        V = V + 0.007f;
        if (V > 3f)
        {
            V = 3f;
        }
        StartCoroutine(counting_second());
    }

    IEnumerator counting_200millisecond()
    {
        yield return new WaitForSeconds(0.21f);
        StartCoroutine(Map.I.CheckNeedToDestroyTileLarge());
        StartCoroutine(counting_200millisecond());
        // The first two seconds are exempt; after that, a player more than 3 units left of the
        // camera dies.
        if (Player.I.transform.position.x + 3 < CAM.transform.position.x && GAME_TIME_SECOND > 2)
        {
            Player.I.Die();
        }
    }

    IEnumerator counting_50millisecond()
    {
        yield return new WaitForSeconds(0.05f);
        // The distance shown is camera x divided by 26.5 and truncated, so x = 530 gives 20.
        LENGTH_PASS = (int) (CAM.transform.localPosition.x / 26.5);
        if (!IS_END_GAME)
        {
            UI.I.LENGTH_PASS.text = "" + LENGTH_PASS;
            UI.I.LB_COIN.text = "" + COIN_BONUS;
        }
        StartCoroutine(counting_50millisecond());
    }

    /// <summary>
    /// True when pos is within 2.5 units of the camera horizontally; the _2 variant uses 4 units.
    /// </summary>
    public bool InsideCamera_Far(Vector3 pos)
    {
        if (Mathf.Abs(pos.x - CAM.transform.position.x) < 2.5f)
        {
            return true;
        }
        return false;
    }
    public bool InsideCamera_Far_2(Vector3 pos)
    {
        if (Mathf.Abs(pos.x - CAM.transform.position.x) < 4f)
        {
            return true;
        }
        return false;
    }

    
    public static float[] array_boost = new float[] { 0.015790032f, 0.022184167f, 0.029945493f, 0.03883721f, 0.048394144f, 0.05793831f, 0.06664492f, 0.073654026f, 0.078208536f, 0.079788454f, 0.078208536f, 0.073654026f, 0.06664492f, 0.05793831f, 0.048394144f, 0.03883721f, 0.029945493f, 0.022184167f, 0.015790032f, };

    public static float[] GAUSS = new float[] { 0.001004360f, 0.001133829f, 0.001276791f, 0.001434190f, 0.001606969f, 0.001796068f, 0.002002407f, 0.002226877f, 0.002470326f, 0.002733547f, 0.003017263f, 0.003322110f, 0.003648624f, 0.003997224f, 0.004368196f, 0.004761678f, 0.005177644f, 0.005615890f, 0.006076021f, 0.006557438f, 0.007059329f, 0.007580658f, 0.008120162f, 0.008676342f, 0.009247470f, 0.009831584f, 0.010426494f, 0.011029793f, 0.011638866f, 0.012250908f, 0.012862937f, 0.013471819f, 0.014074295f, 0.014667000f, 0.015246501f, 0.015809327f, 0.016351998f, 0.016871065f, 0.017363148f, 0.017824966f, 0.018253377f, 0.018645411f, 0.018998310f, 0.019309554f, 0.019576894f, 0.019798380f, 0.019972375f, 0.020097593f, 0.020173100f, 0.020198332f, 0.020173100f, 0.020097593f, 0.019972375f, 0.019798380f, 0.019576894f, 0.019309554f, 0.018998310f, 0.018645411f, 0.018253377f, 0.017824966f, 0.017363148f, 0.016871065f, 0.016351998f, 0.015809327f, 0.015246501f, 0.014667000f, 0.014074295f, 0.013471819f, 0.012862937f, 0.012250908f, 0.011638866f, 0.011029793f, 0.010426494f, 0.009831584f, 0.009247470f, 0.008676342f, 0.008120162f, 0.007580658f, 0.007059329f, 0.006557438f, 0.006076021f, 0.005615890f, 0.005177644f, 0.004761678f, 0.004368196f, 0.003997224f, 0.003648624f, 0.003322110f, 0.003017263f, 0.002733547f, 0.002470326f, 0.002226877f, 0.002002407f, 0.001796068f, 0.001606969f, 0.001434190f, 0.001276791f, 0.001133829f, 0.001004360f, 0.000887453f, };

    public static float[] GAUSS25 = new float[] { 0.018354228f, 0.021967134f, 0.025883610f, 0.030025510f, 0.034290210f, 0.038553517f, 0.042674854f, 0.046504420f, 0.049891960f, 0.052696414f, 0.054795600f, 0.056095040f, 0.056534998f, 0.056095040f, 0.054795600f, 0.052696414f, 0.049891960f, 0.046504420f, 0.042674854f, 0.038553517f, 0.034290210f, 0.030025510f, 0.025883610f, 0.021967134f, 0.018354228f };

}
