using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world and its own PlayerPrefs file, and builds the objects that its
/// scene would hold.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected GameManager manager;
    protected MissionAI missionAI;

    protected SceneTest()
    {
        Host.Reset();
        Host.Log = TextWriter.Null;
        Host.PlayerPrefsFile = Path.GetTempFileName();
    }

    public void Dispose() => File.Delete(Host.PlayerPrefsFile);

    protected static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    protected static T Make<T>(string name = null, Transform parent = null) where T : Component =>
        Make(name ?? typeof(T).Name, parent).AddComponent<T>();

    /// <summary>
    /// The GamePlay scene's GameManager (panels off, controls on) and MissionAI with its briefing,
    /// on the given level. MissionAI is disabled, so its own mission set-up does not run.
    /// </summary>
    protected void Game(int level)
    {
        Preferences.Instance.Level = level;
        Preferences.Instance.Twice = 1;
        manager = Make<GameManager>();
        manager.levelCompletePanel = Make("LevelComplete", null, false);
        manager.gameOverPanel = Make("GameOver", null, false);
        manager.freakPanels = Make("FreakPanels");
        manager.blinkingImage = Make("Blink", null, false).AddComponent<Image>();
        missionAI = Make<MissionAI>();
        missionAI.enabled = false;
        missionAI.txtStory = Make<Text>("Story");
        missionAI.missionPanel = Make("MissionPanel", null, false);
        missionAI.panelChild = Make("PanelChild", missionAI.missionPanel.transform);
        missionAI.audioSource = Make<AudioSource>();
    }

    // What the host's physics delivers.
    protected static void Trigger(Component script, GameObject other, string message = "OnTriggerEnter") =>
        script.gameObject.SendMessage(message, other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>());

    protected static void Collide(Component script, GameObject other) =>
        script.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
}
