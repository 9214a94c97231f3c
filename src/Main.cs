/*
 * Unity entry behaviour that survives scene loads. It restores saved data, applies the music
 * setting, builds the game and starts the ad SDK. After that it forwards each frame's and each
 * physics tick's delta time to every registered updater.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using GameKit;
using LitJson;
using System.Collections.Generic;
using Heyzap;

public class Main : MonoBehaviour, IBehavior, IApplication
{
    public Game game;
    public List<IUpdate> updates;

    public void Start()
    {
        DontDestroyOnLoad(gameObject);

        // These let LitJson write float fields as doubles and read doubles back into floats.
        JsonMapper.RegisterExporter<float>(
            (obj, writer) => writer.Write(System.Convert.ToDouble(obj)));
        JsonMapper.RegisterImporter<double, float>(
            input => System.Convert.ToSingle(input));

        updates = new List<IUpdate>();

        Application.targetFrameRate = 45;

        // Must come before the audio calls below, which read the loaded music flag.
        GameGlobalData.Load();

        AudioMgr.Get().setMusic(GameGlobalData.Get().data.is_music);
        // Sound effects follow the same music flag as the music.
        AudioMgr.Get().setAudio(GameGlobalData.Get().data.is_music);
        game = new PushGame();
        game.init();
        // From here the game receives update and fixedUpdate calls through the loops below.
        updates.Add(game);

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZIncentivizedAd.Fetch();
        HZInterstitialAd.Fetch();
    }

    public void Awake()
    {

    }

    public void Update()
    {
        for (int i = 0; i < updates.Count; i++)
        {
            updates[i].update(Time.deltaTime);
        }
    }

    public void LateUpdate()
    {

    }

    public void FixedUpdate()
    {
        for (int i = 0; i < updates.Count; i++)
        {
            updates[i].fixedUpdate(Time.fixedDeltaTime);
        }
    }

    public void OnApplicationFocus(bool status)
    {

    }

    public void OnApplicationPause(bool status)
    {

    }

    public void OnApplicationQuit()
    {
    }
}
