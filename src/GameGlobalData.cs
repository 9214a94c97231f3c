/*
 * Keeps one lazily created holder of the player data and persists it as AES-encrypted JSON in a
 * file named data under the persistent data path. Load must run before anything reads Get().data
 * for saved values. Without a file, Get falls back to fresh defaults, and Save writes whatever
 * instance Get returns.
 */
using UnityEngine;
using LitJson;
using GameKit;
using System.Security.Cryptography;

public class GameGlobalData
{
    public GameData data = null;
    static GameGlobalData _instance;

    public GameGlobalData()
    {
    }

    public static GameGlobalData Get()
    {
        if (null == _instance)
        {
            _instance = new GameGlobalData();
            _instance.init();

            return _instance;
        }
        return _instance;
    }

    public static void Set(GameGlobalData obj)
    {
        _instance = obj;
    }

    public void init()
    {
        data = new GameData();
    }

    public void purchased(string id)
    {
        // Any other product id is ignored; the remove-ads purchase clears the ad flag and writes
        // it to disk at once.
        if (id == "iap_pushtile_remove_ads")
        {
            data.ad = false;
            Save();
        }
    }

    public static void Load()
    {
        string path = string.Format(Application.persistentDataPath + "/{0}", "data");

        string encrypted = FileExten.Load(path);

        if (!string.IsNullOrEmpty(encrypted))
        {
            string json = Securer.AES.decrypt(encrypted);

            // The whole holder is rebuilt from JSON, including its data field.
            GameGlobalData obj = JsonMapper.ToObject<GameGlobalData>(json);

            Set(obj);
        }

        // Creates a default instance when no file or an empty file was found.
        Get();
    }

    public static void Save()
    {
        string json = JsonMapper.ToJson(Get());

        string path = string.Format(Application.persistentDataPath + "/{0}", "data");

        string encrypted = Securer.AES.encrypt(json);

        FileExten.Save(encrypted, path);
    }
}
