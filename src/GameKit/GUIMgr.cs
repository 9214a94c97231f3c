/*
 * Holds the named UIRoot objects and the list of live UIView objects as one shared instance,
 * created on first Get. Views join and leave through addView and removeView. colour and
 * localization pass each refresh to every registered view, in the order they were added.
 * createRoot builds a root only for a new name and otherwise returns the existing one, while
 * getRoot never creates one and returns null for an unknown name.
 */
using System.Collections.Generic;
using GameKit;

namespace GameKit
{
    public class GUIMgr : Manager
    {
        private static GUIMgr _manager;


        public Dictionary<string, UIRoot> roots;

        public List<UIView> views;


        public static GUIMgr Get()
        {
            if(_manager == null)
            {
                _manager = new GUIMgr();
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
            roots = new Dictionary<string, UIRoot>();
            views = new List<UIView>();

            return true;
        }


        public void addView(UIView view)
        {
            // Duplicates are not checked, so a view added twice is refreshed twice and needs two
            // removeView calls to leave.
            views.Add(view);
        }
        public void removeView(UIView view)
        {
            views.Remove(view);
        }
        /// <summary>
        /// 更新颜色
        /// </summary>
        public void colour()
        {
            for(int i = 0; i < views.Count; i++)
            {
                views[i].colour();
            }
        }
        /// <summary>
        /// 更新语言
        /// </summary>
        public void localization()
        {
            for(int i = 0; i < views.Count; i++)
            {
                views[i].localization();
            }
        }



        public UIRoot createRoot(string name)
        {
            if(!roots.ContainsKey(name))
            {
                var root = UIRoot.Create(name);
                roots.Add(name, root);
            }
            return roots[name];
        }



        public UIRoot getRoot(string name)
        {
            if(roots.ContainsKey(name))
            {
                return roots[name];
            }
            return null;
        }

    }
}
