/*
 * Turns four raw input axes into one-shot presses. Each getter returns the rounded axis value (-1
 * or 1) only on the frame the axis leaves zero, and returns 0 while it is held or released. The
 * previous value lives in a public static field shared by every caller, so each getter should be
 * called once per frame. A second call in the same frame returns 0.
 */
using UnityEngine;

public class COneShotInput : MonoBehaviour
{
    public static int nPreUpperArm;
    public static int nPreBodyRotate;
    public static int nPreLowerArm;
    public static int nPreHandArm;


    public static int GetUpperArm()
    {
        // RoundToInt snaps partial input to a step, so a raw value of 0.6 becomes 1.
        int ret = Mathf.RoundToInt(Input.GetAxisRaw("UpperArm"));

        //如果上一个值是0并且当前值不是0
        if (ret != 0 && nPreUpperArm == 0)
        {
            nPreUpperArm = ret;

            return ret;
        }
        else
        {
            // The new value is always stored. Holding at 1 keeps returning 0, and releasing to 0
            // re-arms the next press. Switching straight from 1 to -1 returns 0.
            nPreUpperArm = ret;

            return 0;
        }
    }
    public static int GetBodyRotate()
    {
        int ret = Mathf.RoundToInt(Input.GetAxisRaw("BodyRotate"));

        //如果上一个值是0并且当前值不是0
        if (ret != 0 && nPreBodyRotate == 0)
        {
            nPreBodyRotate = ret;

            return ret;
        }
        else
        {
            nPreBodyRotate = ret;

            return 0;
        }
    }
    public static int GetLowerArm()
    {
        int ret = Mathf.RoundToInt(Input.GetAxisRaw("LowerArm"));

        //如果上一个值是0并且当前值不是0
        if (ret != 0 && nPreLowerArm == 0)
        {
            nPreLowerArm = ret;

            return ret;
        }
        else
        {
            nPreLowerArm = ret;

            return 0;
        }
    }
    public static int GetHandArm()
    {
        int ret = Mathf.RoundToInt(Input.GetAxisRaw("HandArm"));

        //如果上一个值是0并且当前值不是0
        if (ret != 0 && nPreHandArm == 0)
        {
            nPreHandArm = ret;

            return ret;
        }
        else
        {
            nPreHandArm = ret;

            return 0;
        }
    }
}
