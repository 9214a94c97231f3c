/*
 * Looks up display strings by key for the current language. setLanguage records which supported
 * entry matches by name, clears the table and reloads it from the JSON resource
 * "localization/<code>/ui" in the AssetsMgr cache. nextSupportLanguage steps through the supported
 * list in the order languages were registered. load returns "*" for any key the table does not
 * have.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using GameKit;


namespace GameKit {


    /// <summary>
    /// 本地化
    /// </summary>
    public class LocalizationMgr : Manager
    {
        private static LocalizationMgr _manager;

        public Dictionary<string, string> datas;
        public Language current_language;

        public List<Language> support_languages;

        /// <summary>
        /// Index of the current language in support_languages. It keeps its old value when
        /// setLanguage is given a name that is not in the list.
        /// </summary>
        private int current_index;

        public static LocalizationMgr Get()
        {
            if(_manager == null)
            {
                _manager = new LocalizationMgr();
                _manager.init();
                return _manager;
            }
            else
            {
                return _manager;
            }
        }



        public override bool init()
        {
            datas = new Dictionary<string, string>();
            support_languages = new List<Language>();
            return base.init();
        }


        public string load(string key){


            if(datas.ContainsKey(key)){
                return datas[key];
            }
            return "*";
        }

        public void supportLanguage(params Language[] languages){
            for(int i =0; i<languages.Length; i++){
                support_languages.Add(languages[i]);
            }
        }
        public void setLanguage(string name){
            setLanguage(Language.Create(name));
        }

        public void setLanguage(Language l){
            current_language = l;
            // The loop has no break, so if two entries share a name the last match wins.
            for(int i = 0; i < support_languages.Count; i++){
                if(current_language.name == support_languages[i].name){
                    current_index = i;
                }
            }
            // Clearing before the load means a file that lacks some keys does not leave the
            // previous language's strings behind for them.
            datas.Clear();
            _loadFile("ui");
        }

        public Language nextSupportLanguage(){
            // Wraps to 0 after the last entry, so with three languages index 2 goes to 0. At least
            // one supported language must be registered before calling this.
            current_index ++;
            if(current_index >= support_languages.Count){
                current_index = 0;
            }
            setLanguage(support_languages[current_index]);
            return current_language;
        }

        /// <summary>
        /// 加载json配置文件
        /// </summary>
        /// <param name="file">File.</param>
        void _loadFile(string file)
        {
            string json_str = string.Empty;
            // The path uses the language's code, not its name; for example, code "en" reads
            // "localization/en/ui".
            TextAsset text = AssetsMgr.Get().cache.getObject("localization/" + current_language.code +"/" + file) as TextAsset;
            // A language with no file among the resources keeps no strings, so every key shows "*".
            if (null == text) return;

            var json = JsonMapper.ToObject(text.text);
            json.GetDictionary(file, ref datas);
            
        }
    }
}
