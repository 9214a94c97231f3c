/*
 * Collects extension and helper methods for Unity objects, enums, files, JSON, lists, screen
 * units, sprites, transforms and numeric ranges. Each is a static method that acts only on its
 * arguments or on Unity globals such as Screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using LitJson;
using System.Collections.Generic;
using DG.Tweening;

namespace GameKit
{
	public static class ComponentExten
	{
		/// <summary>
		/// Creates a new GameObject with the given name in the active scene and returns the added
		/// component rather than the object.
		/// </summary>
		public static T createObject<T>(string name = "Object") where T : Component
		{
			GameObject obj = new GameObject (name);
			return obj.AddComponent<T> ();
		}
	}


	public static class EnumExten
	{
		public static void Next(Enum e)
		{
			
		}
			
		/// <summary>
		/// 枚举数组
		/// </summary>
		public static T[] GetArray<T>()
		{
			// Enum.GetValues throws ArgumentException when T is not an enum; otherwise the array
			// it returns already has element type T, so the cast succeeds.
			Array arr = Enum.GetValues (typeof(T));
			return (T[])arr;
		}

		/// <summary>
		/// 枚举泛型列表
		/// </summary>
		public static List<T> GetList<T>()
		{
			T[] arr = (T[])Enum.GetValues (typeof(T));

			List<T> list = new List<T> ();
			for(int i=0;i<arr.Length;i++)
			{
				list.Add (arr [i]);
			}
			return list;
		}
	}



	public static class FileExten
	{
		public static string Load(string path)
		{
			// A missing file gives an empty string rather than an exception.
			string res = string.Empty;

			if (File.Exists (path))
			{
				using (StreamReader sr = File.OpenText(path))
				{
					res = sr.ReadToEnd ();
					sr.Close();
				}
			}

			return res;
		}

		public static void Save(string datas,string path)
		{
			// CreateText creates the file or overwrites an existing one, writing UTF-8.
			using (StreamWriter sw = File.CreateText(path))
			{
				sw.Write(datas);
				sw.Close();
			}
		}
	}


	//游戏扩展
	public static class GameExten
	{
		public static void LogAll()
		{
			string info = "pix:({0},{1})\tdpi:{2}";
			Debug.Log (string.Format (info, Screen.width, Screen.height, Screen.dpi));
		}


	}


	public static class JsonExten
	{
		/// <summary>
		/// Flattens nested JSON objects into path keys: with key "lang" and {"ui":{"ok":"OK"}} it
		/// adds "lang/ui/ok" mapped to "OK". Only string leaves are kept; numbers, booleans and
		/// arrays are skipped, and a key already in the dictionary makes Add throw.
		/// </summary>
		public static void GetDictionary(this JsonData data,string key,ref Dictionary<string,string> dictionary)
		{
			List<string> nameset = new List<string>(data.Keys);
			for(int i=0;i<nameset.Count;i++)
			{
				if(data[nameset[i]].GetJsonType() == JsonType.Object)
				{
					GetDictionary (data[nameset[i]],key+"/"+nameset[i],ref dictionary);
				}
				else if(data[nameset[i]].GetJsonType() == JsonType.String)
				{
					dictionary.Add (key+"/"+nameset[i],data[nameset[i]].ToString());
				}	
			}	
		}
	}

	public static class ListExten
	{
		public static T PickUp<T>(this List<T> list)
		{
			// Range with ints excludes the upper bound, so index runs 0 to Count-1; on an empty
			// list it is 0 and the indexer throws.
			int index = UnityEngine.Random.Range (0,list.Count);
			T res = list [index];
			list.RemoveAt (index);
			return res;
		}

		public static T PickUp<T>(this List<T> list,int index)
		{
			T res = list [index];
			list.RemoveAt (index);
			return res;
		}


		/// <summary>
		/// Same random choice as PickUp but leaves the item in the list.
		/// </summary>
		public static T Pick<T>(this List<T> list)
		{
			int index = UnityEngine.Random.Range (0,list.Count);
			T res = list [index];
			return res;
		}


	}



	//屏幕
	public static class ScreenExten
	{
		//像素转英尺
		public static float pix2Inch(this float pix)
		{
			// Screen.dpi is 0 when the platform cannot report it, which makes this division return
			// infinity or NaN.
			return pix / Screen.dpi;
		}

		public static float pix2Inch(this int pix)
		{
			// The int is promoted to float before dividing, so no integer truncation happens.
			return pix / Screen.dpi;
		}
	}

	public static class SpriteExten
	{
		public static void setAlpha(this SpriteRenderer renderer,float a)
		{
			// color is a struct copy, so it must be written back for the change to show.
			var color = renderer.color;
			color.a = a;
			renderer.color = color;
		}

		public static void setColor(this SpriteRenderer renderer,Color color)
		{
			renderer.color = color;
		}
	}


	public static class UnityExten
	{
		//激活
		public static void Actively(this GameObject obj)
		{
			obj.SetActive (true);
		}
			
		//禁用
		public static void UnActively(this GameObject obj) 		
		{
			obj.SetActive (false);
		}

		//添加子对象
		public static void AddChild(this GameObject parent,Transform child)
		{
			child.SetParent (parent.transform);
		}

		public static void AddChild(this GameObject parent,GameObject child)
		{
			child.transform.SetParent (parent.transform);
		}

		public static void AddChild(this Transform parent,Transform child)
		{
			child.SetParent (parent);
		}

		public static void AddChild(this Transform parent,GameObject child)
		{
			child.transform.SetParent (parent);
		}

		//复制新的对象
		public static GameObject Instance(this UnityEngine.Object obj)
		{
			// The as cast gives null when obj is not a GameObject, for example when a component is
			// passed.
			return UnityEngine.Object.Instantiate (obj) as GameObject;
		}

		//摧毁对象
		public static void Destroy(this GameObject obj)
		{
			// Kills tweens targeting the transform first so they do not keep running against the
			// object Unity removes at the end of the frame.
			obj.transform.DOKill ();
			UnityEngine.Object.Destroy (obj);
		}
	}

	public static class TransformExten
	{
		public static void SetLocalPosX(this Transform trans,float x)
		{
			// localPosition returns a copy, so the edited vector is assigned back.
			Vector3 pos = trans.localPosition;
			pos.x = x;
			trans.localPosition = pos;
		}

		public static void SetLocalPosY(this Transform trans,float y)
		{
			Vector3 pos = trans.localPosition;
			pos.y = y;
			trans.localPosition = pos;
		}

		public static void SetLocalPosZ(this Transform trans,float z)
		{
			Vector3 pos = trans.localPosition;
			pos.z = z;
			trans.localPosition = pos;
		}
	}


	public static class ValueExten
	{
		public static float Limit(this float number,float min,float max)
		{
			// min is checked before max, so if min exceeds max the result is max: 5.Limit(10, 3)
			// becomes 10 and then 3.
			if(number < min)
			{
				number = min;
			}
			if(number > max)
			{
				number = max;
			}

			return number;
		}

		public static int Limit(this int number,int min,int max)
		{
			if(number < min)
			{
				number = min;
			}
			if(number > max)
			{
				number = max;
			}

			return number;
		}

		public static double Limit(this double number,double min,double max)
		{
			if(number < min)
			{
				number = min;
			}
			if(number > max)
			{
				number = max;
			}

			return number;
		}


		public static bool InRange(this float number,float min,float max)
		{
			// InRange excludes both bounds, InRangeL includes only min, InRangeR only max, and
			// InRangeLR both; 5.InRange(0, 5) is false while 5.InRangeR(0, 5) is true.
			if(number > min && number < max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRange(this double number,double min,double max)
		{
			if(number > min && number < max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRange(this int number,int min,int max)
		{
			if(number > min && number < max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}


		public static bool InRangeL(this float number,float min,float max)
		{
			if(number >= min && number < max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRangeL(this double number,double min,double max)
		{
			if(number >= min && number < max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRangeL(this int number,int min,int max)
		{
			if(number >= min && number < max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}


		public static bool InRangeR(this float number,float min,float max)
		{
			if(number > min && number <= max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRangeR(this double number,double min,double max)
		{
			if(number > min && number <= max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRangeR(this int number,int min,int max)
		{
			if(number > min && number <= max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}


		public static bool InRangeLR(this float number,float min,float max)
		{
			if(number >= min && number <= max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRangeLR(this double number,double min,double max)
		{
			if(number >= min && number <= max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}

		public static bool InRangeLR(this int number,int min,int max)
		{
			if(number >= min && number <= max)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}
	}

}
