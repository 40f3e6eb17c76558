using UnityEngine;

/// <summary>
/// 牌桌碰牌后背景清理：场景里挂在牌桌背景上的组件，GameRun 只持有它
/// </summary>
public class ClearDesk : MonoBehaviour
{
}
