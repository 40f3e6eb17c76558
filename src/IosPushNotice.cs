/*
 * Exposes a static push notice text copied from GameString.cnString.
 */
using UnityEngine;

public class IosPushNotice : MonoBehaviour {

    public static string pushText = GameString.cnString.IosPushNotice;
}
