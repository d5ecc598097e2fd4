using UnityEngine;
using Models;
using AppCore.Controllers;

// 乱斗模式玩家状态
public class LastStandModePlayerStatus : MonoBehaviour
{

}
