/*
 * Gives animation events two step callbacks, both with empty bodies.
 */
using UnityEngine;
public class ActorFootStepAnimCallback : MonoBehaviour
{
    protected void OnStep0()
    {
    }

    protected void OnStep1()
    {
    }
}
