// The start: loads the first scene and runs frames, as Unity's player does, for the seconds given
// (30 by default) or until the program quits.
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
        FirstScene.Load();
        Frames.RunUntil(() => Application.isQuitting, seconds);
    }
}
