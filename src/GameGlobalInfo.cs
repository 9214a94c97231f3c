/*
 * Loads a key-to-string table once, on the first Get, from the ads section of the cached
 * config/ads JSON asset, and answers lookups from it.
 */
using UnityEngine;
using GameKit;
using LitJson;
using System.Collections.Generic;

public class GameGlobalInfo
{
    static GameGlobalInfo _instance = null;

    public Dictionary<string, string> datas = null;

    public GameGlobalInfo()
    {
    }

    public static GameGlobalInfo Get()
    {
        if (null == _instance)
        {
            _instance = new GameGlobalInfo();
            _instance.init();

            return _instance;
        }
        return _instance;
    }

    public void init()
    {
        datas = new Dictionary<string, string>();

        // The config asset must already be in the asset cache before the first Get, since its text
        // is read directly.
        TextAsset res = AssetsMgr.Get().cache.getObject("config/ads") as TextAsset;

        JsonData json = JsonMapper.ToObject(res.text);
        JsonExten.GetDictionary(json, "ads", ref datas);
    }

    public string load(string key)
    {
        if (datas.ContainsKey(key))
        {
            return datas[key];
        }

        // A missing key yields "*" instead of throwing.
        return "*";
    }
}
