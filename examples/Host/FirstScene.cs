// The start: what Unity does when it loads the first scene. The scene's objects are created with their
// real classes, the references the scene stores are set, then the objects wake.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the hall scene by hand: a camera holding a root transform, and an inactive GameLogic
/// object that gets the game's components. Private fields the scene would store are set by
/// reflection before activation, so components see them when they wake; the GameLogic object is
/// returned.
/// </summary>
public static class FirstScene
{
    public static GameObject Load()
    {
        // Registers the "Game" scene so that loading it runs GameScene.Load.
        Application.AddScene("Game", () => GameScene.Load());
        GameObject hall = new GameObject("UIHall");
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = hall.transform;
        camera.AddComponent<Camera>();
        GameObject root = new GameObject("root");
        root.transform.parent = camera.transform;

        GameObject logic = new GameObject("GameLogic");
        // Kept inactive so no component wakes before the reflected fields below are set.
        logic.SetActive(false);
        logic.AddComponent<ResHelper>();
        logic.AddComponent<SoundHelper>();
        EffectHelper effects = logic.AddComponent<EffectHelper>();
        Transform[] effectPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            effectPoints[i] = new GameObject("effect" + i).transform;
            effectPoints[i].parent = root.transform;
        }
        // If the private KeyPoint field is renamed, GetField returns null and this line throws.
        typeof(EffectHelper).GetField("KeyPoint", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(effects, effectPoints);
        logic.AddComponent<velnetraTalkingData>();
        logic.AddComponent<OperWWW>();
        logic.AddComponent<DayTaskWWW>();
        logic.AddComponent<GameMsg>();
        UIManage ui = logic.AddComponent<UIManage>();
        // UIManage's private root becomes the transform under the camera, where screens are
        // placed.
        typeof(UIManage).GetField("root", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, root.transform);
        logic.AddComponent<MessageLogic>();
        logic.AddComponent<GameVerInterface>();
        logic.SetActive(true);
        return logic;
    }
}
