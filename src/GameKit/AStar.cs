/*
 * Finds a four-direction path on a grid with A*: search resets each node and the lists, then
 * repeatedly expands the open node that sorts first and moves it to the closed list. When the end
 * node sorts first, lookBack follows parent links into the path stack. That stack is the same
 * field on every call and is cleared by the next search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



namespace GameKit
{
	public class AStar
	{
		public enum NodeType
		{
			Start,
			End,
			Open,
			Close
		}

		public interface INode : IPosition,IComparable
		{
			int g{ set;get; }
			int h{ set;get; }
			int f{ get; }

			INode parent{ set;get; }

			NodeType type{ set;get; }

			void initNode ();
		}




		//开放列表
		private List<INode> list_open_ = new List<INode> ();
		//关闭列表
		private List<INode> list_close_ = new List<INode> ();
		//路径列表
		private Stack<INode> list_path_ = new Stack<INode>();

		//搜寻路径
		public Stack<INode> search(INode[,] nodes,INode start,INode end)
		{
			clear ();

			int width = nodes.GetLength (0);
			int height = nodes.GetLength (1);

			//初始化节点
			for(int i=0;i<width;i++)
			{
				for(int k=0;k<height;k++)
				{
					var node = nodes [i, k];	
					node.initNode ();
				}
			}

			//设置节点
			start.type = NodeType.Start;
			end.type = NodeType.End;

			//估算起始节点
			start.g = 0;
			start.h = reckon(start,end);
			list_open_.Add (start);

			while(list_open_.Count > 0)
			{
				list_open_.Sort ();
				INode node = list_open_ [0];	

				if(node.type == NodeType.End)
				{
					//已找到路径
					lookBack(node);
					return list_path_;
				}

				for(int i=-1;i<=1;i++)
				{
					for(int k=-1;k<=1;k++)
					{
						//只取上下左右四个方向
						if((Math.Abs(k) == Math.Abs(i)))
						{
							continue;
						}


						int x = node.x + k;
						int y = node.y + i;

						//检测范围
						if (x < 0 || x >= height || y < 0 || y >= width) 
						{
							continue;	
						}

						//获取相邻节点
						INode neighbour = nodes [y, x];	

						//避免重复检索节点，以及类型不阻挡（路）
						if (list_close_.Contains (neighbour) || neighbour.type==NodeType.Close) 
						{
							continue;
						} 

						//记录路径
						 neighbour.g = node.g + 1;
						neighbour.h = reckon(neighbour,end);
						neighbour.parent = node;

						if(!list_open_.Contains(neighbour))
						{
							list_open_.Add (neighbour);
						}
					}
				}

				list_open_.Remove (node);
				list_close_.Add (node);
			}

			Debug.Log ("Not Find");

			return list_path_;
		}


		//估算
		private int reckon(INode start,INode end)
		{
			// Manhattan distance: (1,2) to (4,0) gives 3 + 2 = 5.
			return Mathf.Abs(start.x-end.x) + Mathf.Abs(start.y-end.y);
		}

		//清空
		private void clear()
		{
			list_open_.Clear ();	
			list_close_.Clear ();
			list_path_.Clear ();
		}

		//回溯路径
		private void lookBack(INode node)
		{
			// Only parents are pushed, so the end node is left out and the start lands on top: for
			// start, A, end it pushes A then start.
			if(node.parent != null)
			{
				list_path_.Push (node.parent);
				lookBack (node.parent);
			}
		}
	}
}
