/*
 * Caches Resources assets by path and indexes atlas sprites by "atlasName/spriteName". getObject
 * and getAtlas load an asset on first request, and loadAtlas must run before getSprite can find
 * that atlas's sprites.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.U2D;
using Object = UnityEngine.Object;

namespace GameKit
{
	public class AtlasCache :ScriptableObject
	{
		public string name;
		public List<Sprite> sprites = new List<Sprite>();
	}
	
	
	public class AssetsCache
	{
		private Dictionary<string,Object> cache_ = new Dictionary<string, Object>();
		private Dictionary<string,Sprite> sprites_ = new Dictionary<string, Sprite>();


		public void loadObject(string path)
		{
			var obj = Resources.Load (path);
			if(obj == null)
			{
				// A missing asset is cached as an empty Object so later lookups skip the load; Add
				// throws if the path is already cached.
				obj = new Object ();
			}
			cache_.Add (path,obj);
		}

		public void loadAtlas(string path)
		{
			AtlasCache atlas = getObject (path) as AtlasCache;
			for(int i=0;i<atlas.sprites.Count;i++)
			{
				sprites_.Add (atlas.name + "/" + atlas.sprites[i].name,atlas.sprites[i]);
			}
		}

		public SpriteAtlas getAtlas(string path)
		{
			if(!cache_.ContainsKey (path))
			{
				loadObject (path);
			}

			return cache_ [path] as SpriteAtlas;
		}

		public Object getObject(string path)
		{
			if(!cache_.ContainsKey (path))
			{
				loadObject (path);
			}

			return cache_ [path];
		}

		public Sprite getSprite(string path)
		{
			if(sprites_.ContainsKey (path))
			{
				return sprites_ [path];
			}

			// Unknown keys yield a new blank Sprite rather than null.
			return new Sprite ();
		}
	}
}
