// The start: plays the engine's part. It registers the scenes that the scripts load by name, builds
// GamePlay with the objects that the first start's level (11) uses, loads the first scene and runs
// the loop for 40 s of game time, printing each thing that changes.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

static class Program
{
    static void Main()
    {
        Host.RegisterScene("Splash", () => new GameObject("Splash").AddComponent<SplashScene>());
        Host.RegisterScene("MainMenu", () => { });
        Host.RegisterScene("GamePlay", BuildGamePlay);
        Host.LoadScene("Splash");

        string last = "";
        for (int frame = 0; frame < 40 / Host.FrameTime; frame++)
        {
            Host.Step();
            string now = Describe();
            foreach (string line in now.Split('\n'))
                if (!last.Contains(line))
                    System.Console.WriteLine($"[{Time.time,6:F2} s] {line}");
            last = now;
        }
    }

    static string Describe()
    {
        string text = "scene: " + Host.SceneName;
        if (Host.SceneName != "GamePlay")
            return text;
        text += "\nlevel: " + Preferences.Instance.Level;
        text += "\nstory: " + Object.FindObjectOfType<MissionAI>().txtStory.text;
        FreeLookCam cam = Object.FindObjectOfType<FreeLookCam>();
        if (cam && cam.Target)
            text += "\ncamera: target " + cam.Target.name + ", look angle " + cam.m_LookAngle;
        AudioSource music = Object.FindObjectOfType<LevelManager>().audioSource;
        if (music.isPlaying)
            text += "\nmusic: " + music.clip.name;
        return text;
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static void BuildGamePlay()
    {
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.levelCompletePanel = Make("LevelCompletePanel", null, false);
        manager.gameOverPanel = Make("GameOverPanel", null, false);
        manager.freakPanels = Make("FreakPanels");
        manager.blinkingImage = Make("BlinkingImage", null, false).AddComponent<Image>();

        GameObject freeRegCam = Make("FreeLookCameraRig", null, false);
        freeRegCam.AddComponent<FreeLookCam>();
        freeRegCam.AddComponent<ProtectCameraFromWallClip>();

        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        levels.Levels = new GameObject[11];
        for (int i = 0; i < 11; i++)
            levels.Levels[i] = Make("Level" + (i + 1), null, false);
        levels.freeRegCam = freeRegCam;
        levels.position101 = Make("Hall1");
        levels.position102 = Make("Hall2");
        levels.musicPlayer = Make("MusicPlayer", null, false);
        levels.audioSource = levels.musicPlayer.AddComponent<AudioSource>();
        levels.musics = new AudioClip[3];
        for (int i = 0; i < 3; i++)
            levels.musics[i] = new AudioClip { name = "Track" + (i + 1) };

        GameObject loader = Make("Loader", null, false);
        loader.AddComponent<RCC_CarControllerV3>();
        loader.AddComponent<Rigidbody>();
        loader.AddComponent<Loader>().SilencerParticles = Make("SilencerParticles", loader.transform, false);

        MissionAI missionAI = Make("MissionAI").AddComponent<MissionAI>();
        missionAI.mission = Mission.Mission11;
        missionAI.txtStory = Make("TxtStory").AddComponent<Text>();
        missionAI.missionPanel = Make("MissionPanel");
        missionAI.panelChild = Make("PanelChild", missionAI.missionPanel.transform);
        missionAI.freeRegCamera = freeRegCam;
        missionAI.cameraPosition = Make("ClubEntrance").transform;
        missionAI.Loader = loader;
    }
}
