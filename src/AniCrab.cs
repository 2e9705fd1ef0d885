/*
 * Adds the death start to the scripted robot. A Die request sets DieFlag, picks a random fling
 * rotation and returns the animator to idle, and the base update then plays the death motion.
 */
using UnityEngine;

public class AniCrab : AniActBase
{
    public override void SetRobotBehaviour(Robot2Behaviour RBehaviour)
    {
        base.SetRobotBehaviour(RBehaviour);

        if (RBehaviour == Robot2Behaviour.Die)
        {
            DieFlag = true;

            // Pitch is between -7 and -5 degrees and yaw between -10 and 10 degrees; the base
            // Translate uses these as local Euler angles.
            mDieDir = new Vector3(-Random.Range(5f, 7f), Random.Range(10f, -10f), 0);

            // Matching curRobotBehaviour to the idle trigger fired below keeps the two in step.
            curRobotBehaviour = Robot2Behaviour.Idle;

            ColliderAni.SetTrigger(IdleKeyName);
        }

    }


}
