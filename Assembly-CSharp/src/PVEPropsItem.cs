/*
 * Props item type that adds only its prefab path, the same string OnReady passes to InitSkills.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PVEPropsItem : BasePropsItem
{
    public const string RES_PATH = "Views/Fight/PVEPropsItem";
}
