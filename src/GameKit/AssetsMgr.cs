/*
 * Creates one shared AssetsMgr the first time Get is called, and its cache is where AudioMgr and
 * LocalizationMgr load resources by path.
 */
using UnityEngine;
namespace GameKit
{
    public class AssetsMgr : Manager
    {
        private static AssetsMgr _manager;


        public AssetsCache cache = new AssetsCache();


        public static AssetsMgr Get()
        {
            if(_manager == null)
            {
                _manager = new AssetsMgr();
                _manager.init();
                return _manager;
            }
            else
            {
                return _manager;
            }
        }
    }
}
