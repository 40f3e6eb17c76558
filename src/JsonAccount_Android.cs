/*
 * Plain data holder whose four public string fields carry account values and have no logic.
 */
using UnityEngine;

public class JsonAccount_Android
{
    public string name;
    public string pwd;
    public string nick;
    public string sp;
}
