/*
 * Holds two optional callbacks: fire runs onFire, callback passes this instance to onCallback, and
 * unset ones are skipped.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// 片段
	/// </summary>
	public class Action
	{
		public Callback onFire;
		public Callback<Action> onCallback;
		public void fire()
		{
			if(onFire != null)
			{
				onFire();		
			}
		}
		public void callback()
		{
			if(onCallback != null)
			{
				onCallback(this);		
			}
		}
	}
}
