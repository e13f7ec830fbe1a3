//Queue FIFO(first in first out). Stores data that got added in it and then can grab that data out in the same order
public class Queue: List {
	// Enqueue an element
	public void Add(Element elem) {
		InsertTail(elem);
	}

	// Grab the next element in the queue and remove it from the queue, returns null if the queue is empty
	public Element GetNext() {
		// Taking from the head while Add inserts at the tail gives first-in first-out order.
		Element elem = GetHead();
		Remove(elem);
		return elem;
	}

	// Returns true if the queue is empty (ie. GetNext will return null)
	public bool IsEmpty {
		// Empty exactly when there is no head element.
		get { return (GetHead() == null); }
	}
}
