/*
 * Declares empty Unity Start and Update callbacks, so attaching it adds no behaviour.
 */
using Common;
using UnityEngine;

public class UIVIPHint1 : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
