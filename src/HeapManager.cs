using System.Collections.Generic;

/// <summary>
/// A pool of objects made by CreateObject: AllocObject hands out a freed one before making another,
/// FreeObject takes one back, Clear forgets all.
/// </summary>
public abstract class HeapManager
{
	public class HeapObject
	{
	}

	Stack<HeapObject> free = new Stack<HeapObject>();

	public abstract HeapObject CreateObject();

	public HeapObject AllocObject()
	{
		return free.Count > 0 ? free.Pop() : CreateObject();
	}

	public void FreeObject(HeapObject heapObject)
	{
		free.Push(heapObject);
	}

	public void Clear()
	{
		free.Clear();
	}
}
