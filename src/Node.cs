/*
 * One grid cell: its tile, its grid index, its anchored position and the visited flag used by
 * searches.
 */
using UnityEngine;

public class Node<T> : ISearch where T : ICompare
{
    public T element;
    public Index2 index;
    public Vector2 position;
	public bool searched
	{
        get;
        set;
	}

	public Node()
    {
    }

    public void clear()
    {
        element = default(T);
    }
}
