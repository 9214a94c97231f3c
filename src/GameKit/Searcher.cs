/*
 * Declares a seed type that compares itself with other objects, a simple x/y point, and the four
 * orthogonal unit offsets in dis.
 */
using UnityEngine;

namespace GameKit
{
	public class Searcher
	{
		public interface ISeed : IPosition
		{
			bool compare(object other);	
		}

		public class Point : IPosition
		{
			public Point(int x,int y)
			{
				this.x = x;
				this.y = y;
			}

			public int x{ set;get;}
			public int y{ set;get;}
		}	


		public Point[] dis = new Point[]
			{
				new Point(0,1),
				new Point(1,0),
				new Point(0,-1),
				new Point(-1,0),
			};
	}
}
