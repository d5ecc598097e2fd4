/*
 * On Awake, asks Json.NET's AOT helper to keep StringEnumConverter from being stripped.
 */
using UnityEngine;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Utilities;


public class JsonNetAotTypes : MonoBehaviour
{

    private void Awake()
    {
        AotHelper.EnsureType<StringEnumConverter>();
    }
}
