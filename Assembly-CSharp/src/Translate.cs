/*
 * Empty MonoBehaviour; Start and Update do nothing.
 */
using UnityEngine;

public class Translate : MonoBehaviour {
    void Start()
    {
    }

    void Update()
    {
    }
}
